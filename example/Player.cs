// The person at the device, for the example and the tests: taps, keys, waits, a push, and what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class Player
{
	TextWriter m_out;

	public Player(string prefsPath, TextWriter output)
	{
		m_out = output;
		EngineHost.prefsPath = prefsPath;
		EngineHost.levelLoader = level => GameScene.Build();
		GameScene.Build();
	}

	// One command line; false once the game has quit or the player says quit.
	public bool Execute(string line)
	{
		// At most two parts, the command word and the rest, so a swipe keeps all its names in one
		// argument; a blank line does nothing.
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
		case "tap": Tap(arg); break;
		case "swipe": Swipe(arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)); break;
		// Key names parse case-insensitively. A name that is no KeyCode, like a bad number for
		// wait, falls to the unknown-command message.
		case "key": if (Enum.TryParse(arg, true, out KeyCode key)) Key(key); else goto default; break;
		// Invariant culture, so "0.5" reads the same whatever the machine's locale.
		case "wait": if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Wait(seconds); else goto default; break;
		case "push": Push(arg); break;
		case "show": m_out.Write(Show()); break;
		case "quit": return false;
		default: m_out.WriteLine("unknown command: " + line); break;
		}
		// A command that makes the game quit also ends the session.
		return !EngineHost.quitRequested;
	}

	public void Tap(string name)
	{
		GameObject target = EngineHost.Find(name);
		if (target == null)
			m_out.WriteLine("nothing to tap: " + name);
		else
			Tap(target);
	}

	// A finger down on the object and up again, one frame each, through the UI camera's touch sensor.
	public void Tap(GameObject target)
	{
		Vector2 screen = ScreenPoint(target);
		EngineHost.Touch(0, screen, TouchPhase.Began);
		EngineHost.Frame();
		EngineHost.Touch(0, screen, TouchPhase.Ended);
		EngineHost.Frame();
	}

	// A finger down on the first object, moved over the others, lifted on the last, one frame each.
	public void Swipe(params string[] names)
	{
		if (names.Length == 1)
		{
			Tap(names[0]);	// down and up on the one object
			return;
		}
		for (int i = 0; i < names.Length; i++)
		{
			GameObject target = EngineHost.Find(names[i]);
			if (target == null)
			{
				m_out.WriteLine("nothing to swipe: " + names[i]);
				if (i > 0)	// the finger already down is lifted where it is
				{
					// The previous name was found on the last pass, so the lift lands on it.
					EngineHost.Touch(0, ScreenPoint(EngineHost.Find(names[i - 1])), TouchPhase.Ended);
					EngineHost.Frame();
				}
				return;
			}
			// First Began, last Ended, any between Moved; an empty list sends nothing.
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == names.Length - 1 ? TouchPhase.Ended : TouchPhase.Moved;
			EngineHost.Touch(0, ScreenPoint(target), phase);
			EngineHost.Frame();
		}
	}

	public static Vector2 ScreenPoint(GameObject target)
	{
		return GameScene.uiCamera.WorldToScreenPoint(target.transform.position);
	}

	public void Key(KeyCode key)
	{
		EngineHost.KeyDown(key);
		EngineHost.Frame();
	}

	public void Wait(float seconds)
	{
		EngineHost.Run(seconds);
	}

	// The device received a push while the game was away: the app comes back and reads it.
	public void Push(string data)
	{
		EngineHost.SetJavaResult("com.calnotix.thedigger.AN_PushFixer", "GetPrevPush", data);
		// A pause and then a resume, so the game's return path reads the stored push.
		EngineHost.SendApplicationPause(true);
		EngineHost.SendApplicationPause(false);
		EngineHost.Frame();
	}

	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		text.AppendLine("coin: " + GameManager.coin + ", crystal: " + GameManager.crystal + ", day: " + GameManager.day
			+ ", stage: " + GameManager.stage + ", floor: " + GameManager.currentFloor
			+ ", play: " + (GameManager.Instance == null ? "-" : GameManager.Instance.currentPlayType.ToString()));
		foreach (GameObject page in GameScene.clipPages)
			if (page.activeInHierarchy && page.animation.lastPlayed != null)
				text.AppendLine(page.name + ": " + page.animation.lastPlayed);
		foreach (GameObject go in EngineHost.sceneObjects)
		{
			TextMesh mesh = go.GetComponent<TextMesh>();
			// Only texts a player could see: active, rendered, not empty and under no closed page.
			if (mesh != null && go.activeInHierarchy && mesh.renderer.enabled && !string.IsNullOrEmpty(mesh.text) && GameScene.OnScreen(go.transform))
				text.AppendLine(go.name + ": " + mesh.text.Replace("\n", " "));
		}
		return text.ToString();
	}
}
