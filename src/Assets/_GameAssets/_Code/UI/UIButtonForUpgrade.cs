/*
 * Opens the upgrade menu from Home play type. In the tutorial, a press can also open the upgrade
 * info, and the menu opens only while upgrades are unlocked and not all done. The close button and
 * the isUpgrade flag are set only outside the tutorial.
 */
using UnityEngine;

public class UIButtonForUpgrade : UIButton
{
	public GameObject closeButton;

	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (GameManager.Instance.currentPlayType == GameManager.PlayType.Home && press)
		{
			if (Tutorial.Instance.isPlay && !Tutorial.Instance.isFirstUpgradeMenuOpened && !Tutorial.Instance.isUpgradeLock)
			{
				Tutorial.Instance.OpenUpgradeInfo();
			}
			if (!Tutorial.Instance.isPlay || (!Tutorial.Instance.isUpgradeLock && !Tutorial.Instance.isFirstAllUpgraded))
			{
				AudioManager.Instance.PlaySFX(AudioManager.SFXType.UpgradeOpenButton, true);
				IngameUIManager.Instance.OpenUpgrade();
				if (!Tutorial.Instance.isPlay)
				{
					closeButton.SetActive(true);
					IngameUIManager.Instance.isUpgrade = true;
				}
			}
		}
	}
}
