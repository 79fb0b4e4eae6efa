/*
 * Quick upgrade button. A press runs QuickUpgrade only in Home play type, and only when the
 * tutorial button lock, the quick button lock and the disabled flag are all clear. Release resets
 * the scale.
 */
using UnityEngine;

public class UIButtonForQuickUpgrade : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (press)
		{
			if ((!Tutorial.Instance.isPlay || !Tutorial.Instance.isButtonLock) && !IngameUIManager.Instance.isQuickButtonLock && GameManager.Instance.currentPlayType == GameManager.PlayType.Home && !IngameUIManager.Instance.isQuickDisabled)
			{
				IngameUIManager.Instance.QuickUpgrade();
				base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
			}
		}
		else
		{
			base.transform.localScale = Vector3.one;
		}
	}
}
