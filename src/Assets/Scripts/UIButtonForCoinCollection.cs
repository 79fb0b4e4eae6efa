/*
 * On press in UI play type, moves any saved coins into the main balance: it adds them, zeroes the
 * saving pool, refreshes both displays and saves. Release always restores scale, even when nothing
 * was collected.
 */
using UnityEngine;

public class UIButtonForCoinCollection : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(GameManager.Instance.currentPlayType == GameManager.PlayType.UI && GameManager.savingCoin > 0)
		{
			if(press)
			{
				transform.localScale = new Vector3(0.9f,0.9f,0.9f);
				GameManager.coin += GameManager.savingCoin;
				GameManager.savingCoin = 0;
				UIDisplaySavingCoin.Instance.SetCoin(GameManager.savingCoin);
				IngameUIManager.Instance.SetCoin(GameManager.coin);
				GameManager.Instance.SaveData();
			}
		}
		
		if(!press)
		{
			transform.localScale = Vector3.one;
		}
	}
}
