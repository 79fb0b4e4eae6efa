/*
 * Keeps a pool of 40 coins made in Awake and hands out idle ones rather than creating new ones.
 * SetCoin takes the first Inactive coins in list order, all from one point with one value, and
 * drops the rest of the request once the pool runs out. Clear returns active coins to Inactive,
 * while HideCoins and ShowCoins only switch the GameObjects and leave each coin's state alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinManager : ObjectBase 
{
	/// <summary>
	/// Set in Awake; null before that runs.
	/// </summary>
	private static CoinManager m_instance;
	public static CoinManager Instance
	{
		get{return m_instance;}
	}
	
	public GameObject coinGameObject;
	public List<CoinObject> coinObjects = new List<CoinObject>();
	
	void Awake()
	{
		m_instance = this;
		for(int i = 1; i <= 40; i++)
		{
			GameObject obj = Instantiate(coinGameObject,
										 new Vector3(9999, 9999, 9999), Quaternion.identity) as GameObject;
			obj.name = "Coin" + i;
			obj.transform.parent = this.cachedTransform;
			CoinObject coin = obj.GetComponent<CoinObject>();
			coin.isCrystal = false;
			coinObjects.Add(coin);
		}
	}
	
	public void SetCoin(int count, int value, Vector3 pos)
	{
		for(int i = 0; i < count; i++)
		{
			var obj = GetCoin();
			if(obj == null)
				break;
			obj.Set(pos, value);
		}
	}
	
	public CoinObject GetCoin()
	{
		for(int i = 0; i < coinObjects.Count; i++)
		{
			if(coinObjects[i].currentState == ObjectState.Inactive)
				return coinObjects[i];
		}
		return null;
	}
	
	public void Clear()
	{
		for(int i = 0; i < coinObjects.Count; i++)
		{
			if(coinObjects[i].currentState == ObjectState.Active)
				coinObjects[i].SetState(ObjectState.Inactive);
		}
	}
	
	public void HideCoins()
	{
		for(int i = 0; i < coinObjects.Count; i++)
			coinObjects[i].gameObject.SetActive(false);
	}
	
	public void ShowCoins()
	{
		for(int i = 0; i < coinObjects.Count; i++)
			coinObjects[i].gameObject.SetActive(true);
	}
}
