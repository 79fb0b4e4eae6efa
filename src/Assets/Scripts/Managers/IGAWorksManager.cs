using System.Collections.Generic;

public class IGAWorksManager {
	public static void OpenOfferWall() {
		IgaworksUnityPluginAOS.OfferWall.open();
	}

	// each reward earned on the offerwall is handed out once
	public static void GetClientPendingRewardItems() {
		List<IgaworksUnityPluginAOS.OfferwallReward> rewards = IgaworksUnityPluginAOS.OfferWall.TakePendingRewards();
		for(int i = 0; i < rewards.Count; i++) {
			IngameUIManager.Instance.RewardOfferwallCoin(rewards[i].quantity);
		}
	}
}
