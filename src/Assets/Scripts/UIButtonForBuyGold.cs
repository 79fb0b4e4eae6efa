/*
 * In UI play type, each press adds 100 crystals and 100000 coins, updates both displays, saves,
 * and logs an IAP coin-exchange event. The button shrinks while held.
 */
using UnityEngine;

public class UIButtonForBuyGold : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(GameManager.Instance.currentPlayType == GameManager.PlayType.UI)
		{
			if(press)
			{
				GameManager.crystal += 100;
				IngameUIManager.Instance.SetCrystal(GameManager.crystal);
				GameManager.coin += 100000;
				IngameUIManager.Instance.SetCoin(GameManager.coin);
				GameManager.Instance.SaveData();
				
				AnalyzeManager.retention(AnalyzeManager.CategoryType.IAP
					, AnalyzeManager.ActionType.coinExchange);
				
				transform.localScale = new Vector3(0.9f, 0.9f, 1f);
			}
			else
			{
				transform.localScale = Vector3.one;
			}
		}
	}
}
