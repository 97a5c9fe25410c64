using UnityEngine;
using System;

//When the free gift (the gift scene's box) is due, after the next of GlobalSettings' intervals (freeGiftAfterIntervalMins, the
//last one repeating): the very first comes the first interval after the first check, which schedules it; each next one is
//scheduled when the last one is opened (GiftBox counts the opened gift first, so the next interval follows).
//It is also given early once enough games are played since it was scheduled: freeGiftGamesPlayedBeforeShowRange{Secs,Mins,Hours},
//by how long is still left (under a minute, under an hour, more).
public static class GiftRewardScheduler
{
	const string nextGiftKey = "GFX_NEXT"; //DateTime ticks, as a string
	const string gamesPlayedKey = "GFX_GPBS";
	
	public static void CheckForGift()
	{
		if(GlobalSettings.HasFreeGift())
		{
			return;
		}
		
		TimeSpan timeLeft;
		if(!TryGetTimeToNextGift(out timeLeft))
		{
			ScheduleNextGiftDateTime();
			return;
		}
		
		int gamesNeeded;
		if(timeLeft.TotalMinutes < 1)
		{
			gamesNeeded = GlobalSettings.freeGiftGamesPlayedBeforeShowRangeSecs;
		}
		else if(timeLeft.TotalHours < 1)
		{
			gamesNeeded = GlobalSettings.freeGiftGamesPlayedBeforeShowRangeMins;
		}
		else
		{
			gamesNeeded = GlobalSettings.freeGiftGamesPlayedBeforeShowRangeHours;
		}
		
		if(timeLeft <= TimeSpan.Zero || PlayerPrefs.GetInt(gamesPlayedKey, 0) >= gamesNeeded)
		{
			GlobalSettings.EnableFreeGift();
			PlayerPrefs.Save();
		}
	}
	
	public static void ScheduleNextGiftDateTime()
	{
		int[] intervals = GlobalSettings.GetFreeGiftIntervalMins();
		int giftIndex = Math.Min(GlobalSettings.GetPrizeOpenCount(), intervals.Length - 1);
		DateTime nextGift = DateTime.Now.AddMinutes(intervals[giftIndex]);
		
		PlayerPrefs.SetString(nextGiftKey, nextGift.Ticks.ToString());
		PlayerPrefs.SetInt(gamesPlayedKey, 0);
		PlayerPrefs.Save();
	}
	
	public static void IncrementGamesPlayedBetweenGiftScheduleShow()
	{
		PlayerPrefs.SetInt(gamesPlayedKey, PlayerPrefs.GetInt(gamesPlayedKey, 0) + 1);
	}
	
	//"H:MM:SS" or "M:SS" till the next gift; empty when the server settings hide it
	public static string TimeToNextGiftDisplayString()
	{
		TimeSpan timeLeft;
		if(GlobalSettings.freeGiftNeverShowTimeToGift || !TryGetTimeToNextGift(out timeLeft))
		{
			return string.Empty;
		}
		if(timeLeft < TimeSpan.Zero)
		{
			timeLeft = TimeSpan.Zero;
		}
		if(timeLeft.TotalHours >= 1)
		{
			return string.Format("{0}:{1:00}:{2:00}", (int)timeLeft.TotalHours, timeLeft.Minutes, timeLeft.Seconds);
		}
		return string.Format("{0}:{1:00}", timeLeft.Minutes, timeLeft.Seconds);
	}
	
	//from a gift notification: straight to the gift scene when a gift is there
	public static void CheckGiftAvailabilityAndAutoRedirectToGiftScene()
	{
		CheckForGift();
		if(GlobalSettings.HasFreeGift())
		{
			Application.LoadLevel(GlobalSettings.sceneGift);
		}
	}
	
	static bool TryGetTimeToNextGift(out TimeSpan timeLeft)
	{
		long ticks;
		if(PlayerPrefs.HasKey(nextGiftKey) && long.TryParse(PlayerPrefs.GetString(nextGiftKey), out ticks))
		{
			timeLeft = new DateTime(ticks) - DateTime.Now;
			return true;
		}
		timeLeft = TimeSpan.Zero;
		return false;
	}
}
