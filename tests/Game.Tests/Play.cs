// Runs the game as the host starts it: the host's scene table, its commands, a fresh run each time.
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Play and the game keep their state in statics, which is why the assembly runs tests one at a
/// time.
/// </summary>
static class Play
{
	public static StringWriter output;

	/// <summary>The game tells night by the phone's clock (20:00 to 04:00) and then draws for the night's mystery frogs:
	/// the tests play at noon, whatever the hour here, so that their draws stay the same, unless one sets the hour.</summary>
	public static void Clock(int hour)
	{
		// Example: hour 12 with UTC at 3 gives (12 - 3 + 36) % 24 - 12 = 9. The +36 keeps the
		// dividend positive, and the offset falls in -12..11.
		int offset = (hour - System.DateTime.UtcNow.Hour + 36) % 24 - 12;
		// The Etc zone names invert the sign, so Etc/GMT-9 is nine hours ahead of UTC.
		System.Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset >= 0 ? "-" : "+") + System.Math.Abs(offset));
		// Drops the cached local zone so DateTime.Now follows the new TZ.
		System.TimeZoneInfo.ClearCachedData();
	}

	/// <summary>A new run from the menu (or the scene given), as on a new phone unless prefs say otherwise.</summary>
	public static void Start(int scene = 1, string prefsFile = null)
	{
		Clock(12);
		// A new writer each run, so output holds only this run's lines.
		output = new StringWriter();
		Engine.output = output;
		UnityEngine.Debug.quiet = true;
		Engine.Reset(prefsFile);
		// A fixed seed keeps random draws the same from run to run.
		UnityEngine.Random.InitState(7);
		Prime31.EtceteraAndroid.Reset();
		GooglePlayGames.PlayGamesPlatform.Instance.Reset();
		// what a new launch of the app starts with
		GlobalSettings.frogAttrs = null;
		GlobalSettings.playerDead = false;
		GlobalSettings.diedByChopperLastGame = GlobalSettings.diedByCatLastGame = GlobalSettings.diedByEelLastGame = false;
		// This flag is static and would otherwise carry one run's frog data into the next.
		typeof(FrogButtonManager).GetProperty("frogDataHasLoadedPreviously").SetValue(null, false);
		// The scene table has to be installed before the first scene is loaded.
		SceneTable.Install();
		Engine.LoadScene(scene);
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Program.Run(c);
	}

	public static string Screen() { return Program.Screen(); }

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static bool Shows(string name) { return Program.Visible().Exists(o => o.name == name); }

	public static T Script<T>() where T : Component { return Object.FindObjectOfType<T>(); }

	public static object Get(object script, string field)
	{
		return script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(script);
	}
}
