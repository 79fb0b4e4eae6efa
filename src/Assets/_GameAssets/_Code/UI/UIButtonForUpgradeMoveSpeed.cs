/*
 * Buys a move-speed upgrade with crystals in UI play type, then refreshes the crystal checks
 * whether or not the upgrade was bought.
 */
using UnityEngine;

public class UIButtonForUpgradeMoveSpeed : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (GameManager.Instance.currentPlayType != GameManager.PlayType.UI)
		{
			return;
		}
		if (press)
		{
			// Price is 5 crystals per point above 29: a moveSpeed of 31 costs 10, and 29 costs
			// nothing.
			int price = (CharacterManager.Instance.moveSpeed - 29) * 5;
			if (GameManager.crystal >= price)
			{
				AudioManager.Instance.PlaySFX(AudioManager.SFXType.ActiveUpgrade, true);
				base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				IngameUIManager.Instance.UpgradeMoveSpeed();
				GameManager.crystal -= price;
				IngameUIManager.Instance.SetCrystal(GameManager.crystal);
			}
			IngameUIManager.Instance.checkUpgradeCrystal();
		}
		else
		{
			base.transform.localScale = Vector3.one;
		}
	}
}
