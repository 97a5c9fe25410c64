using UnityEngine;

//The game's interstitial ads. The ad network is not rebuilt here: it shows nothing, so these only say what was asked.
public static class AdHelper
{
	static bool initialised;
	
	public static void Initialise()
	{
		if(initialised)
		{
			return;
		}
		initialised = true;
		Debug.Log("AdHelper: no ad network here, interstitials stay off");
	}
	
	public static void RegisterCallbacks()
	{
	}
	
	public static void DeregisterCallbacks()
	{
	}
	
	public static void LoadInterstisial()
	{
	}
	
	public static void ShowInterstitial()
	{
		Debug.Log("AdHelper: interstitial asked for, none shown (no ad network)");
	}
}
