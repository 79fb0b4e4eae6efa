using UnityEngine;

public class UIButtonForFreeCoins : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		float num = 0.8152786f;
		if (press)
		{
			base.transform.localScale = new Vector3(num * 0.9f, num * 0.9f, 1f);
			IGAWorksManager.OpenOfferWall();
			IGAWorksManager.GetClientPendingRewardItems();
		}
		else
		{
			base.transform.localScale = num * Vector3.one;
		}
	}
}
