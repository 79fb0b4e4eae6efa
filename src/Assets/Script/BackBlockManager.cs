/*
 * Lays out the background tiles behind the block grid from a pool of 200 pre-made
 * BackgroundObjects, seven per row. SetBlock fills the first vert rows and NextBlock appends one
 * more row below. Clear returns every tile to the pool and rewinds the row counter.
 */
using System.Collections.Generic;
using UnityEngine;


public class BackBlockManager : ObjectBase
{
	private void Awake()
	{
		m_instance = this;
		
		for (int i = 1; i <= 200; i++)
		{
			// Pooled tiles wait far off screen at 999 until a row takes them.
			GameObject subObj = Instantiate(blockBackGameObject, new Vector3(999f, 999f, 999f), Quaternion.identity) as GameObject;
			subObj.name = "back"+i;
			subObj.transform.parent = this.cachedTransform;
			
			backObjects.Add(subObj.GetComponent<BackgroundObject>());
		}
		currentVert = vert;
	}
	
	public void SetBlock()
	{
		for (int i = 0; i < this.vert; i++)
		{
			for (int j = 0; j < 7; j++)
			{
				BackgroundObject bo = GetGroundBlock();
				bo.SetState(ObjectBase.ObjectState.Active);
				bo.SetPosition(new Vector3(blockStartX + j*marginX, blockStartY - i*marginY, 0));
				bo.SetBackground(GameManager.stage);
			}
		}
	}
	
	public void NextBlock()
	{
		for (int i = 0; i < 7; i++)
		{
			BackgroundObject bo = GetGroundBlock();
			bo.SetState(ObjectBase.ObjectState.Active);
			// Each row sits marginY lower than the one above. With vert 15, SetBlock fills rows 0
			// to 14, so the next call here fills row 15.
			bo.SetPosition(new Vector3(blockStartX + i*marginX, blockStartY - currentVert*marginY, 0));
			bo.SetBackground(GameManager.stage);
		}
		currentVert++;
	}
	
	/// <summary>
	/// Returns the first inactive tile, or null when all 200 are in use.
	/// </summary>
	public BackgroundObject GetGroundBlock()
	{
		BackgroundObject bo = null;
		for (int i = 0; i < backObjects.Count; i++)
		{
			if (backObjects[i].currentState == ObjectBase.ObjectState.Inactive)
			{
				bo = backObjects[i];
				break;
			}
		}
		return bo;
	}
	
	public void Clear()
	{
		for (int i = 0; i < backObjects.Count; i++)
		{
			if (backObjects[i].currentState == ObjectBase.ObjectState.Active)
			{
				backObjects[i].SetState(ObjectBase.ObjectState.Inactive);
			}
		}
		currentVert = vert;
	}
	
	public static BackBlockManager Instance
	{
		get
		{
			return m_instance;
		}
	}
	
	public GameObject blockBackGameObject;
	public float blockStartX;
	public float blockStartY;
	public float marginX;
	public float marginY;
	private static BackBlockManager m_instance;
	public List<BackgroundObject> backObjects = new List<BackgroundObject>();
	public int vert = 15;
	private int currentVert = 16;
}
