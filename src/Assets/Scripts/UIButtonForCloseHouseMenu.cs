using UnityEngine;

public class UIButtonForCloseHouseMenu : UIButton
{
	public override void OnPress (bool press, Vector2 startPos)
	{
		base.OnPress (press, startPos);
		
		if(GameManager.Instance.currentPlayType == GameManager.PlayType.UI)
		{
			if(!Tutorial.Instance.isPlay || Tutorial.Instance.isFirstBuiltFloor)
			{
				if(press) 
				{
	#if UNITY_ANDROID
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
	#elif UNITY_IPHONE
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
	#endif
					transform.localScale = new Vector3(0.9f, 0.9f, 1f);
					
					IngameUIManager.Instance.CloseHouseMenu(false);
				}
				else
				{
					transform.localScale = Vector3.one;
				}
			}
		}
	}
}
