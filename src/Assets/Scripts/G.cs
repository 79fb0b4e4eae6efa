/*
 * Holds the ad rules as static fields with built-in defaults and overwrites them from a downloaded
 * text. _SyncAdConfig is a coroutine, and its flag makes every later run end at once, even after a
 * failed download. The text is not parsed as JSON: a pattern picks each quoted name followed by a
 * colon and an integer.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

// ad rules, synced once per run from the config address; on error the defaults stay
public class G {
	const string AdConfigURL = "YOUR_AD_CONFIG_URL";

	public static int AdRuleType = 0;			// 0: every AdRuleCount-th play, 1: AdRulePercent% chance
	public static int AdRuleCount = 3;
	public static int AdRulePercent = 30;
	public static int AdRuleDailyCount = 5;
	public static int AdRuleReward = 3;
	public static int AdRuleReviewReward = 1;
	public static int AdRuleSupportGame = 1;

	static bool m_isSyncStarted = false;

	public static IEnumerator _SyncAdConfig() {
		if(m_isSyncStarted)
			yield break;
		m_isSyncStarted = true;

		WWW www = new WWW(AdConfigURL);
		yield return www;

		if(!string.IsNullOrEmpty(www.error)) {
			Debug.Log("Ad config not synced: " + www.error);
			yield break;
		}

		// {"AdRuleType":0,"AdRuleCount":3,...}
		foreach(Match m in Regex.Matches(www.text, "\"(\\w+)\"\\s*:\\s*\"?(-?\\d+)")) {
			int value = int.Parse(m.Groups[2].Value);
			switch(m.Groups[1].Value) {
			case "AdRuleType": AdRuleType = value; break;
			// Only this field rejects zero and negative values; such a value keeps the previous
			// one.
			case "AdRuleCount": if(value > 0) AdRuleCount = value; break;
			case "AdRulePercent": AdRulePercent = value; break;
			case "AdRuleDailyCount": AdRuleDailyCount = value; break;
			case "AdRuleReward": AdRuleReward = value; break;
			case "AdRuleReviewReward": AdRuleReviewReward = value; break;
			case "AdRuleSupportGame": AdRuleSupportGame = value; break;
			}
		}
	}
}
