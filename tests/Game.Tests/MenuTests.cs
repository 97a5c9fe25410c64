// Scene 1, the menu: each job through StartScene as the host builds it.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from Play.Start's default, the menu scene 1, and drives it by tapping named
/// objects.
/// </summary>
public class MenuTests
{
	[Fact]
	public void TheMenuAnimatesOverFrames()
	{
		Play.Start();
		Play.Do("frames 1");
		Vector3 before = Play.Find("chopperTransform").transform.position;
		Play.Do("frames 60");
		Assert.NotEqual(before, Play.Find("chopperTransform").transform.position);
		Assert.Empty(Engine.errors);
		// Malformed commands do not throw; Play.Do writes each one to Play.output as unknown, and
		// the checks below read it there.
		Play.Do("frames x", "hold startButtonCity y");
		Assert.Contains("unknown command: frames x", Play.output.ToString());
		Assert.Contains("unknown command: hold startButtonCity y", Play.output.ToString());
	}

	[Fact]
	public void PlayShowsLoadingThenLoadsTheGameAfterADelay()
	{
		Play.Start();
		Play.Do("frames 2", "tap startButtonCity");
		// Right after the tap the loading text shows while the scene is still 1; it becomes 2 only
		// after the 30 frames below.
		Assert.True(Play.Shows("loadingText"));
		Assert.Equal(1, Engine.scene);
		Play.Do("frames 30");
		Assert.Equal(2, Engine.scene);
	}

	[Theory]
	[InlineData("shopButton", 3)]
	[InlineData("settingsButton", 5)]
	public void ButtonsLoadTheirScenes(string button, int scene)
	{
		Play.Start();
		Play.Do("frames 2", "tap " + button);
		Assert.Equal(scene, Engine.scene);
	}

	[Fact]
	public void TheGiftButtonShowsOnlyWhenAGiftIsDueAndLeadsToTheGift()
	{
		Play.Start();
		Play.Do("frames 2");
		Assert.False(Play.Shows("freeGiftButtonFrame1"));

		GlobalSettings.EnableFreeGift();
		// The menu is loaded again so it sees the gift enabled above.
		Engine.LoadScene(1);
		Play.Do("frames 2");
		Assert.True(Play.Shows("freeGiftButtonFrame1") || Play.Shows("freeGiftButtonFrame2"));
		// Either frame of the gift button may be showing, so the tap goes to whichever is visible.
		Play.Do("tap " + (Play.Shows("freeGiftButtonFrame1") ? "freeGiftButtonFrame1" : "freeGiftButtonFrame2"));
		Assert.Equal(4, Engine.scene);
		Assert.True(GlobalSettings.redirectToMainMenuAfterGiftScene);
	}

	[Fact]
	public void LeaderboardSignsInThenShowsTheBoard()
	{
		Play.Start();
		Play.Do("frames 2", "tap leaderboardButton");
		// The first tap only signs in and turns on automatic login; the board opens on the second
		// tap, 20 frames later.
		Assert.True(GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated());
		Assert.True(GlobalSettings.GetAutoGamePlayServicesLogin());
		Play.Do("frames 20", "tap leaderboardButton");
		Assert.Contains("PLAY GAMES LEADERBOARD: no scores", Play.output.ToString());
	}

	[Fact]
	public void LeaderboardWithoutNetworkAlerts()
	{
		Play.Start();
		// Set before the first frame, so the leaderboard tap meets no network, shows the alert and
		// leaves the player signed out.
		Application.internetReachability = NetworkReachability.NotReachable;
		Play.Do("frames 2", "tap leaderboardButton");
		Assert.StartsWith("No Internet", Prime31.EtceteraAndroid.alertOnScreen);
		Assert.False(GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated());
	}

	[Fact]
	public void MusicCreditsOpensTheLink()
	{
		Play.Start();
		Play.Do("frames 2", "tap musicCreditsButton");
		// Exactly one URL is opened, the credits link.
		Assert.Equal(new[] { GlobalSettings.musicCreditsURL }, Engine.openedUrls);
	}

	[Fact]
	public void TheGreenSnakeUnlocksTheMysteryFrogAndItsPopupCloses()
	{
		Play.Start();
		var menu = Play.Script<StartScene>();
		// Runs one frame per call, up to 40000, and stops as soon as the menu's greenSnakeShown
		// flag is set.
		for (int i = 0; i < 40000 && !(bool)Play.Get(menu, "greenSnakeShown"); i++) Play.Do("frames 1");
		// Before the snake is tapped, frog 31 is not owned and no popup shows.
		Assert.False(GlobalSettings.IsFrogOwned(31) || Play.Shows("popupButton") || Play.Shows("popupText"));
		Play.Do("tap snakeButton");
		Assert.True(GlobalSettings.IsFrogOwned(31));
		Assert.True(Play.Shows("popupGroup"));
		Assert.Equal(GlobalSettings.GetFrogName(31), Play.Find("popupText").GetComponent<TextMesh>().text);
		Play.Do("tap popupButton");
		Assert.False(Play.Shows("popupGroup") || Play.Shows("popupText"));
	}

	[Fact]
	public void EscapeQuitsAndTheProgressIsSaved()
	{
		string prefs = Path.GetTempFileName();
		try
		{
			Play.Start(1, prefs);
			Play.Do("frames 2", "tap leaderboardButton", "key Escape");
			Assert.True(Engine.quit);
			// The automatic login setting turned on by the leaderboard tap is in the prefs file
			// once Escape has quit.
			Assert.Contains("GPGSAUTO\tint\t1", File.ReadAllText(prefs));
		}
		finally { File.Delete(prefs); }
	}
}
