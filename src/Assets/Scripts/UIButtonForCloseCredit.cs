/*
 * On press, and only in UI play type, plays a click and closes the credits through the settings
 * manager.
 */
using UnityEngine;

public class UIButtonForCloseCredit : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(press && GameManager.Instance.currentPlayType == GameManager.PlayType.UI)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
			SettingsManager.Instance.CloseCredit();
		}
	}
}
