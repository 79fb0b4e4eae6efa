/*
 * Music toggle for the settings screen. It works only in UI play type while the language selector
 * is closed, and a press toggles music through SettingsManager.
 */
using UnityEngine;

public class UIButtonForMusic : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (GameManager.Instance.currentPlayType != GameManager.PlayType.UI || IngameUIManager.Instance.isLanguageSetter)
		{
			return;
		}
		if (press)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick, true);
			SettingsManager.Instance.SetMusic();
			base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		}
		else
		{
			base.transform.localScale = Vector3.one;
		}
	}
}
