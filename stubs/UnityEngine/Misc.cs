// Part of the Unity engine stand-in: stands in for Debug, Time, Input, Application, Screen, PlayerPrefs, Resources,
// WWW, Social (with UnityEngine.SocialPlatforms) and the Android Java bridge, plus their enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { if (EngineHost.verbose) Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { if (EngineHost.verbose) Console.Error.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { EngineHost.LogException(exception); }
		public static bool isDebugBuild { get { return false; } }
	}

	public static class Time
	{
		public static float time { get { return (float)EngineHost.s_time; } }
		public static float deltaTime { get { return EngineHost.s_deltaTime; } }
		public static float timeScale { get { return EngineHost.s_timeScale; } set { EngineHost.s_timeScale = Math.Max(0, value); } }
		public static float unscaledDeltaTime { get { return EngineHost.frameTime; } }
		public static float realtimeSinceStartup { get { return (float)EngineHost.s_realtime; } }
		public static float unscaledTime { get { return (float)EngineHost.s_realtime; } }
		public static int frameCount { get { return EngineHost.s_frame; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		internal Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			this.fingerId = fingerId; this.position = position; this.deltaPosition = deltaPosition; this.phase = phase;
		}
		public int fingerId { get; }
		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
		public TouchPhase phase { get; }
		public int tapCount { get { return 1; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		public static int touchCount { get { return EngineHost.s_touches.Count; } }
		public static Touch GetTouch(int index) { return EngineHost.s_touches[index]; }
		public static Touch[] touches { get { return EngineHost.s_touches.ToArray(); } }
		public static bool GetKeyDown(KeyCode key) { return EngineHost.s_keys.Contains(key); }
		public static bool GetKey(KeyCode key) { return EngineHost.s_keys.Contains(key); }
		public static bool multiTouchEnabled { get; set; } = true;
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, Unknown, Hungarian = Hugarian
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { EngineHost.s_pendingLevel = index; }
		public static void Quit() { EngineHost.quitRequested = true; }
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
			EngineHost.openedUrls.Add(url);
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
		public static int sleepTimeout { get; set; } = -2;
	}
	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	// Kept in a text file at EngineHost.prefsPath: one "type<TAB>key<TAB>value" line per key (i, f or s; \t \n \\ escaped).
	public static class PlayerPrefs
	{
		internal static Dictionary<string, KeyValuePair<char, string>> s_data;

		static Dictionary<string, KeyValuePair<char, string>> Data
		{
			get
			{
				if (s_data != null) return s_data;
				s_data = new Dictionary<string, KeyValuePair<char, string>>();
				if (File.Exists(EngineHost.prefsPath))
					foreach (string line in File.ReadAllLines(EngineHost.prefsPath, Encoding.UTF8))
					{
						string[] p = line.Split('\t');
						if (p.Length == 3 && p[0].Length == 1) s_data[Unescape(p[1])] = new KeyValuePair<char, string>(p[0][0], Unescape(p[2]));
					}
				return s_data;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
		static void Set(string key, char type, string value)
		{
			Data[key] = new KeyValuePair<char, string>(type, value);
			Save();
		}
		static string Get(string key, char type)
		{
			KeyValuePair<char, string> v;
			return Data.TryGetValue(key, out v) && v.Key == type ? v.Value : null;
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }
		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Data) lines.Add(kv.Value.Key + "\t" + Escape(kv.Key) + "\t" + Escape(kv.Value.Value));
			string dir = Path.GetDirectoryName(Path.GetFullPath(EngineHost.prefsPath));
			if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
			File.WriteAllLines(EngineHost.prefsPath, lines, new UTF8Encoding(false));
		}
	}

	public class AsyncOperation : YieldInstruction { public bool isDone { get { return true; } } public float progress { get { return 1; } } }

	public static class Resources
	{
		public static Object Load(string path) { return null; }
		public static Object Load(string path, Type systemTypeInstance) { return null; }
		public static Object LoadAssetAtPath(string assetPath, Type type) { return null; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public sealed class WWWForm
	{
		readonly List<string> m_fields = new List<string>();
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public void AddField(string fieldName, string value) { m_fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", m_fields)); } }
	}

	// No network here: every request is done at once and failed.
	public sealed class WWW : IDisposable
	{
		public WWW(string url) { this.url = url; }
		public WWW(string url, WWWForm form) : this(url) { }
		public WWW(string url, byte[] postData) : this(url) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url) { }
		public string url { get; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1; } }
		public string error { get { return "no network"; } }
		public string text { get { return ""; } }
		public byte[] bytes { get { return new byte[0]; } }
		public Dictionary<string, string> responseHeaders { get { return new Dictionary<string, string>(); } }
		public void Dispose() { }
	}

	public static class Social
	{
		static readonly LocalUser s_user = new LocalUser();
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active != null ? Active.localUser : s_user; } }
		public static void ShowAchievementsUI() { if (Active != null) Active.ShowAchievementsUI(); }
	}

	// No Java here: a result is what the host set with EngineHost.SetJavaResult(className, method, value), handed out once.
	public class AndroidJavaObject : IDisposable
	{
		readonly string m_class;
		public AndroidJavaObject(string className, params object[] args) { m_class = className; }
		T Result<T>(string method)
		{
			string v;
			string key = m_class + "." + method;
			if (EngineHost.s_java.TryGetValue(key, out v)) EngineHost.s_java.Remove(key);
			if (typeof(T) == typeof(string)) return (T)(object)(v ?? "");
			return v == null ? default(T) : (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
		}
		public void Call(string methodName, params object[] args) { Result<string>(methodName); }
		public T Call<T>(string methodName, params object[] args) { return Result<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) { Result<string>(methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(methodName); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void Authenticate(ILocalUser user, Action<bool> callback);
		void ShowAchievementsUI();
	}

	// A local user that authenticates through the active platform (false when there is none).
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public string userName { get; set; } = "";
		public void Authenticate(Action<bool> callback)
		{
			ISocialPlatform p = Social.Active;
			if (p == null) { authenticated = false; if (callback != null) callback(false); return; }
			p.Authenticate(this, ok => { authenticated = ok; if (callback != null) callback(ok); });
		}
	}
}
