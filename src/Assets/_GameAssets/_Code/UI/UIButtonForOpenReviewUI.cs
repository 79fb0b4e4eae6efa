/*
 * Review prompt button: it closes the prompt, then opens the review panel for two or more stars or
 * the non-review panel for fewer.
 */
using UnityEngine;

public class UIButtonForOpenReviewUI : UIButton
{
	public GameObject reviewUI;

	public GameObject nonReviewUI;

	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (press)
		{
			IngameUIManager.Instance.CloseReview();
			if (ReviewManager.Instance.starCount >= 2)
			{
				reviewUI.animation.Play("ReviewUIOpen");
				ReviewManager.Instance.starNumber = ReviewManager.Instance.starCount;
				// The coin text is 350 per star above one: 2 gives 350, 3 gives 700 and 4 gives
				// 1050. Other counts leave the text unchanged.
				switch (ReviewManager.Instance.starNumber)
				{
				case 2:
					ReviewManager.Instance.coinText.text = "X 350";
					break;
				case 3:
					ReviewManager.Instance.coinText.text = "X 700";
					break;
				case 4:
					ReviewManager.Instance.coinText.text = "X 1050";
					break;
				}
			}
			else
			{
				nonReviewUI.animation.Play("ReviewUIOpen");
			}
			base.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
		else if (!press)
		{
			base.transform.localScale = Vector3.one;
		}
	}
}
