/*
 * Restore button that acts only in UI play type: a press calls PaymentManager.Restore and shrinks
 * the button.
 */
using UnityEngine;

public class UIButtonForRestoreButton : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (press)
		{
			if (GameManager.Instance.currentPlayType == GameManager.PlayType.UI)
			{
				PaymentManager.Restore();
				base.transform.localScale = new Vector3(0.8f, 0.8f, 0f);
			}
		}
		else
		{
			base.transform.localScale = Vector3.one;
		}
	}
}
