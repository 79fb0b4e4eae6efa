/*
 * In UI play type, a press plays a click. Outside the tutorial, or once the first-all-upgraded
 * flag is set, it closes the upgrade window, clears its flag and shrinks the button. During the
 * tutorial with that flag set, it also closes the tutorial's upgrade step. Release restores scale.
 */
using UnityEngine;

public class UIButtonForCloseUpgrade : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(press)
		{
			if(GameManager.Instance.currentPlayType == GameManager.PlayType.UI)
			{
				AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
				
				if(!Tutorial.Instance.isPlay || Tutorial.Instance.isFirstAllUpgraded)
				{
					IngameUIManager.Instance.CloseUpgrade();
					IngameUIManager.Instance.isUpgrade = false;
					transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				}
				if(Tutorial.Instance.isPlay && Tutorial.Instance.isFirstAllUpgraded)
				{
					Tutorial.Instance.CloseUpgrade();
				}
			}
		}
		else
		{
			transform.localScale = Vector3.one;
		}
	}
}
