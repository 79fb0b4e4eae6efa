using UnityEngine;

public class UIButtonForAchievement : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(!Tutorial.Instance.isPlay || !Tutorial.Instance.isButtonLock)
		{
			if(GameManager.Instance.currentPlayType == GameManager.PlayType.Home)
			{
				if(press)
				{
	#if UNITY_ANDROID
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
					Social.ShowAchievementsUI();
	#elif UNITY_IPHONE
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
					Social.ShowAchievementsUI();
	#endif
					transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				}
				else
				{
					transform.localScale = Vector3.one;
				}
			}
		}
	}
}
