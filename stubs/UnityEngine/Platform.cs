// Stand-in for the Unity engine (UnityEngine): camera, screen, input, time, application, saved prefs and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		/// <summary>Half the height of the view, in world units.</summary>
		public float orthographicSize { get; set; } = 0.5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				var live = Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).Where(c => c != null);
				// When no camera is tagged MainCamera, this falls back to any live camera. Unity's
				// Camera.main gives null in that case.
				return live.FirstOrDefault(c => c.tag == "MainCamera") ?? live.FirstOrDefault();
			}
		}

		Vector3 eye { get { return transform.position; } }
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			return new Vector3((p.x - eye.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - eye.y) / (2 * orthographicSize) + 0.5f, p.z - eye.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			return new Vector3(eye.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, eye.y + (v.y - 0.5f) * 2 * orthographicSize, eye.z + v.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward); }

		/// <summary>Whether a box is seen by the main camera (x and y: the view is orthographic).</summary>
		internal static bool InView(Bounds b)
		{
			Camera c = main;
			if (c == null) return false;
			Vector3 lo = c.ViewportToWorldPoint(Vector3.zero), hi = c.ViewportToWorldPoint(Vector3.one);
			return b.max.x >= lo.x && b.min.x <= hi.x && b.max.y >= lo.y && b.min.y <= hi.y;
		}
		internal override void CopyTo(Component copy) { base.CopyTo(copy); ((Camera)copy).orthographicSize = orthographicSize; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed size in this stub. Unity reports the real window or display size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum KeyCode { None, Escape, Space, B, Return, Backspace }

	/// <summary>Fed by the host, frame by frame.</summary>
	public static class Input
	{
		internal static bool down, held, up;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		/// <summary>
		/// Only the left button (0) is ever reported here. Unity also tracks buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Time
	{
		public const float step = 1f / 60;
		public static float timeScale { get; set; } = 1;
		public static float maximumDeltaTime { get; set; } = 1f / 3;
		/// <summary>
		/// This is a fixed step scaled by timeScale, where Unity measures how long the last frame
		/// took. At timeScale 0.5 it is always 1/120 s.
		/// </summary>
		public static float deltaTime { get { return step * timeScale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return step; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = 60;
		public static string unityVersion { get { return "2017.4.40f1"; } }
		public static string loadedLevelName { get { return Engine.sceneName; } }
		public static int loadedLevel { get { return Engine.scene; } }
		/// <summary>The network counts as reachable unless a test says otherwise.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void LoadLevel(int index) { Engine.pendingScene = index; }
		public static void OpenURL(string url) { Engine.Print("OPEN URL: " + url); Engine.openedUrls.Add(url); }
		public static void Quit() { Engine.Print("APPLICATION QUIT"); PlayerPrefs.Save(); Engine.quit = true; }
	}

	/// <summary>Kept in memory, loaded from and saved to the file the host names.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static void Load(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = string.Join("\t", p.Skip(2));
				values[p[0]] = p[1] == "int" ? int.Parse(v, CultureInfo.InvariantCulture)
					: p[1] == "float" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v.Replace("\\n", "\n");
			}
		}
		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv =>
				kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" +
				(kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value.ToString().Replace("\n", "\\n"))));
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
	}

	public static class Debug
	{
		/// <summary>The game logs a great deal: the host may keep it quiet and show only what is printed for the player.</summary>
		public static bool quiet;
		public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
		public static void LogWarning(object message) { if (!quiet) Console.WriteLine("WARNING: " + message); }
		public static void LogError(object message) { if (!quiet) Console.WriteLine("ERROR: " + message); }
	}

	/// <summary>No art is shipped: a texture asked for is a blank placeholder named after it.</summary>
	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(1, 1) { name = path };
			return null;
		}
	}
}
