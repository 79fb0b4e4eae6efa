// Part of the Unity engine stand-in: stands in for the built-in components and assets (renderers, TextMesh, Sprite,
// Material, Font, Animation, AudioSource/AudioClip, Camera, 2D colliders, Rigidbody2D, Physics2D, TextAsset).
// Nothing is drawn or played; each keeps its state so that it can be read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Material() { name = "Material"; }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
		public static Sprite Create(string name) { return new Sprite(name); }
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
		public TextAsset(string text) { m_text = text ?? ""; }
		public string text { get { return m_text; } }
	}

	public class AudioClip : Object
	{
		public AudioClip() : this("AudioClip") { }
		public AudioClip(string name) { this.name = name; }
	}

	public class AnimationClip : Object
	{
		public AnimationClip(string name) { this.name = name; }
	}

	// ---- renderers ----
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder, sortingLayerID;
		public string sortingLayerName = "Default";
		Material m_material;
		[NonSerialized] Material m_instance;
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

	public enum FontStyle { Normal }

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public Color color = Color.white;
	}

	// ---- animation ----
	[Serializable]
	public class AnimationState
	{
		public string name;
		public float speed = 1, time;
		[NonSerialized] internal bool m_playing;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		List<AnimationState> m_states = new List<AnimationState>();
		[NonSerialized] public string lastPlayed;

		AnimationState State(string name, bool create)
		{
			AnimationState s = m_states.Find(x => x.name == name);
			if (s == null && create)
			{
				s = new AnimationState { name = name };
				m_states.Add(s);
			}
			return s;
		}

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
		/// <summary>
		/// Any name plays and returns true, even with no clip of that name, unlike Unity, which
		/// returns false when there is no such clip.
		/// </summary>
		public bool Play(string animation)
		{
			foreach (AnimationState s in m_states) s.m_playing = false;
			AnimationState st = State(animation, true);
			st.m_playing = true;
			st.time = 0;
			lastPlayed = animation;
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
		public bool loop, playOnAwake = true;
		public int priority = 128;
		[NonSerialized] bool m_playing;
		/// <summary>
		/// Stays true until Stop, unlike Unity, where a non-looping clip stops playing when it
		/// ends.
		/// </summary>
		public bool isPlaying { get { return m_playing; } }
		public void Play() { if (clip == null) return; m_playing = true; }
		public void Stop() { m_playing = false; }
	}

	// ---- camera ----
	public class Camera : Behaviour
	{
		public float orthographicSize = 5, nearClipPlane = 0.3f;
		/// <summary>
		/// The conversions always treat the camera as orthographic and ignore its rotation, unlike
		/// Unity, which also handles perspective and rotated cameras.
		/// </summary>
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
		public Vector2 offset;
		internal virtual bool Contains(Vector2 p, Vector2 c, Vector3 s) { return false; }
		/// <summary>
		/// Ignores the transform's rotation, unlike Unity, which tests against the rotated shape.
		/// </summary>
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

	public class Rigidbody2D : Component { }

	public static class Physics2D
	{
		/// <summary>
		/// This includes the Ignore Raycast layer, unlike Unity, whose default mask leaves it out.
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, ~0); }	// every layer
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
