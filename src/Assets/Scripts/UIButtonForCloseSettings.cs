/*
 * In UI play type, and while the language setter is not open, a press plays a click, closes
 * settings and clears the settings flag.
 */
using UnityEngine;

public class UIButtonForCloseSettings : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(GameManager.Instance.currentPlayType == GameManager.PlayType.UI && !IngameUIManager.Instance.isLanguageSetter)
		{
			if(press)
			{
				AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
				IngameUIManager.Instance.CloseSettings();
				IngameUIManager.Instance.isSetting = false;
			}
		}
	}
}
