// Stand-in for the ironSource ads SDK (IronSource.Agent): shows nothing.
// A rewarded video is always available, and showing one counts as watched on the next frame:
// IronSourceEvents.onRewardedVideoAdRewardedEvent is raised then, for the game's own AdHelper to subscribe.
// (The real SDK passes a placement object; this stand-in passes the placement name.)
using System;

public class IronSource
{
	private static IronSourceIAgent agent = new IronSourceIAgent();

	public static IronSourceIAgent Agent { get { return agent; } }
}

public class IronSourceIAgent
{
	public const string defaultPlacement = "DefaultRewardedVideo";

	public bool isRewardedVideoAvailable()
	{
		return true;
	}

	public void showRewardedVideo()
	{
		UnityEngine.Engine.Print("rewarded video shown");
		UnityEngine.Engine.NextFrame(() => IronSourceEvents.RaiseRewardedVideoAdRewarded(defaultPlacement));
	}
}

public static class IronSourceEvents
{
	/// <summary> Raised when a rewarded video has been watched to the end, with its placement name. </summary>
	public static event Action<string> onRewardedVideoAdRewardedEvent;

	internal static void RaiseRewardedVideoAdRewarded(string placement)
	{
		if (onRewardedVideoAdRewardedEvent != null) { onRewardedVideoAdRewardedEvent(placement); }
	}
}
