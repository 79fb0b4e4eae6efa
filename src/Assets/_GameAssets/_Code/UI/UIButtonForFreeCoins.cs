/*
 * Free-coins button: a press shrinks it to 90% of its base scale, opens the offer wall and asks
 * for pending rewards. Release restores the base scale.
 */
using UnityEngine;

public class UIButtonForFreeCoins : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		float baseScale = 0.8152786f;
		if (press)
		{
			base.transform.localScale = new Vector3(baseScale * 0.9f, baseScale * 0.9f, 1f);
			IGAWorksManager.OpenOfferWall();
			IGAWorksManager.GetClientPendingRewardItems();
		}
		else
		{
			base.transform.localScale = baseScale * Vector3.one;
		}
	}
}
