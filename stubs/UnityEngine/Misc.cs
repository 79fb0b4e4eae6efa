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
		/// <summary>
		/// Log and LogWarning drop the message in this stub, unlike Unity, which writes it to the
		/// console and the player log.
		/// </summary>
		public static void Log(object message) { }
		public static void LogWarning(object message) { }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class Time
	{
		public static float time { get { return (float)EngineHost.s_time; } }
		public static float deltaTime { get { return EngineHost.s_deltaTime; } }
		public static float timeScale { get { return EngineHost.s_timeScale; } set { EngineHost.s_timeScale = Math.Max(0, value); } }
		public static int frameCount { get { return EngineHost.s_frame; } }
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		internal Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			this.fingerId = fingerId; this.position = position; this.phase = phase;
		}
		public int fingerId { get; }
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	public enum KeyCode { Escape, Space }

	public static class Input
	{
		public static int touchCount { get { return EngineHost.s_touches.Count; } }
		public static Touch GetTouch(int index) { return EngineHost.s_touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return EngineHost.s_keys.Contains(key); }
	}

	public enum SystemLanguage { English, Korean, Japanese, Chinese, French }

	public static class Application
	{
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static int targetFrameRate { get; set; } = -1;
		public static void LoadLevel(int index) { EngineHost.s_pendingLevel = index; }
		/// <summary>
		/// Only sets quitRequested, which ends EngineHost.Run, where Unity closes the player.
		/// </summary>
		public static void Quit() { EngineHost.quitRequested = true; }
		/// <summary>
		/// Prints the URL and records it in EngineHost.openedUrls, where Unity opens it in the
		/// browser.
		/// </summary>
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
		/// <summary>
		/// Every SetInt or SetString rewrites the whole file at once, whereas Unity keeps changes
		/// in memory until Save is called or the player quits.
		/// </summary>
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
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Data) lines.Add(kv.Value.Key + "\t" + Escape(kv.Key) + "\t" + Escape(kv.Value.Value));
			string dir = Path.GetDirectoryName(Path.GetFullPath(EngineHost.prefsPath));
			if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
			File.WriteAllLines(EngineHost.prefsPath, lines, new UTF8Encoding(false));
		}
	}

	public class AsyncOperation : YieldInstruction { }

	public static class Resources
	{
		public static Object LoadAssetAtPath(string assetPath, Type type) { return null; }
		/// <summary>
		/// Unloads nothing here, unlike Unity, and the returned operation is only a yield
		/// instruction.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	// No network here: every request is done at once and failed.
	public sealed class WWW
	{
		public WWW(string url) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url) { }
		public string error { get { return "no network"; } }
		public string text { get { return ""; } }
	}

	public static class Social
	{
		static readonly LocalUser s_user = new LocalUser();
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active != null ? Active.localUser : s_user; } }
		public static void ShowAchievementsUI() { if (Active != null) Active.ShowAchievementsUI(); }
	}

	// No Java here: a result is what the host set with EngineHost.SetJavaResult(className, method, value), handed out once.
	public class AndroidJavaObject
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
		public void CallStatic(string methodName, params object[] args) { Result<string>(methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(methodName); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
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
		public void Authenticate(Action<bool> callback)
		{
			ISocialPlatform p = Social.Active;
			if (p == null) { if (callback != null) callback(false); return; }
			p.Authenticate(this, ok => { if (callback != null) callback(ok); });
		}
	}
}
