// The start: a console program that does Unity's part and no more. It starts at scene 1 and reads
// commands, one a line, from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = null;
		for (int i = 0; i < args.Length; i++)
		{
			// A "--prefs" with no value after it is ignored, and unknown arguments are skipped.
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--quiet") UnityEngine.Debug.quiet = true;
		}
		// The engine is reset before scenes are installed and the start scene loads, so that scene
		// starts with the given prefs.
		Engine.Reset(prefs);
		SceneTable.Install();
		Engine.LoadScene(GlobalSettings.sceneStart);
		string line;
		// The loop ends at end of input, on a quit command or when the engine quits, and prefs are
		// saved in each case.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (!Run(line.Trim())) break;
		}
		PlayerPrefs.Save();
		return 0;
	}

	/// <summary>Runs one command; false ends the run.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		switch (words[0])
		{
			case "frames":
				int count = 1;
				// A count that does not parse is reported as an unknown command.
				if (words.Length > 1 && !int.TryParse(words[1], out count)) goto default;
				Frames(count);
				break;
			case "tap":
				Hold(words.Length > 1 ? words[1] : null, 0);
				break;
			case "hold":
				count = 1;
				// The forms are "hold N", which holds the screen centre for N frames, and "hold
				// NAME" or "hold NAME N", which hold the named object for one frame by default.
				if (words.Length == 2 && int.TryParse(words[1], out count)) Hold(null, count);
				else if (words.Length > 2 && !int.TryParse(words[2], out count)) goto default;
				else Hold(words.Length > 1 ? words[1] : null, words.Length > 2 ? count : 1);
				break;
			case "key":
				// Key names are matched ignoring case.
				Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Frames(1);
				break;
			case "alert":
				if (Prime31.EtceteraAndroidManager.PressAlertButton(string.Join(" ", words.Skip(1)))) Frames(1);
				break;
			case "screen":
				Engine.Print(Screen());
				break;
			case "quit":
				return false;
			default:
				Engine.Print("unknown command: " + line);
				break;
		}
		return true;
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.quit; i++) Engine.Step();
	}

	/// <summary>Press on the named visible object (or the screen's centre), keep it held for n frames, release.</summary>
	static void Hold(string name, int n)
	{
		Vector3 at = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
		if (name != null)
		{
			GameObject target = Visible().FirstOrDefault(o => o.name == name);
			if (target == null)
			{
				Engine.Print("no visible object named " + name);
				return;
			}
			at = Camera.main.WorldToScreenPoint(Centre(target));
		}
		Engine.Press(at);
		// The press stays down for 1 + n frames, so a tap (n = 0) still lasts one frame. One more
		// frame runs after release.
		Frames(1 + n);
		Engine.Release();
		Frames(1);
	}

	static Vector3 Centre(GameObject o)
	{
		Collider c = o.GetComponent<Collider>();
		return c != null ? c.bounds.center : o.transform.position;
	}

	/// <summary>The objects that would be drawn: renderers in view, texts in view, and the blank art placeholders in view.</summary>
	public static List<GameObject> Visible()
	{
		var found = new List<GameObject>();
		foreach (GameObject o in GameObjects())
		{
			if (!o.activeInHierarchy) continue;
			// Only a renderer on the object itself counts, not one on a child.
			Renderer r = o.GetComponentsInChildren<Renderer>().FirstOrDefault(x => x.gameObject == o);
			bool shown = r != null ? r.isVisible
				: (o.GetComponentsInChildren<TextMesh>().Any(t => t.gameObject == o) || o.isPlaceholder && OnlyArt(o)) && InView(o);
			if (shown) found.Add(o);
		}
		return found;
	}

	static bool OnlyArt(GameObject o)
	{
		return o.GetComponentsInChildren<Component>().Where(c => c.gameObject == o).All(c => c is Transform || c is Collider);
	}

	static bool InView(GameObject o)
	{
		// Without a main camera nothing counts as in view.
		Vector3 v = Camera.main == null ? new Vector3(-1, -1, 0) : Camera.main.WorldToViewportPoint(o.transform.position);
		return v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
	}

	static IEnumerable<GameObject> GameObjects()
	{
		return Engine.AllObjects();
	}

	/// <summary>What is on screen: the scene, the visible objects top to bottom, their texts, and the alert.</summary>
	public static string Screen()
	{
		var lines = new List<string> { "SCREEN " + Engine.scene + " " + Engine.sceneName + ":" };
		// Y is rounded to two places so objects on the same row sort left to right.
		foreach (GameObject o in Visible().OrderByDescending(o => Math.Round(o.transform.position.y, 2)).ThenBy(o => o.transform.position.x))
		{
			TextMesh t = o.GetComponent<TextMesh>();
			// Placeholders show their text only when it is not empty.
			lines.Add("  " + o.name + (t != null && !o.isPlaceholder || t != null && t.text != "" ? " \"" + t.text.Replace("\n", "\\n") + "\"" : ""));
		}
		if (Prime31.EtceteraAndroid.alertOnScreen != null) lines.Add("  ALERT " + Prime31.EtceteraAndroid.alertOnScreen);
		return string.Join("\n", lines);
	}
}
