using UnityEngine;

//The game's remote settings, kept in PlayerPrefs under their own keys. No config server exists here: nothing is fetched,
//so the values are what PlayerPrefs already holds, and GlobalSettings' defaults where it holds none.
public static class ServerConfigs
{
	public static void Refresh()
	{
		GlobalSettings.RefreshServerParameters();
	}
	
	public static int GetIntFromPlayerPrefs(int defaultValue, string key)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : defaultValue;
	}
	
	//kept as an int: 1 is true
	public static bool GetBoolFromPlayerPrefs(bool defaultValue, string key)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : defaultValue;
	}
	
	public static string GetStringFromPlayerPrefs(string defaultValue, string key)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue;
	}
	
	public static float GetFloatFromPlayerPrefs(float defaultValue, string key)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : defaultValue;
	}
}
