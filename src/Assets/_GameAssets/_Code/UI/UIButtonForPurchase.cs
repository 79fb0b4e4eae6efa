/*
 * Purchase button: in UI play type, a press casts Index to PaymentManager.ItemId and starts that
 * purchase. Outside UI play type even the release scale reset is skipped.
 */
using UnityEngine;

public class UIButtonForPurchase : UIButton
{
	public int Index;

	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (GameManager.Instance.currentPlayType == GameManager.PlayType.UI)
		{
			if (press)
			{
				AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick, true);
				base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				PaymentManager.purchase((PaymentManager.ItemId)Index);
			}
			else
			{
				base.transform.localScale = Vector3.one;
			}
		}
	}
}
