// Stands in for the Google Mobile Ads plug-in (AdMob banner and interstitial) and the Unity Ads plug-in.
// No ad network here: each call prints one line and keeps its state so that a run or a test can see it.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize SmartBanner = new AdSize(0, 0);
		public readonly int width, height;
		public AdSize(int width, int height) { this.width = width; this.height = height; }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	// What a banner and an interstitial share: the ad unit id and the six events the game listens to.
	public abstract class AdBase
	{
		public readonly string adUnitId;
		public bool isLoaded { get; protected set; }
		public event EventHandler<EventArgs> AdLoaded, AdFailedToLoad, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		protected AdBase(string adUnitId) { this.adUnitId = adUnitId; }

		protected void RaiseLoaded() { AdLoaded?.Invoke(this, EventArgs.Empty); }
		protected void RaiseOpenedThenClosed() { AdOpened?.Invoke(this, EventArgs.Empty); AdClosed?.Invoke(this, EventArgs.Empty); }
	}

	public class BannerView : AdBase
	{
		public readonly AdSize size;
		public readonly AdPosition position;
		public bool isShown { get; private set; }
		public bool isDestroyed { get; private set; }

		public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId) { this.size = size; this.position = position; }

		// A loaded banner appears at once, as AdMob's does.
		public void LoadAd(AdRequest request)
		{
			if (isDestroyed) return;
			isLoaded = true;
			isShown = true;
			Console.WriteLine("[Ads] banner loaded and shown at " + position);
			RaiseLoaded();
		}
		public void Show() { if (isDestroyed) return; isShown = true; Console.WriteLine("[Ads] banner shown"); }
		public void Hide() { if (isDestroyed) return; isShown = false; Console.WriteLine("[Ads] banner hidden"); }
		public void Destroy() { isShown = false; isDestroyed = true; Console.WriteLine("[Ads] banner destroyed"); }
	}

	public class InterstitialAd : AdBase
	{
		public int showCount { get; private set; }
		public InterstitialAd(string adUnitId) : base(adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			isLoaded = true;
			Console.WriteLine("[Ads] interstitial loaded");
			RaiseLoaded();
		}
		public bool IsLoaded() { return isLoaded; }

		// Shows the full-screen ad and the player closes it at once. It stays loaded for the next call.
		public void Show()
		{
			if (!isLoaded) { Console.WriteLine("[Ads] interstitial not loaded: nothing shown"); return; }
			showCount++;
			Console.WriteLine("[Ads] interstitial shown and closed");
			RaiseOpenedThenClosed();
		}
		public void Destroy() { isLoaded = false; Console.WriteLine("[Ads] interstitial destroyed"); }
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
		public string gamerSid;
	}

	public static class Advertisement
	{
		// Test-only: Unity Ads is not supported here unless a test sets testSupported; a shown ad then ends with testResult.
		public static bool testSupported;
		public static ShowResult testResult = ShowResult.Finished;
		public static int showCount { get; private set; }
		public static void TestReset() { testSupported = false; testResult = ShowResult.Finished; showCount = 0; allowPrecache = false; initialized = false; }

		public static bool allowPrecache;
		public static bool initialized { get; private set; }
		public static bool isSupported { get { return testSupported; } }

		public static void Initialize(string appId, bool testMode = false)
		{
			if (!isSupported) return;
			initialized = true;
			Console.WriteLine("[UnityAds] initialized " + appId);
		}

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
