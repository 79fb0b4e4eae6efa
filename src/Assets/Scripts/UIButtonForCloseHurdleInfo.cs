/*
 * On press, plays a click and closes the tutorial hurdle info, whatever the play type.
 */
using UnityEngine;

public class UIButtonForCloseHurdleInfo : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(press)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
			Tutorial.Instance.CloseHurdleInfo();
		}
	}
}
