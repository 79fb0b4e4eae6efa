/*
 * A promotion-page button that opens a store rating page chosen by Id and then closes the
 * promotion page. A press first forces the play type to UI. Ids 1 and 2 each hide the black
 * screen, play the close animation, clear the promotion flag and return the play type to Home. Any
 * other Id leaves the play type at UI.
 */
using UnityEngine;
using System.Collections;

public class UIBUttonForPromotionPage : UIButton
{
	public GameObject thanksCalnotix;
	public int Id;
	
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(press)
		{
			GameManager.Instance.currentPlayType = GameManager.PlayType.UI;
			
			switch(Id)
			{
			case 1:
				AndroidNativeUtility.OpenAppRatingPage ("market://details?id=com.calnotix.spaceshipv");
				IngameUIManager.Instance.blackScreen.SetActive(false);
				IngameUIManager.Instance.promotionPage.animation.Play("CloseHurdleInfo");
				IngameUIManager.Instance.isPromotion = false;
				GameManager.Instance.currentPlayType = GameManager.PlayType.Home;
				break;
			
			case 2:
				AndroidNativeUtility.OpenAppRatingPage ("market://details?id=com.calnotix.chickaroo");
				IngameUIManager.Instance.blackScreen.SetActive(false);
				IngameUIManager.Instance.promotionPage.animation.Play("CloseHurdleInfo");
				IngameUIManager.Instance.isPromotion = false;
				GameManager.Instance.currentPlayType = GameManager.PlayType.Home;
				break;
			}
		}
	}
	
	private IEnumerator Reward()
	{
		// The waits space out the thank-you popup, the coin animation and the payout. In total the
		// sequence takes 0.5+0.5+1.1+0.2+0.5 = 2.8 seconds before the play type returns to Home.
		yield return new WaitForSeconds(0.5f);
		IngameUIManager.Instance.blackScreen.SetActive(true);
		thanksCalnotix.SetActive(true);
		thanksCalnotix.animation.Play("OpenRewardAds");
		yield return new WaitForSeconds(0.5f);
		IngameUIManager.Instance.rewardCoin.SetActive(true);
		IngameUIManager.Instance.rewardCoin.animation.Play("RewardCoin");
		yield return new WaitForSeconds(1.1f);
		// The 500 coins are saved at once, so they persist even if the remaining steps do not run.
		GameManager.coin += 500;
		IngameUIManager.Instance.SetCoin(GameManager.coin);
		GameManager.Instance.SaveData();
		yield return new WaitForSeconds(0.2f);
		IngameUIManager.Instance.rewardCoin.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		IngameUIManager.Instance.blackScreen.SetActive(false);
		thanksCalnotix.SetActive(false);
		GameManager.Instance.currentPlayType = GameManager.PlayType.Home;
	}
}
