/*
 * Adds steps to Play Games achievements by enum name. Init maps every AchievementName to its id,
 * and Increment calls Init on first use, so no setup call is needed first.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;

public class GameCenterManager {
	public enum AchievementName {
		Tutorial, FirstUpgrade, FirstBuild, TheDigger,
		Blocks10, Blocks50, Blocks100, Blocks500, Blocks1000,
		Lines10, Lines20, Lines30, Lines40, Lines50,
		Hurdles10, Hurdles25, Hurdles50, Hurdles100, Hurdles500,
		Fevers10, Fevers25, Fevers50, Fevers100,
		Power10, Stamina10, Speed5,
		SuperHelmet, GenieHand, SuperBoots, Princess,
	}

	// Play Games achievement ids; the console's ids would go here, the name stands in for each
	static Dictionary<AchievementName, string> m_ids;

	public static void Init() {
		m_ids = new Dictionary<AchievementName, string>();
		foreach(AchievementName name in System.Enum.GetValues(typeof(AchievementName)))
			m_ids[name] = name.ToString();
	}

	public static void Increment(AchievementName name, int steps) {
		if(m_ids == null)
			Init();
		// A failed step is only logged and is not retried.
		PlayGamesPlatform.Instance.IncrementAchievement(m_ids[name], steps, (bool success) => {
			if(!success)
				Debug.Log("Achievement not incremented: " + name);
		});
	}
}
