// Stands in for the Google Play Games plug-in: the social platform the game activates for sign-in and achievements.
// No Google service here: signing in succeeds at once, achievement steps are kept in `achievementSteps`, and the
// achievements UI prints them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class PlayGamesUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { PlayGamesPlatform.Instance.Authenticate(this, callback); }
		}

		static PlayGamesPlatform s_instance;
		public static PlayGamesPlatform Instance { get { if (s_instance == null) s_instance = new PlayGamesPlatform(); return s_instance; } }

		// Each achievement's total steps, by id.
		public readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
		readonly PlayGamesUser m_user = new PlayGamesUser();

		public ILocalUser localUser { get { return m_user; } }

		// Makes Play Games the active Social platform.
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			Console.WriteLine("[PlayGames] activated");
			return Instance;
		}

		public void Authenticate(ILocalUser user, Action<bool> callback)
		{
			Console.WriteLine("[PlayGames] signed in");
			if (callback != null) callback(true);
		}

		public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
		{
			int total;
			achievementSteps.TryGetValue(achievementId, out total);
			achievementSteps[achievementId] = total + steps;
			Console.WriteLine("[PlayGames] achievement " + achievementId + " +" + steps + " = " + (total + steps));
			if (callback != null) callback(true);
		}

		public void ShowAchievementsUI()
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, int> a in achievementSteps) parts.Add(a.Key + " " + a.Value);
			Console.WriteLine("[PlayGames] achievements: " + (parts.Count == 0 ? "none" : string.Join(", ", parts)));
		}
	}
}
