/*
 * Closes the promotion panel when this button is pressed down, after the base press handling.
 */
using UnityEngine;

public class UIBUttonForClosePromotion : UIButton {

	public override void OnPress (bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if (press)
		{
			IngameUIManager.Instance.ClosePromotion();
		}
	}
}
