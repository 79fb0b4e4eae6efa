/*
 * Keeps a pool of 30 crystals, each a CoinObject with isCrystal set, so Take credits crystals
 * instead of coins. SetCrystal gives every crystal the value 1 and takes the first Inactive ones
 * in list order, stopping early when none is left; Clear returns active ones to Inactive. Instance
 * is the manager whose Awake ran last.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrystalManager : ObjectBase 
{
	private static CrystalManager m_instance;
	public static CrystalManager Instance
	{
		get{return m_instance;}
	}
	
	public GameObject crystalGameObject;
	public List<CoinObject> crystalObjects = new List<CoinObject>();
	
	void Awake()
	{
		m_instance = this;
		for(int i = 1; i <= 30; i++)
		{
			GameObject obj = Instantiate(crystalGameObject,
										 new Vector3(9999, 9999, 9999), Quaternion.identity) as GameObject;
			obj.name = "Crystal" + i;
			obj.transform.parent = this.cachedTransform;
			CoinObject crystal = obj.GetComponent<CoinObject>();
			crystal.isCrystal = true;
			crystalObjects.Add(crystal);
		}
	}
	
	public void SetCrystal(int count, Vector3 pos)
	{
		for(int i = 0; i < count; i++)
		{
			var obj = GetCrystal();
			if(obj == null)
				break;
			obj.Set(pos, 1);
		}
	}
	
	public CoinObject GetCrystal()
	{
		for(int i = 0; i < crystalObjects.Count; i++)
		{
			if(crystalObjects[i].currentState == ObjectState.Inactive)
				return crystalObjects[i];
		}
		return null;
	}
	
	public void Clear()
	{
		for(int i = 0; i < crystalObjects.Count; i++)
		{
			if(crystalObjects[i].currentState == ObjectState.Active)
				crystalObjects[i].SetState(ObjectState.Inactive);
		}
	}
}
