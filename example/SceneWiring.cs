// The scene's wiring, as the Unity editor does it when a scene is saved: every public field of the game's
// behaviours that the scene leaves empty gets an object of its own (a child named after the field), a blank
// placeholder asset, or the one manager of that type; arrays get the length the scene gives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class GameScene
{
	static Dictionary<Type, Component> m_singletons;
	static Dictionary<string, int> m_lengths;
	static int m_slot;

	static GameObject Obj(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		// Every object gets an Animation with a clip named after it, so OnScreen and Show can read
		// lastPlayed on any object.
		go.AddComponent<Animation>().clip = new AnimationClip(name);
		return go;
	}

	// A plain scene object: a sprite, or a text where the name says so.
	static GameObject Visual(string name, Transform parent, bool isText)
	{
		GameObject go = Obj(name, parent);
		if (isText)
		{
			go.AddComponent<TextMesh>().font = Blank<Font>(name);
		}
		else
		{
			go.AddComponent<SpriteRenderer>().sprite = Blank<Sprite>(name);
		}
		return go;
	}

	static Component Add(Type type, string name, Transform parent)
	{
		// An ObjectBase field whose name holds "text" gets a text mesh.
		bool isText = type == typeof(TextMesh) || (type == typeof(ObjectBase) && name.ToLower().Contains("text"));
		GameObject go = Visual(name, parent, isText);
		if (type == typeof(Transform))
			return go.transform;
		Component component = go.GetComponent(type);
		if (component == null)
			component = go.AddComponent(type);
		if (component is UIButton)
			Touchable(go, 0.5f);
		// Game components made here are wired in turn, so wiring runs down through the new
		// objects.
		if (type.Assembly == typeof(GameManager).Assembly)
			Wire(component);
		return component;
	}

	// A collider the touch sensor finds; UI elements each get a place of their own, away from the dig.
	static void Touchable(GameObject go, float size)
	{
		go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
		// Rows of twenty, two units apart from (20, 20): slot 0 is at (20, 20), slot 21 at (22,
		// 22), all at z -1.
		go.transform.localPosition = new Vector3(20f + (m_slot % 20) * 2f, 20f + (m_slot / 20) * 2f, -1f);
		m_slot++;
	}

	static T Blank<T>(string name) where T : UnityEngine.Object
	{
		T asset;
		if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(UnityEngine.Object))
			asset = (T)(UnityEngine.Object)Sprite.Create(name);
		else
			asset = (T)Activator.CreateInstance(typeof(T), true);
		asset.name = name;
		return asset;
	}

	static void Singleton(Component component)
	{
		for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
		{
			// The first component registered for a type keeps it. Shared bases stay out, so no
			// field typed by them resolves to one arbitrary instance.
			if (!m_singletons.ContainsKey(type) && type != typeof(ObjectBase) && type != typeof(UIButton) && type != typeof(UITouchEventHandler))
				m_singletons[type] = component;
		}
	}

	static object Resolve(Type type, string name, Component owner)
	{
		if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Font) || type == typeof(Material) || type == typeof(TextAsset))
			return typeof(GameScene).GetMethod("Blank", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(type).Invoke(null, new object[] { name });
		Component single;
		// Registered components come before names, and names before new objects.
		if (m_singletons.TryGetValue(type, out single))
			return single;
		GameObject named;
		if (m_named.TryGetValue(name, out named))
		{
			if (type == typeof(GameObject))
				return named;
			return type == typeof(Transform) ? named.transform : (named.GetComponent(type) ?? named.AddComponent(type));
		}
		if (type == typeof(GameObject))
			return Visual(name, owner.transform, name.ToLower().Contains("text"));
		return Add(type, name, owner.transform);
	}

	static bool IsSceneType(Type type)
	{
		return typeof(UnityEngine.Object).IsAssignableFrom(type);
	}

	// Fills the empty public fields that the game's classes declare (UIButton's own receivers stay empty).
	static void Wire(Component owner)
	{
		foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.DeclaringType.Assembly != typeof(GameManager).Assembly || field.DeclaringType == typeof(UIButton))
				continue;
			Type type = field.FieldType;
			object value = field.GetValue(owner);
			if (field.Name == "currentHouse" || field.Name == "currentOption")
				continue;	// set by the game itself
			if (type.IsArray && IsSceneType(type.GetElementType()))
			{
				Array array = (Array)value;
				int length = Length(owner, field, array);
				Array filled = Array.CreateInstance(type.GetElementType(), length);
				for (int i = 0; i < length; i++)
				{
					object item = array != null && i < array.Length ? array.GetValue(i) : null;
					// Existing elements stay. An empty one is named field plus index, so
					// "upgradeOptions3" finds the button of that name.
					filled.SetValue((item as UnityEngine.Object) == null ? Resolve(type.GetElementType(), field.Name + i, owner) : item, i);
				}
				field.SetValue(owner, filled);
			}
			else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsSceneType(type.GetGenericArguments()[0]))
			{
				field.SetValue(owner, value ?? Activator.CreateInstance(type));	// lists are the pools: the game fills them
			}
			else if (IsSceneType(type) && (value as UnityEngine.Object) == null)
			{
				field.SetValue(owner, Resolve(type, field.Name, owner));
			}
			else if (type == typeof(AnimationCurve) && value == null)
			{
				field.SetValue(owner, new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)));
			}
		}
	}

	static int Length(Component owner, FieldInfo field, Array array)
	{
		int length;
		// "Class.field" wins over the bare field name; without either, the array's own length,
		// else 4.
		if (m_lengths.TryGetValue(owner.GetType().Name + "." + field.Name, out length) || m_lengths.TryGetValue(field.Name, out length))
			return length;
		return array != null && array.Length > 0 ? array.Length : 4;
	}
}
