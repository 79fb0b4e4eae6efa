// Part of the Unity engine stand-in: stands in for the built-in components and assets (renderers, TextMesh, Sprite,
// Material, Font, Animation, AudioSource/AudioClip, Camera, 2D colliders, Rigidbody2D, Physics2D, TextAsset).
// Nothing is drawn or played; each keeps its state so that it can be read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Material() { name = "Material"; }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; color = source.color; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Sprite() : this("Sprite") { }
		public Sprite(string name) { this.name = name; }
		public static Sprite Create(string name) { return new Sprite(name); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class Font : Object
	{
		public Material material = new Material();
		public Font() : this("Font") { }
		public Font(string name) { this.name = name; material.name = name; }
	}

	public class TextAsset : Object
	{
		readonly string m_text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_text = text ?? ""; }
		public string text { get { return m_text; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(m_text); } }
		public override string ToString() { return m_text; }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip() : this("AudioClip") { }
		public AudioClip(string name, float length = 0) { this.name = name; this.length = length; }
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip() : this("AnimationClip") { }
		public AnimationClip(string name, float length = 0) { this.name = name; this.length = length; }
	}

	// ---- renderers ----
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder, sortingLayerID;
		public string sortingLayerName = "Default";
		Material m_material;
		[NonSerialized] Material m_instance;
		public Material sharedMaterial { get { return m_material; } set { m_material = value; } }
		public Material material
		{
			get
			{
				if (m_material == null || !ReferenceEquals(m_material, m_instance))
					m_material = m_instance = m_material == null ? new Material() : new Material(m_material) { name = m_material.name + " (Instance)" };
				return m_material;
			}
			set { m_material = value; }
		}
	}
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
	public class MeshRenderer : Renderer { }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public Color color = Color.white;
		public float characterSize = 1, lineSpacing = 1;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	// ---- animation ----
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	[Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1, time, weight = 1;
		public WrapMode wrapMode;
		[NonSerialized] internal bool m_playing;
		public bool enabled { get { return m_playing; } set { m_playing = value; } }
		public float length { get { return clip != null ? clip.length : 0; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		List<AnimationState> m_states = new List<AnimationState>();
		[NonSerialized] public string lastPlayed;
		[NonSerialized] public List<string> played = new List<string>();

		public AnimationState this[string name] { get { return State(name, true); } }
		AnimationState State(string name, bool create)
		{
			AnimationState s = m_states.Find(x => x.name == name);
			if (s == null && create)
			{
				s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : null };
				m_states.Add(s);
			}
			return s;
		}
		public void AddClip(AnimationClip clip, string newName) { State(newName, true).clip = clip; }
		public AnimationClip GetClip(string name) { AnimationState s = State(name, false); return s != null ? s.clip : null; }
		public int GetClipCount() { return m_states.Count; }

		public bool isPlaying { get { return m_states.Exists(s => s.m_playing); } }
		// samples the playing clips that the host gave a motion (EngineHost.clips), as Unity samples a clip each frame
		internal void Sample(float deltaTime)
		{
			foreach (AnimationState s in m_states.ToArray())
			{
				Action<Transform, float> motion;
				if (!s.m_playing) continue;
				s.time += deltaTime * s.speed;
				if (EngineHost.clips.TryGetValue(s.name, out motion)) motion(transform, s.time);
			}
		}
		public bool IsPlaying(string name) { AnimationState s = State(name, false); return s != null && s.m_playing; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			foreach (AnimationState s in m_states) s.m_playing = false;
			AnimationState st = State(animation, true);
			st.m_playing = true;
			st.time = 0;
			lastPlayed = animation;
			played.Add(animation);
			EngineHost.s_animating.Add(this);
			return true;
		}
		public void Stop() { foreach (AnimationState s in m_states) { s.m_playing = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = State(name, false); if (s != null) { s.m_playing = false; s.time = 0; } }
	}

	// ---- audio ----
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool mute, loop, playOnAwake = true;
		public int priority = 128;
		[NonSerialized] bool m_playing;
		[NonSerialized] double m_startedAt;
		[NonSerialized] public AudioClip lastOneShot;
		[NonSerialized] public int playCount;
		public bool isPlaying
		{
			get
			{
				if (m_playing && !loop && clip != null && clip.length > 0 && EngineHost.s_realtime - m_startedAt >= clip.length) m_playing = false;
				return m_playing;
			}
		}
		public void Play() { if (clip == null) return; m_playing = true; m_startedAt = EngineHost.s_realtime; playCount++; }
		public void Stop() { m_playing = false; }
		public void Pause() { m_playing = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; playCount++; }
	}

	// ---- camera ----
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
		public Color backgroundColor = Color.black;
		public int cullingMask = -1;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in EngineHost.s_scene)
					if (g.tag == "MainCamera" && g.live) { var c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}
		public float aspect { get { return Screen.width / (float)Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float k = UnitsPerPixel;
			return new Vector3(c.x + (p.x - Screen.width * 0.5f) * k, c.y + (p.y - Screen.height * 0.5f) * k, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			float k = UnitsPerPixel;
			return new Vector3((w.x - c.x) / k + Screen.width * 0.5f, (w.y - c.y) / k + Screen.height * 0.5f, w.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p) { p.z = nearClipPlane; return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
	}

	// ---- 2D physics ----
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Vector2 center { get { return offset; } set { offset = value; } }
		internal virtual bool Contains(Vector2 p, Vector2 c, Vector3 s) { return false; }
		public bool OverlapPoint(Vector2 point)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale, pos = t.position;
			return Contains(point, new Vector2(pos.x + offset.x * s.x, pos.y + offset.y * s.y), s);
		}
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override bool Contains(Vector2 p, Vector2 c, Vector3 s)
		{
			return Math.Abs(p.x - c.x) <= Math.Abs(size.x * s.x) * 0.5f && Math.Abs(p.y - c.y) <= Math.Abs(size.y * s.y) * 0.5f;
		}
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override bool Contains(Vector2 p, Vector2 c, Vector3 s)
		{
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			return (p - c).sqrMagnitude <= r * r;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, mass = 1, gravityScale = 1;
		public bool isKinematic;
	}

	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
		public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }
		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			Collider2D best = null;
			float bestZ = 0;
			foreach (GameObject g in EngineHost.s_scene)
			{
				if (!g.live || (layerMask & (1 << g.layer)) == 0) continue;
				foreach (Component c in g.m_components)
				{
					var col = c as Collider2D;
					if (col == null || !col.enabled || !col.OverlapPoint(point)) continue;
					float z = g.tr.position.z;
					if (best == null || z < bestZ || (z == bestZ && col.m_id > best.m_id)) { best = col; bestZ = z; }
				}
			}
			return best;
		}
	}
}
