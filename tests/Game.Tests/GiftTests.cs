// Scene 4, the gift, and the free-gift schedule: each job through the scenes as the host builds them.
using System;
using UnityEngine;
using Xunit;

public class GiftTests
{
	/// <summary>
	/// The gift button alternates between two frames, so either frame showing counts.
	/// </summary>
	static bool GiftButtonShown() { return Play.Shows("freeGiftButtonFrame1") || Play.Shows("freeGiftButtonFrame2"); }

	// the menu as a player finds it, with the gift scheduled minutesLeft from now and gamesPlayed games since
	static void MenuWithSchedule(double minutesLeft, int gamesPlayed)
	{
		Play.Start();
		// GFX_NEXT holds the due time as local DateTime ticks. The menu is reloaded below so it
		// reads the new value.
		PlayerPrefs.SetString("GFX_NEXT", DateTime.Now.AddMinutes(minutesLeft).Ticks.ToString());
		for (int i = 0; i < gamesPlayed; i++) GiftRewardScheduler.IncrementGamesPlayedBetweenGiftScheduleShow();
		Engine.LoadScene(1);
		Play.Do("frames 2");
	}

	[Fact]
	public void AFreshStartHasNoGiftAndSchedulesTheFirstOneTheFirstIntervalOut()
	{
		Play.Start();
		Play.Do("frames 2");
		Assert.False(GiftButtonShown());
		// The first interval is five minutes. The display may have ticked down over the frames,
		// hence 4:50 to 5:00.
		Assert.Matches("^(4:5[0-9]|5:00)$", GiftRewardScheduler.TimeToNextGiftDisplayString());
	}

	/// <summary>
	/// With minutes left, 9 games is one short of the 10 needed, and 10 is enough.
	/// </summary>
	[Theory]
	[InlineData(-1, 0, true)]     // the time has come
	[InlineData(5, 9, false)]     // minutes left: 10 games needed
	[InlineData(5, 10, true)]
	[InlineData(0.5, 5, true)]    // seconds left: 5 games
	[InlineData(120, 10, false)]  // hours left: 20 games
	public void TheGiftIsDueByTimeOrByGamesPlayed(double minutesLeft, int gamesPlayed, bool due)
	{
		MenuWithSchedule(minutesLeft, gamesPlayed);
		Assert.Equal(due, GiftButtonShown());
		Assert.Equal(due, GlobalSettings.HasFreeGift());
	}

	[Fact]
	public void OpeningTheFirstGiftGivesAGemOnceAndSchedulesTheNext()
	{
		MenuWithSchedule(-1, 0);
		int gems = GlobalSettings.GetGemCount(), flies = GlobalSettings.GetFlyCount();
		Play.Do("tap freeGiftButtonFrame1", "tap giftBoxFrame", "frames 10", "tap giftBoxFrame", "frames 60");
		Assert.Equal(4, Engine.scene);
		Assert.True(Play.Shows("youWonGemsSymbol"));
		Assert.Equal(gems + 1, GlobalSettings.GetGemCount());
		Assert.Equal(flies, GlobalSettings.GetFlyCount());
		Assert.False(GlobalSettings.HasFreeGift());
		// After the first gift the next one is fifteen minutes out.
		Assert.Matches("^(14:5[0-9]|15:00)$", GiftRewardScheduler.TimeToNextGiftDisplayString());
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(0, "flies")]   // the odds give flies here
	[InlineData(37, "gem")]    // a gem at last after the longest run without one
	public void LaterGiftsGiveFliesOrAGemByTheOdds(int drawsWithoutGem, string prize)
	{
		Play.Start();
		PlayerPrefs.SetInt("INCPRZCN", 1);
		PlayerPrefs.SetInt("EXP_PTS", drawsWithoutGem);
		GlobalSettings.EnableFreeGift();
		Engine.LoadScene(4);
		int gems = GlobalSettings.GetGemCount(), flies = GlobalSettings.GetFlyCount();
		Play.Do("frames 2", "tap giftBoxFrame", "frames 60");
		if (prize == "gem")
		{
			Assert.Equal(gems + 1, GlobalSettings.GetGemCount());
			// Winning a gem resets the count of draws without one to zero.
			Assert.Equal(0, GlobalSettings.PrizeDrawGetNonGemWinCount());
		}
		else
		{
			Assert.True(Play.Shows("youWonFliesSymbol"));
			int won = int.Parse(Play.Find("prizeCountText").GetComponent<TextMesh>().text);
			Assert.Contains(won, new[] { 150, 250, 500, 750, 1000 });
			Assert.Equal(flies + won, GlobalSettings.GetFlyCount());
		}
		// After a later gift the next one is thirty minutes out.
		Assert.Matches("^(29:5[0-9]|30:00)$", GiftRewardScheduler.TimeToNextGiftDisplayString());
	}

	[Theory]
	[InlineData(true, 1)]    // asked for at the menu
	[InlineData(false, 2)]   // asked for in the game
	public void ATapAfterThePrizeLeavesAsTheFlagSays(bool fromMenu, int scene)
	{
		Play.Start();
		GlobalSettings.EnableFreeGift();
		GlobalSettings.redirectToMainMenuAfterGiftScene = fromMenu;
		Engine.LoadScene(4);
		Play.Do("frames 2", "tap", "tap giftBoxFrame", "frames 10", "tap");
		// Taps before the prize is shown do not leave the gift scene.
		Assert.Equal(4, Engine.scene);
		Play.Do("frames 60", "tap", "frames 2");
		Assert.Equal(scene, Engine.scene);
		// The flag is cleared once it has been used, whichever way the scene left.
		Assert.False(GlobalSettings.redirectToMainMenuAfterGiftScene);
		Assert.False(GiftButtonShown());
	}
}
