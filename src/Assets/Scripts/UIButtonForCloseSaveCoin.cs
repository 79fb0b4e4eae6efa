/*
 * On press, shrinks the button and closes the saving-coin page. Release restores its scale.
 */
using UnityEngine;

public class UIButtonForCloseSaveCoin : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(press)
		{
			transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			IngameUIManager.Instance.CloseSavingCoinPage();
		}
		else
		{
			transform.localScale = Vector3.one;
		}
	}
}
