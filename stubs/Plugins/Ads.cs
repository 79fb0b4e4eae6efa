// Stands in for the Google Mobile Ads plug-in (AdMob banner and interstitial) and the Unity Ads plug-in.
// No ad network here: each call prints one line and keeps its state so that a run or a test can see it.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	// What a banner and an interstitial share: the loaded flag and the six events the game listens to.
	public abstract class AdBase
	{
		public bool isLoaded { get; protected set; }
		public event EventHandler<EventArgs> AdLoaded, AdFailedToLoad, AdOpened, AdClosing, AdClosed, AdLeftApplication;

		protected void RaiseLoaded() { AdLoaded?.Invoke(this, EventArgs.Empty); }
		protected void RaiseOpenedThenClosed() { AdOpened?.Invoke(this, EventArgs.Empty); AdClosed?.Invoke(this, EventArgs.Empty); }
	}

	public class BannerView : AdBase
	{
		public readonly AdPosition position;
		public bool isShown { get; private set; }

		/// <summary>
		/// The adUnitId and size are ignored here, while the AdMob banner uses them to request its
		/// ad.
		/// </summary>
		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.position = position; }

		// A loaded banner appears at once, as AdMob's does.
		public void LoadAd(AdRequest request)
		{
			isLoaded = true;
			isShown = true;
			Console.WriteLine("[Ads] banner loaded and shown at " + position);
			RaiseLoaded();
		}
		public void Show() { isShown = true; Console.WriteLine("[Ads] banner shown"); }
		public void Hide() { isShown = false; Console.WriteLine("[Ads] banner hidden"); }
	}

	public class InterstitialAd : AdBase
	{
		public int showCount { get; private set; }
		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			isLoaded = true;
			Console.WriteLine("[Ads] interstitial loaded");
			RaiseLoaded();
		}

		// Shows the full-screen ad and the player closes it at once. A loaded ad is shown once: the next needs a new load.
		public void Show()
		{
			if (!isLoaded) { Console.WriteLine("[Ads] interstitial not loaded: nothing shown"); return; }
			isLoaded = false;
			showCount++;
			Console.WriteLine("[Ads] interstitial shown and closed");
			RaiseOpenedThenClosed();
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// Test-only: Unity Ads is not supported here unless a test sets testSupported; a shown ad then ends with testResult.
		public static bool testSupported;
		public static ShowResult testResult = ShowResult.Finished;
		public static int showCount { get; private set; }

		public static bool allowPrecache;
		public static bool isSupported { get { return testSupported; } }

		public static void Initialize(string appId, bool testMode = false)
		{
			if (!isSupported) return;
			Console.WriteLine("[UnityAds] initialized " + appId);
		}

		/// <summary>
		/// The zoneId is ignored and any supported run reports ready, while Unity Ads answers per
		/// zone.
		/// </summary>
		public static bool isReady(string zoneId = null) { return isSupported; }

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			if (!isSupported) { Console.WriteLine("[UnityAds] not supported here: nothing shown"); return; }
			showCount++;
			Console.WriteLine("[UnityAds] video shown: " + testResult);
			if (options != null && options.resultCallback != null) options.resultCallback(testResult);
		}
	}
}
