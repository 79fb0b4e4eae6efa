/*
 * Opens the shop from Home play type unless a tutorial step has buttons locked. It flags the shop
 * as open and asks for pending rewards.
 */
using UnityEngine;

public class UIButtonForOpenShop : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (Tutorial.Instance.isPlay && Tutorial.Instance.isButtonLock)
		{
			return;
		}
		if (press)
		{
			if (GameManager.Instance.currentPlayType == GameManager.PlayType.Home)
			{
				AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick, true);
				IngameUIManager.Instance.OpenShop();
				IngameUIManager.Instance.isShop = true;
				base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				IGAWorksManager.GetClientPendingRewardItems();
			}
		}
		else
		{
			base.transform.localScale = Vector3.one;
		}
	}
}
