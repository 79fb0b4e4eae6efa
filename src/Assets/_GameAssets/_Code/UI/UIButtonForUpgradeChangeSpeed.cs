/*
 * Buys a change-speed upgrade with crystals in UI play type, then refreshes the crystal checks
 * whether or not the upgrade was bought.
 */
using UnityEngine;

public class UIButtonForUpgradeChangeSpeed : UIButton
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
			// Price is 5 crystals per 0.5 above 3.5, truncated: a changeSpeed of 4.5 costs 10.
			int price = (int)((CharacterManager.Instance.changeSpeed - 3.5f) / 0.5f * 5f);
			if (GameManager.crystal >= price)
			{
				AudioManager.Instance.PlaySFX(AudioManager.SFXType.ActiveUpgrade, true);
				base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				IngameUIManager.Instance.UpgradeChangeSpeed();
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
