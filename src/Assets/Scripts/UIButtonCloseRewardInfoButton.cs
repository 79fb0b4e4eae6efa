/*
 * On press, closes the tutorial reward info and shrinks the button to 0.9. Release restores full
 * scale.
 */
using UnityEngine;

public class UIButtonCloseRewardInfoButton : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(press)
		{
			Tutorial.Instance.CloseRewardInfo();
			transform.localScale = new Vector3(0.9f,0.9f,0.9f);
		}
		else
		{
			transform.localScale = Vector3.one;
		}
	}
}
