// Stands in for Google Analytics V3, Crittercism crash reporting and the IGAWorks plug-in (sessions and offerwall).
// Nothing is sent anywhere: each call prints one line; events and pending offerwall rewards are kept for tests.
using System;
using System.Collections.Generic;

// A scene component (GameManager.googleanalystics). Every event is recorded in `events`.
public class GoogleAnalyticsV3 : UnityEngine.MonoBehaviour
{
	public class LoggedEvent
	{
		public string category, action, label;
		public long value;
		public override string ToString() { return category + "/" + action + "/" + label + "/" + value; }
	}

	public readonly List<LoggedEvent> events = new List<LoggedEvent>();

	/// <summary>
	/// The event is only recorded and printed here, while Google Analytics sends it to its servers.
	/// </summary>
	public void LogEvent(string category, string action, string label, long value)
	{
		LoggedEvent e = new LoggedEvent { category = category, action = action, label = label, value = value };
		events.Add(e);
		Console.WriteLine("[Analytics] event " + e);
	}
}

public static class CrittercismAndroid
{
	public static void Init(string appId) { Console.WriteLine("[Crittercism] crash reporting on: " + appId); }
}

public static class IgaworksUnityPluginAOS
{
	public static class Common
	{
		public static void endSession() { Console.WriteLine("[IGAWorks] session ended"); }
	}

	public class OfferwallReward
	{
		public string name;
		public int quantity;
	}

	// The offerwall. No offers here: rewards are pending only when a test adds one.
	public static class OfferWall
	{
		static List<OfferwallReward> s_pending = new List<OfferwallReward>();

		public static void open() { Console.WriteLine("[IGAWorks] offerwall opened: no offers here"); }

		// The rewards earned and not yet given; handed out once (the list is emptied).
		public static List<OfferwallReward> TakePendingRewards()
		{
			List<OfferwallReward> r = new List<OfferwallReward>(s_pending);
			s_pending.Clear();
			if (r.Count > 0) Console.WriteLine("[IGAWorks] " + r.Count + " pending reward(s) given");
			return r;
		}

		// Test-only.
		public static void TestAddPendingReward(string name, int quantity) { s_pending.Add(new OfferwallReward { name = name, quantity = quantity }); }
	}
}
