/*
 * On press, plays a click, hides the upgradeInfo object, shows the tutorial upgrade pointers and
 * calls the tutorial's Block step.
 */
using UnityEngine;

public class UIButtonForCloseUpgradeInfo : UIButton
{
	public Transform upgradeInfo;
	
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(press)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick);
			upgradeInfo.gameObject.SetActive(false);
			Tutorial.Instance.ShowUpgradePointers();
			Tutorial.Instance.Block();
		}
	}
}
