/*
 * Language picker button: a press maps id 0–3 to English, Korean, Japanese or Chinese, stores the
 * enum value under the Language preference and reapplies all text. Press and release switch the
 * scale between 1.8 and 2.
 */
using UnityEngine;

public class UIButtonForLanageChange : UIButton
{
	public int id;

	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (press)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick, true);
			base.transform.localScale = new Vector3(1.8f, 1.8f, 1f);
			// Ids outside 0–3 keep the current language, which is still saved and reapplied.
			switch (id)
			{
			case 0:
				SettingsManager.LanguageType = I18NLanguage.English;
				break;
			case 1:
				SettingsManager.LanguageType = I18NLanguage.Korean;
				break;
			case 2:
				SettingsManager.LanguageType = I18NLanguage.Japanese;
				break;
			case 3:
				SettingsManager.LanguageType = I18NLanguage.China;
				break;
			}
			PlayerPrefs.SetInt("Language", (int)SettingsManager.LanguageType);
			LanguageSetter.Instance.SetLanguage();
		}
		else
		{
			base.transform.localScale = new Vector3(2f, 2f, 0f);
		}
	}
}
