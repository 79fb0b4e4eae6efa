// Stands in for the Android native plug-in: its singleton base, immersive mode, Google Cloud Messaging push,
// native dialogs and the market's rating page. No Android here: each call prints one line.
using System;
using System.Collections.Generic;

// The plug-in's singleton base: the instance is made once, on first use.
public abstract class SA_Singleton<T> where T : class, new()
{
	static T s_instance;
	public static T instance { get { if (s_instance == null) s_instance = new T(); return s_instance; } }
}

public class ImmersiveMode : SA_Singleton<ImmersiveMode>
{
	public void EnableImmersiveMode() { Console.WriteLine("[Android] immersive mode on"); }
}

public class GCMRegistrationResult
{
	public string RegistrationDeviceId;
}

// No push service here: registering never answers.
public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
	public static event Action<GCMRegistrationResult> ActionCMDRegistrationResult;
	public bool registerRequested { get; private set; }

	/// <summary>
	/// ActionCMDRegistrationResult is never raised here, so no registration id ever arrives.
	/// </summary>
	public void RgisterDevice() { registerRequested = true; Console.WriteLine("[Push] device registration asked: no push service here"); }
	public void InitPushNotifications() { Console.WriteLine("[Push] push notifications on"); }
}

public class AndroidMessage
{
	// Every dialog shown, as "title: message", so that a test can read them.
	public static List<string> shown = new List<string>();
	AndroidMessage() { }

	public static AndroidMessage Create(string title, string message)
	{
		shown.Add(title + ": " + message);
		Console.WriteLine("[Dialog] " + title + ": " + message);
		return new AndroidMessage();
	}
}

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url)
	{
		Console.WriteLine("[Android] rating page " + url);
		UnityEngine.Application.OpenURL(url);
	}
}
