/*
 * Closes a review prompt according to Id, then returns the game to Home and hides the black
 * screen. Ids 0 and 1 act only when reviewOn is true: Id 0 also gives the reward money and opens
 * the store rating page, while Id 1 just closes. Id 2 acts only when reviewOn is false and closes
 * the non-review variant. Any press shrinks the button to 0.8, and release restores it.
 */
using UnityEngine;

public class UIButtonForCloseReviewUI : UIButton
{
	public GameObject reviewUI;
	public GameObject nonReviewUI;
	public bool reviewOn;
	public int Id;
	
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(press)
		{
			switch(Id)
			{
			case 0:
				if(reviewOn)
				{
					ReviewManager.Instance.GiveMoney();
					AndroidNativeUtility.OpenAppRatingPage ("market://details?id=com.calnotix.thedigger");
					GameManager.Instance.currentPlayType = GameManager.PlayType.Home;
					IngameUIManager.Instance.blackScreen.SetActive(false);
					reviewUI.animation.Play("ReviewUIClose");
				}
				break;
			case 1:
				if(reviewOn)
				{
					GameManager.Instance.currentPlayType = GameManager.PlayType.Home;
					IngameUIManager.Instance.blackScreen.SetActive(false);
					reviewUI.animation.Play("ReviewUIClose");
				}
				break;
			case 2:
				if(!reviewOn)
				{
					GameManager.Instance.currentPlayType = GameManager.PlayType.Home;
					IngameUIManager.Instance.blackScreen.SetActive(false);
					nonReviewUI.animation.Play("ReviewUIClose");
				}
				break;
			}
			transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		}
		else
		{
			transform.localScale = Vector3.one;
		}
	}
}
