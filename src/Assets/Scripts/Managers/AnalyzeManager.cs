/*
 * Sends game events to the analytics tracker held by GameManager, one count each, with the enum
 * names as category and action. The tracker is fetched on the first event after GameManager
 * exists; events sent before then are dropped.
 */
using UnityEngine;

public class AnalyzeManager {
	public enum CategoryType {
		GamePlay,
		IAP,
	}

	public enum ActionType {
		startGame, tutorialEnd, ending,
		stageUnlockDesert, stageUnlockIce, stageUnlockVolcano,
		coinExchange, coindouble,
		coinPurchase100k, coinPurchase250k, coinPurchase500k,
		crystalPurchase1500, crystalPurchase3000,
	}

	static GoogleAnalyticsV3 m_tracker;

	public static void init() {
		m_tracker = GameManager.Instance.googleanalystics;
	}

	public static void retention(CategoryType category, ActionType action) {
		if(m_tracker == null && GameManager.Instance != null)
			init();
		if(m_tracker != null)
			m_tracker.LogEvent(category.ToString(), action.ToString(), string.Empty, 1);
	}
}
