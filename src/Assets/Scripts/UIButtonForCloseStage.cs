using UnityEngine;

public class UIButtonForCloseStage : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(GameManager.Instance.currentPlayType == GameManager.PlayType.UI)
		{
			if(press)
			{
	#if UNITY_ANDROID
				AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
	#elif UNITY_IPHONE
				AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
	#endif
				transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				IngameUIManager.Instance.CloseStage();
				IngameUIManager.Instance.isStageMenu = false;
			}
			else
			{
				transform.localScale = Vector3.one;
			}
		}
	}
}
