using UnityEngine;

public class UIButtonForCredit : UIButton 
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(GameManager.Instance.currentPlayType == GameManager.PlayType.UI && !IngameUIManager.Instance.isLanguageSetter)
		{
			if(press)
			{
	#if UNITY_ANDROID
				AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
	#elif UNITY_IPHONE
				AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
	#endif
				SettingsManager.Instance.OpenCredit();
				transform.localScale = new Vector3(0.9f, 0.9f, 1f);
			}
			else
			{
				transform.localScale = Vector3.one;
			}
		}
	}
}
