// Part of the Unity engine stand-in: stands in for the Unity player itself (scene, frame loop, script life cycle,
// coroutines, Instantiate/Destroy). EngineHost is the only surface the example and the tests use to play the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class EngineHost
	{
		// ---- host surface ----
		public static Action<int> levelLoader;
		// Unity's Script Execution Order: a loaded scene awakes the lower numbers first (default 0), else in creation order.
		public static Func<Type, int> executionOrder;
		// the motion of an animation clip by name (the clips are scene assets): called each frame the clip plays, with its time
		public static Dictionary<string, Action<Transform, float>> clips = new Dictionary<string, Action<Transform, float>>();
		public static float frameTime = 1f / 60f;
		public static bool quitRequested;
		public static List<string> openedUrls = new List<string>();
		public static List<Exception> errors = new List<Exception>();
		public static string prefsPath { get { return s_prefsPath; } set { s_prefsPath = value; PlayerPrefs.s_data = null; } }

		public static IEnumerable<GameObject> sceneObjects { get { return s_scene.Where(g => !g.m_destroyed).ToList(); } }
		public static GameObject Find(string name)
		{
			return s_scene.FirstOrDefault(g => !g.m_destroyed && g.name == name && g.activeInHierarchy)
				?? s_scene.FirstOrDefault(g => !g.m_destroyed && g.name == name);
		}

		public static void BeginScene() { s_loading = true; }
		public static void EndScene()
		{
			s_loading = false;
			var loaded = s_scene.ToArray().SelectMany(go => go.m_components.ToArray()).OfType<MonoBehaviour>();
			foreach (MonoBehaviour mb in loaded.OrderBy(mb => executionOrder == null ? 0 : executionOrder(mb.GetType())).ToArray())
				if (!mb.m_awoken && !mb.m_destroyed && mb.m_gameObject.live) Awaken(mb);
		}

		public static void MakePrefab(GameObject go)
		{
			if (go.tr.m_parent != null) { Vector3 p = go.tr.position; go.tr.m_parent.m_children.Remove(go.tr); go.tr.m_parent = null; go.tr.m_localPosition = p; }
			foreach (GameObject g in Subtree(go)) { g.m_asset = true; s_scene.Remove(g); StopAll(g); }
		}

		public static void UnloadScene()
		{
			foreach (GameObject go in s_scene.ToArray())
				if (!go.m_destroyed && go.tr.m_parent == null) DoDestroy(go);
			s_scene.Clear();
			s_coroutines.Clear(); s_invokes.Clear(); s_destroyQueue.Clear(); s_animating.Clear();
			s_pendingTouches.Clear(); s_pendingKeys.Clear(); s_touches.Clear(); s_keys.Clear();
		}

		public static void Frame()
		{
			s_frame++;
			// Each frame advances time by exactly frameTime times the time scale (1/60 s at scale
			// 1), unlike Unity, where deltaTime is the measured length of the last frame.
			s_deltaTime = frameTime * s_timeScale;
			s_time += s_deltaTime;
			s_touches = new List<Touch>(s_pendingTouches); s_pendingTouches.Clear();
			s_keys = new HashSet<KeyCode>(s_pendingKeys); s_pendingKeys.Clear();

			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (!mb.m_started && mb.m_awoken && mb.enabled && mb.m_gameObject.live) { mb.m_started = true; any = true; CallMessage(mb, "Start", null); }
			}
			RunMessage("Update");

			foreach (Coroutine co in s_coroutines.ToArray())
				if (!co.m_done && co.m_kind == 0 && s_frame >= co.m_frame) Step(co);
			// due Invokes and WaitForSeconds resumes as one queue: by due time, then in the order they were made
			var due = s_coroutines.Where(co => !co.m_done && co.m_kind == 1 && s_frame > co.m_frame && s_time >= co.m_due).Select(co => (time: co.m_due, seq: co.m_seq, call: (object)co))
				.Concat(s_invokes.Where(inv => s_frame > inv.frame && s_time >= inv.due).Select(inv => (time: inv.due, seq: inv.seq, call: (object)inv)));
			foreach (var d in due.OrderBy(d => d.time).ThenBy(d => d.seq).ToList())
				if (d.call is Coroutine co) { if (!co.m_done) Step(co); }
				else if (d.call is Invocation inv && s_invokes.Remove(inv) && !inv.owner.m_destroyed)
				{
					var m = FindMethod(inv.owner.GetType(), inv.method, false);
					if (m == null) Debug.LogError(inv.owner.GetType().Name + " has no method " + inv.method + " to Invoke");
					else Call(inv.owner, m, null);
				}
			foreach (Animation anim in s_animating.ToArray())
				if (anim.m_destroyed || !anim.isPlaying) s_animating.Remove(anim);
				else if (anim.m_gameObject.live) anim.Sample(s_deltaTime);
			RunMessage("LateUpdate");

			s_endOfFrame = true;
			foreach (Coroutine co in s_coroutines.ToArray())
				if (!co.m_done && co.m_kind == 2 && co.m_frame <= s_frame) Step(co);
			s_endOfFrame = false;

			// Objects handed to Destroy go only here, after the WaitForEndOfFrame coroutines have
			// run, whereas Unity destroys them before rendering and so ahead of those coroutines.
			foreach (Object o in s_destroyQueue.ToArray())
				if (s_destroyQueue.Remove(o) && !o.m_destroyed) DoDestroy(o);

			if (s_pendingLevel >= 0)
			{
				int level = s_pendingLevel;
				s_pendingLevel = -1;
				UnloadScene();
				if (levelLoader != null) levelLoader(level);
			}
		}

		public static void Run(float seconds)
		{
			for (double t = 0; t < seconds - 1e-6 && !quitRequested; t += frameTime) Frame();
		}

		public static void Touch(int fingerId, Vector2 screenPosition, TouchPhase phase)
		{
			s_pendingTouches.Add(new Touch(fingerId, screenPosition, phase));
		}
		public static void KeyDown(KeyCode key) { s_pendingKeys.Add(key); }

		public static void SendApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_awoken && mb.m_gameObject.live) CallMessage(mb, "OnApplicationPause", paused);
		}

		public static void SetJavaResult(string className, string method, string value) { s_java[className + "." + method] = value; }

		public static void Reset()
		{
			UnloadScene();
			s_loading = false;
			s_time = 0; s_deltaTime = 0; s_timeScale = 1; s_frame = 0; s_pendingLevel = -1;
			quitRequested = false;
			openedUrls.Clear(); errors.Clear(); s_java.Clear();
			Screen.width = 720; Screen.height = 1280;
			Application.systemLanguage = SystemLanguage.English;
		}

		// ---- state ----
		internal static int s_idCounter, s_frame, s_seq, s_pendingLevel = -1;
		internal static bool s_loading, s_endOfFrame;
		internal static double s_time;
		internal static float s_deltaTime, s_timeScale = 1;
		internal static string s_prefsPath = "UnderHeroes.prefs";
		internal static readonly List<GameObject> s_scene = new List<GameObject>();
		internal static readonly HashSet<Animation> s_animating = new HashSet<Animation>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> s_invokes = new List<Invocation>();
		internal static readonly List<Object> s_destroyQueue = new List<Object>();
		internal static List<Touch> s_touches = new List<Touch>(), s_pendingTouches = new List<Touch>();
		internal static HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_pendingKeys = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, string> s_java = new Dictionary<string, string>();
		internal class Invocation { public MonoBehaviour owner; public string method; public double due; public int frame, seq; }

		internal static void Register(GameObject go) { s_scene.Add(go); }

		internal static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in s_scene.ToArray())
				foreach (Component c in go.m_components.ToArray())
					if (c is MonoBehaviour mb && !mb.m_destroyed) yield return mb;
		}

		static void RunMessage(string message)
		{
			foreach (MonoBehaviour mb in Behaviours().ToList())
				if (mb.m_started && mb.enabled && !mb.m_destroyed && mb.m_gameObject.live) CallMessage(mb, message, null);
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			var l = new List<GameObject> { go };
			for (int i = 0; i < l.Count; i++) foreach (Transform c in l[i].tr.m_children) l.Add(c.m_gameObject);
			return l;
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && !m.IsGenericMethod).ToList();
				found = ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault(m => m.GetParameters().Length <= 1);
			}
			return s_methods[key] = found;
		}

		internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
		{
			var m = FindMethod(mb.GetType(), name, arg != null);
			if (m == null) return false;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				args = new[] { arg != null ? arg : pt.IsValueType ? Activator.CreateInstance(pt) : null };
			}
			object r = Call(mb, m, args);
			if (r is IEnumerator e) StartCoroutine(mb, e, null);
			return true;
		}

		static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try { return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { LogException(e); return null; }
		}

		internal static void LogException(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e.ToString());
		}

		internal static void Awaken(MonoBehaviour mb)
		{
			mb.m_awoken = true;
			CallMessage(mb, "Awake", null);
			if (mb.enabled && !mb.m_destroyed && mb.m_gameObject.live) CallMessage(mb, "OnEnable", null);
		}

		// Called after a GameObject's own flag or its parent changed; was = its activeInHierarchy before.
		internal static void ActivityChanged(GameObject go, bool was)
		{
			if (go.m_asset || go.m_destroyed || was == go.activeInHierarchy) return;
			var list = new List<GameObject> { go };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform t in list[i].tr.m_children) if (t.m_gameObject.m_active) list.Add(t.m_gameObject);
			foreach (GameObject g in list)
			{
				foreach (Component c in g.m_components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb == null || mb.m_destroyed) continue;
					if (was)
					{
						StopCoroutines(mb);
						if (mb.m_awoken && mb.enabled) CallMessage(mb, "OnDisable", null);
					}
					else if (!s_loading && g.live)
					{
						if (!mb.m_awoken) Awaken(mb);
						else if (mb.enabled) CallMessage(mb, "OnEnable", null);
					}
				}
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (owner.m_destroyed || owner.m_gameObject.m_asset || !owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("StartCoroutine on " + owner.name + ", which is not active in the scene");
				return null;
			}
			var co = new Coroutine { m_owner = owner, m_routine = routine, m_method = method };
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.m_routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (co.m_done) return;
			if (!more) { Finish(co); return; }
			object y = co.m_routine.Current;
			co.m_frame = s_frame + 1; co.m_kind = 0;
			if (y is WaitForSeconds w) { co.m_kind = 1; co.m_frame = s_frame; co.m_due = s_time + w.m_seconds; co.m_seq = ++s_seq; }
			else if (y is WaitForEndOfFrame) { co.m_kind = 2; co.m_frame = s_endOfFrame ? s_frame + 1 : s_frame; }
			else if (y is Coroutine c && !c.m_done) { co.m_kind = 3; co.m_waitFor = c; }
		}

		static void Finish(Coroutine co)
		{
			co.m_done = true;
			s_coroutines.Remove(co);
			foreach (Coroutine w in s_coroutines.ToArray())
				if (w.m_kind == 3 && w.m_waitFor == co && !w.m_done) Step(w);
		}

		internal static void StopCoroutines(MonoBehaviour mb) { s_coroutines.RemoveAll(c => c.m_owner == (object)mb && (c.m_done = true)); }
		static void StopAll(GameObject go)
		{
			foreach (Component c in go.m_components)
				if (c is MonoBehaviour mb) { StopCoroutines(mb); s_invokes.RemoveAll(i => i.owner == (object)mb); }
		}

		// ---- destroy ----
		internal static void DoDestroy(Object obj)
		{
			if (obj.m_destroyed) return;
			// Both branches send a behaviour only OnDestroy, unlike Unity, which first sends
			// OnDisable to a behaviour that is enabled on an active object; UnloadScene and level
			// loads come through here too, so they skip OnDisable as well.
			if (obj is GameObject go)
			{
				List<GameObject> all = Subtree(go);
				foreach (GameObject g in all)
				{
					StopAll(g);
					if (!g.m_asset)
						foreach (Component c in g.m_components.ToArray())
							if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) CallMessage(mb, "OnDestroy", null);
				}
				if (go.tr.m_parent != null) go.tr.m_parent.m_children.Remove(go.tr);
				foreach (GameObject g in all)
				{
					g.m_destroyed = true;
					foreach (Component c in g.m_components) c.m_destroyed = true;
					s_scene.Remove(g);
				}
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Debug.LogError("Destroy: a Transform goes only with its GameObject"); return; }
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb); s_invokes.RemoveAll(i => i.owner == (object)mb);
					if (mb.m_awoken) CallMessage(mb, "OnDestroy", null);
				}
				c.m_gameObject.m_components.Remove(c);
				c.m_destroyed = true;
			}
			else obj.m_destroyed = true;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("Instantiate was given null");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?.m_gameObject;
			if (src == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			List<GameObject> srcs = Subtree(src), dsts = new List<GameObject>();
			foreach (GameObject s in srcs)
			{
				var d = new GameObject(s.name) { layer = s.layer };
				d.m_active = s.m_active;
				d.tr.m_localPosition = s.tr.m_localPosition; d.tr.m_localScale = s.tr.m_localScale; d.tr.m_localEuler = s.tr.m_localEuler;
				map[s] = d; map[s.tr] = d.tr;
				if (s != src) { var p = (Transform)map[s.tr.m_parent]; d.tr.m_parent = p; p.m_children.Add(d.tr); }
				dsts.Add(d);
			}
			var pairs = new List<KeyValuePair<Component, Component>>();
			for (int i = 0; i < srcs.Count; i++)
				foreach (Component c in srcs[i].m_components)
				{
					if (c is Transform) continue;
					var n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.m_gameObject = dsts[i];
					dsts[i].m_components.Add(n);
					map[c] = n;
					pairs.Add(new KeyValuePair<Component, Component>(c, n));
				}
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			GameObject root = dsts[0];
			root.name = src.name + "(Clone)";
			root.tr.m_localPosition = position ?? src.tr.position;
			if (rotation.HasValue) root.tr.m_localEuler = rotation.Value.eulerAngles;
			if (!s_loading)
				foreach (GameObject d in dsts)
					foreach (Component c in d.m_components.ToArray())
						if (c is MonoBehaviour mb && !mb.m_awoken && !mb.m_destroyed && d.live) Awaken(mb);
			return (Object)map[original];
		}

		static readonly object Skip = new object();

		/// <summary>
		/// Copies every instance field not marked NonSerialized, private ones included, whereas
		/// Unity's Instantiate copies only the fields it serializes (public or SerializeField) and
		/// leaves the others at their initial values.
		/// </summary>
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour) || t == typeof(Object)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized) continue;
					object v = CloneValue(f.GetValue(src), map);
					if (v != Skip) f.SetValue(dst, v);
				}
			}
		}

		static object CloneValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (v is Object o) return map.TryGetValue(o, out m) ? m : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (map.TryGetValue(v, out m)) return m;
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) { object e = CloneValue(a.GetValue(i), map); na.SetValue(e == Skip ? a.GetValue(i) : e, i); }
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var src = (IList)v;
				var nl = (IList)Activator.CreateInstance(t, src.Count);
				map[v] = nl;
				foreach (object x in src) { object e = CloneValue(x, map); nl.Add(e == Skip ? x : e); }
				return nl;
			}
			if (t.IsSerializable && !(v is Delegate) && !t.FullName.StartsWith("System."))
			{
				object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n;
				CopyFields(v, n, map);
				return n;
			}
			return Skip;
		}
	}
}
