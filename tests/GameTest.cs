// The tests' common start: a fresh engine, the game's static fields back at their first values (statics
// outlive a scene, as in Unity), a PlayerPrefs file of the test's own, a set Random seed, then the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test shares the game's statics and EngineHost, so the assembly attribute keeps them from
/// running in parallel.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// The snapshot is taken once, before any test runs, so it holds the values as first loaded.
	/// </summary>
	static readonly List<KeyValuePair<FieldInfo, object>> FirstValues = Snapshot();
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "underheroes-" + Guid.NewGuid().ToString("N") + ".prefs");
	protected Player player;

	protected GameTest()
	{
		Launch();
	}

	// a launch of the game (a new process: statics at their first values) over the test's PlayerPrefs file
	protected void Launch(SystemLanguage system = SystemLanguage.English)
	{
		EngineHost.Reset();
		Application.systemLanguage = system;
		foreach (var first in FirstValues)
			first.Key.SetValue(null, Copy(first.Value));
		UnityEngine.Random.seed = 7;
		player = new Player(prefs, TextWriter.Null);
	}

	public void Dispose()
	{
		EngineHost.Reset();
		File.Delete(prefs);
	}

	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		var fields = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type type in new[] { typeof(GameManager), typeof(AndroidInAppPurchaseManager) }.SelectMany(t => t.Assembly.GetTypes()))
		{
			// An open generic type has no static values to read until it gets type arguments.
			if (type.IsGenericTypeDefinition)
				continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!field.IsLiteral && !field.IsInitOnly)
					fields.Add(new KeyValuePair<FieldInfo, object>(field, Copy(field.GetValue(null))));
		}
		return fields;
	}

	static object Copy(object value)
	{
		if (value is Array array)
			return array.Clone();
		// Arrays and generic collections are copied, both in the snapshot and on each restore, so
		// one test's changes to them never reach the next. The copy is shallow.
		if (value is ICollection && value.GetType().IsGenericType)
			return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	// the start that every test begins from: the splash, then the Start button
	protected void StartGame()
	{
		player.Wait(2f);
		player.Tap("StartButton");
		player.Wait(3f);
	}

	// a save whose tutorial is done (as a player who has played it), then the start
	protected void StartAtHome(int coins = 0, int crystals = 0)
	{
		GameManager.tutCount = 2;
		GameManager.coin = coins;
		GameManager.crystal = crystals;
		StartGame();
	}

	protected static T Find<T>(string name) where T : Component
	{
		return EngineHost.Find(name).GetComponent<T>();
	}

	protected static string Text(string name)
	{
		return Find<TextMesh>(name).text;
	}
}
