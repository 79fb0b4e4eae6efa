/*
 * Keeps a fixed pool of ten bonus boxes created in Awake. SetBonus activates and places the first
 * inactive one, and Clear deactivates every active one.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusManager : ObjectBase 
{
	private static BonusManager m_instance;
	public static BonusManager Instance
	{
		get{return m_instance;}
	}
	
	public GameObject bonusGameObject;
	public List<BonusObject> bonusObjects = new List<BonusObject>();
	
	void Awake()
	{
		m_instance = this;
		for(int i = 1; i <= 10; i++)
		{
			// Each box spawns far off-screen and moves into place only when Set is called.
			GameObject obj = Instantiate(bonusGameObject,
										 new Vector3(9999, 9999, 9999), Quaternion.identity) as GameObject;
			obj.name = "Bonus" + i;
			obj.transform.parent = this.cachedTransform;
			bonusObjects.Add(obj.GetComponent<BonusObject>());
		}
	}
	
	/// <summary>
	/// When all ten boxes are active, GetBonusBox returns null and the request is silently dropped.
	/// </summary>
	public void SetBonus(Vector3 pos)
	{
		var obj = GetBonusBox();
		if(obj != null)
		{
			obj.SetState(ObjectState.Active);
			obj.Set(pos);
		}
	}
	
	public BonusObject GetBonusBox()
	{
		BonusObject returns = null;
		for(int i = 0; i < bonusObjects.Count;i++)
		{
			if(bonusObjects[i].currentState == ObjectState.Inactive)
			{
				returns = bonusObjects[i];
				break;
			}
		}
		return returns;
	}
	
	public void Clear()
	{
		for(int i = 0; i < bonusObjects.Count; i++)
		{
			if(bonusObjects[i].currentState ==  ObjectState.Active)
				bonusObjects[i].SetState(ObjectState.Inactive);
		}
	}
}
