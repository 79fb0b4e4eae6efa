/*
 * Opens settings from Home or UI play type and sets isSetting; release resets the scale.
 */
using UnityEngine;

public class UIButtonForSettings : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		// The tutorial lock also skips the release branch, so the scale is not reset while locked.
		if (Tutorial.Instance.isPlay && Tutorial.Instance.isButtonLock)
		{
			return;
		}
		if (press)
		{
			if (GameManager.Instance.currentPlayType == GameManager.PlayType.Home || GameManager.Instance.currentPlayType == GameManager.PlayType.UI)
			{
				AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick, true);
				IngameUIManager.Instance.OpenSettings();
				IngameUIManager.Instance.isSetting = true;
				base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
			}
		}
		else
		{
			base.transform.localScale = Vector3.one;
		}
	}
}
