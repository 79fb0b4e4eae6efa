/*
 * Raises the saving coin limit by 500 in exchange for crystals, only in UI play type.
 */
using UnityEngine;

public class UIButtonForSaveCoinUpgrade : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		// The cost is 1% of the limit: a limit of 1000 costs 10 crystals and then becomes 1500.
		// The int cast charges 10 for a limit of 1050, which needs 10.5.
		if (GameManager.Instance.currentPlayType == GameManager.PlayType.UI && GameManager.crystal >= GameManager.saveCoinLimit * 0.01f && press)
		{
			base.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			GameManager.crystal -= (int)(GameManager.saveCoinLimit * 0.01f);
			IngameUIManager.Instance.SetCrystal(GameManager.crystal);
			GameManager.saveCoinLimit += 500;
			UIDisplaySavingCoin.Instance.SetCoin(GameManager.savingCoin);
			GameManager.Instance.SaveData();
		}
		if (!press)
		{
			base.transform.localScale = Vector3.one;
		}
	}
}
