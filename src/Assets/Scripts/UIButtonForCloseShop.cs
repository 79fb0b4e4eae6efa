/*
 * In UI play type, a press closes the shop, clears the shop flag and then requests pending client
 * reward items.
 */
using UnityEngine;

public class UIButtonForCloseShop : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(press && GameManager.Instance.currentPlayType == GameManager.PlayType.UI)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
			IngameUIManager.Instance.CloseShop();
			IngameUIManager.Instance.isShop = false;
			IGAWorksManager.GetClientPendingRewardItems();
		}
	}
}
