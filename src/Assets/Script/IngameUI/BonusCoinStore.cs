/*
 * A button that works only outside the tutorial: in Home play it shrinks on press and opens the
 * saving coin page, and any release restores full scale.
 */
using UnityEngine;

public class BonusCoinStore : UIButton 
{
	private Transform cachedCoinStoreObject;
	
	void Awake()
	{
		cachedCoinStoreObject = transform;
	}
	
	public override void OnPress (bool press, Vector2 startPos)
	{
		base.OnPress (press, startPos);
		if(Tutorial.Instance.isPlay == false)
		{
			if(GameManager.Instance.currentPlayType == GameManager.PlayType.Home && press)
			{
				cachedCoinStoreObject.localScale = new Vector3(0.9f,0.9f,0.9f);
				IngameUIManager.Instance.OpenSavingCoinPage();
			}
			
			if(!press)
			{
				cachedCoinStoreObject.localScale = new Vector3(1f,1f,1f);
			}
		}
	}
}
