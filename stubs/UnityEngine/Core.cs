// Part of the Unity engine stand-in: stands in for UnityEngine's Object, GameObject, Component, Behaviour,
// MonoBehaviour (coroutines, Invoke, messages), Transform, the yield instructions and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool m_destroyed;
		[NonSerialized] internal readonly int m_id = ++EngineHost.s_idCounter;
		[NonSerialized] string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode() { return m_id; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { if (!IsNull(obj)) EngineHost.s_destroyQueue.Add(obj); }
	}

	public class MissingReferenceException : Exception { public MissingReferenceException(string m) : base(m) { } }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true, m_asset;
		readonly Transform m_transform;
		public int layer;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			EngineHost.Register(this);
			foreach (Type t in components) AddComponent(t);
		}

		internal void Check() { if (m_destroyed) throw new MissingReferenceException("GameObject " + name + " used after Destroy"); }
		public Transform transform { get { Check(); return m_transform; } }
		internal Transform tr { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return m_active && (m_transform.m_parent == null || m_transform.m_parent.m_gameObject.activeInHierarchy); } }
		internal bool live { get { return !m_destroyed && !m_asset && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			Check();
			if (value == m_active) return;
			bool was = activeInHierarchy;
			m_active = value;
			EngineHost.ActivityChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Check();
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_type != null && GetComponent(r.m_type) == null) AddComponent(r.m_type);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (c is MonoBehaviour mb && !EngineHost.s_loading && live) EngineHost.Awaken(mb);
			return c;
		}

		public T GetComponent<T>() { Check(); foreach (Component c in m_components) if (c is T t) return t; return default(T); }
		public Component GetComponent(Type type) { Check(); foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in m_components) if (c is T t) l.Add(t); return l.ToArray(); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (activeInHierarchy)
				foreach (Component c in m_components.ToArray())
					if (c is MonoBehaviour mb && !mb.m_destroyed) EngineHost.CallMessage(mb, methodName, value);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_gameObject;
		internal void Check() { if (m_destroyed) throw new MissingReferenceException(GetType().Name + " of " + name + " used after Destroy"); }
		public GameObject gameObject { get { Check(); return m_gameObject; } }
		public Transform transform { get { Check(); return m_gameObject.tr; } }
		public override string name { get { return m_gameObject != null ? m_gameObject.name : base.name; } set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (value == m_enabled) return;
				m_enabled = value;
				if (this is MonoBehaviour mb && mb.m_awoken && m_gameObject.live) EngineHost.CallMessage(mb, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_awoken, m_started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = EngineHost.FindMethod(GetType(), methodName, value != null);
			if (m == null) { Debug.LogError(GetType().Name + " has no coroutine " + methodName); return null; }
			var args = m.GetParameters().Length == 1 ? new[] { value } : null;
			return EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(string methodName) { EngineHost.s_coroutines.RemoveAll(c => (object)c.m_owner == this && c.m_method == methodName && (c.m_done = true)); }

		public void Invoke(string methodName, float time) { EngineHost.s_invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, due = EngineHost.s_time + time, frame = Time.frameCount, seq = ++EngineHost.s_seq }); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_parent;
		[NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition, m_localScale = Vector3.one, m_localEuler;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		/// <summary>
		/// Adds only the parent's position, unlike Unity, where the parent's rotation and scale
		/// also transform localPosition; under a scaled or rotated parent the two differ.
		/// </summary>
		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.position + m_localPosition; }
			set { m_localPosition = m_parent == null ? value : value - m_parent.position; }
		}
		/// <summary>
		/// Euler angles are summed, unlike Unity, which composes the rotations, so the two agree
		/// only for rotation about a single axis.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { return m_parent == null ? m_localEuler : m_parent.eulerAngles + m_localEuler; }
			set { m_localEuler = m_parent == null ? value : value - m_parent.eulerAngles; }
		}
		public Vector3 lossyScale
		{
			get { Vector3 p = m_parent == null ? Vector3.one : m_parent.lossyScale; return new Vector3(p.x * m_localScale.x, p.y * m_localScale.y, p.z * m_localScale.z); }
		}

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			if (newParent == m_parent) return;
			for (Transform p = newParent; p != null; p = p.m_parent) if (p == this) return;
			Vector3 pos = position, euler = eulerAngles, scale = lossyScale;
			bool was = m_gameObject.activeInHierarchy;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = newParent;
			if (newParent != null) newParent.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos; eulerAngles = euler;
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			EngineHost.ActivityChanged(m_gameObject, was);
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Transform GetChild(int index) { return m_children[index]; }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				t = t.m_children.Find(c => c.m_gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float m_seconds; public WaitForSeconds(float seconds) { m_seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_method;
		internal bool m_done;
		internal int m_kind, m_frame, m_seq;   // kind: 0 next frame, 1 seconds, 2 end of frame, 3 nested coroutine
		internal double m_due;
		internal Coroutine m_waitFor;
	}

	public enum SendMessageOptions { DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { internal Type m_type; public RequireComponent(Type type) { m_type = type; } }
}
