// Scene 2's extras (popups, offers, the online parts): each job through GamePlay as the host builds it, then the
// rules they rest on.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameExtrasTests : IDisposable
{
	/// <summary>
	/// Reaches the private static and instance fields and methods that the tests reset or set
	/// directly.
	/// </summary>
	const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

	// the store's refresh times and the server's settings are kept in memory too: a new launch starts without them
	public void Dispose()
	{
		// The recording switch is static, so it is set back here; otherwise it would carry into
		// the next test.
		VideoSharingManager.videoSharingEnabled = GlobalSettings.everyplayEnabled;
		foreach (string f in new[] { "timeOfLastRequest", "timeOfLastRefresh" })
		{
			object time = typeof(IapManager).GetField(f, all).GetValue(null);
			// Clearing each held time makes the next test ask the store again.
			time.GetType().GetField("localValue", all).SetValue(time, null);
		}
	}

	// a new launch: the sale offer's remembered state is read again from the prefs
	static void NewLaunch(bool noOfferYet = false)
	{
		// Deleting these prefs makes it look as if no offer was ever made.
		if (noOfferYet) foreach (string key in new[] { "LFTI", "GOLO", "GONO" }) PlayerPrefs.DeleteKey(key);
		foreach (string f in new[] { "lastFrogTriedIndex", "gameOfLastOffer", "gameOfNextOffer", "hasSeenAllSaleFrogsOnce", "frogOnOfferNow" })
			typeof(FrogSaleOfferManager).GetField(f, all).SetValue(null, null);
	}

	// a new launch's game, the tutorial seen, after gamesPlayed games of this version, with the prefs given (key, int)
	static GamePlay Game(int gamesPlayed = 0, params object[] prefs)
	{
		Play.Start();
		NewLaunch();
		// Cleared so that the counts are read again from the prefs set below.
		foreach (string f in new[] { "gamesPlayed", "gamesPlayedThisVersion", "rewardVideosWatchedTotal" })
			typeof(GlobalSettings).GetField(f, all).SetValue(null, null);
		GlobalSettings.diedByCatLastGame = GlobalSettings.diedByChopperLastGame = false;
		PlayerPrefs.SetInt("HSPCT", 1);
		// The count of games for this version is kept under the version string.
		PlayerPrefs.SetInt(GlobalSettings.version, gamesPlayed);
		// Prefs come in pairs: a string key, then an int value. An odd count throws when reading
		// prefs[i + 1].
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
		// The scene is loaded only after the prefs are set, so the game reads them at its start.
		Engine.LoadScene(2);
		Play.Do("frames 2");
		return Play.Script<GamePlay>();
	}

	// something with the tag given where the frog is
	static void Hit(string tag)
	{
		var thing = new GameObject(tag) { tag = tag };
		thing.AddComponent<BoxCollider>();
		if (tag == "Fly") thing.AddComponent<Fly>();
		if (tag == "Cat") thing.AddComponent<Cat>();
		thing.transform.position = Play.Script<GamePlay>().playerFrog.position;
		Play.Do("frames 2");
	}

	// the round ends (a spider), after a fly eaten if asked, and the end game panel shows
	static void GameOver(bool eatAFly = false)
	{
		if (eatAFly) Hit("Fly");
		Hit("Spider");
		Play.Do("frames 120");
	}

	// the end game button flickers between its two frames: the one showing now
	static string Showing(string button) { return Play.Shows(button + "1") ? button + "1" : Play.Shows(button + "2") ? button + "2" : null; }

	[Theory]
	[InlineData(false, "OOPS!")]
	[InlineData(true, "Cancelled")]
	public void TheSaleFrogIsOfferedAtItsGameAndBillingAnswersUnpaidOrCancelled(bool cancel, string title)
	{
		// The prices arrive in this first game; the reload below, with no offer made yet, then
		// shows the offer at once.
		Game(15);    // the store's prices are asked for and come
		NewLaunch(true);
		Engine.LoadScene(2);
		Play.Do("frames 2");
		Assert.True(Play.Shows("popupBackgroundSale"));
		Assert.Equal("$1.99", Play.Find("popupButtonBuyText").GetComponent<TextMesh>().text);
		int frog = FrogSaleOfferManager.GetFrogOfferData().Number;
		Play.Do("tap popupButtonBuy");
		Assert.True(Play.Shows("popupIapLoadingScreen"));
		// Without a cancellation the purchase gets no answer, and billing reports it as unpaid.
		if (cancel) GoogleIABManager.RaisePurchaseCancelled("hf2iapfrog" + frog);
		Play.Do("frames 1");
		Assert.StartsWith(title, Prime31.EtceteraAndroid.alertOnScreen);
		Play.Do("alert Done");
		Assert.False(Play.Shows("popupIapLoadingScreen"));
		Assert.False(GlobalSettings.IsFrogOwned(frog));
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(14, 0, false)]   // the first offer waits for game 15
	[InlineData(15, -1, true)]   // none made yet
	[InlineData(20, 21, false)]  // the next is due at game 21
	[InlineData(21, 21, true)]
	public void TheOfferComesAtTheGameItIsDue(int gamesPlayed, int nextOffer, bool offered)
	{
		Game(15);
		NewLaunch(true);
		PlayerPrefs.SetInt(GlobalSettings.version, gamesPlayed);
		// A last offer is recorded only when a next one is due.
		if (nextOffer > 0) PlayerPrefs.SetInt("GOLO", 5);
		PlayerPrefs.SetInt("GONO", nextOffer);
		Assert.Equal(offered, FrogSaleOfferManager.ShouldShowSalePopup());
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(9, true)]    // the tenth video unlocks the video's mystery frog
	public void TheVideoAtGameOverEarnsFliesAndAtLastItsMysteryFrog(int videosWatched, bool unlocks)
	{
		Game(0, "RVWT", videosWatched);
		GameOver();
		int flies = GlobalSettings.GetFlyCount();
		Play.Do("tap " + Showing("earnFliesForAdButtonFrame"), "frames 2");
		Assert.Equal(flies + GlobalSettings.earnFlyForAdsAmount, GlobalSettings.GetFlyCount());
		Assert.Equal(GlobalSettings.earnFlyForAdsAmount + " FLIES EARNED", Play.Find("fliesEarnedText").GetComponent<TextMesh>().text);
		Assert.Null(Showing("earnFliesForAdButtonFrame"));
		// Nine videos before plus this one make the tenth, which unlocks frog 48.
		Assert.Equal(unlocks, GlobalSettings.IsFrogOwned(48));
		Assert.Equal(unlocks, Play.Shows("popupTitleSecret"));
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData("GFX_AAG", false, "freeGiftButtonFrame")]              // a gift due comes first
	[InlineData("none", false, "earnFliesForAdButtonFrame")]           // then the video
	[InlineData("ARM", true, "rateAppButtonFrame")]                    // no ads: rating the app after a new best
	[InlineData("ARM", false, "timeToFreeGiftNotificationText")]       // else the time to the next gift
	public void TheGameOverShowsOneOfferByTheRules(string pref, bool newBest, string shown)
	{
		// Setting the count to numberOfGamesBeforeRateAppOffer makes the rating offer due.
		Game(0, pref, 1, "IGPFRAO", GlobalSettings.numberOfGamesBeforeRateAppOffer);
		GameOver(newBest);
		Assert.True(Play.Shows(shown) || Showing(shown) != null);
		// Exactly one offer shows: one of the three buttons or the gift countdown.
		Assert.Equal(1, new[] { "freeGiftButtonFrame", "earnFliesForAdButtonFrame", "rateAppButtonFrame" }.Count(b => Showing(b) != null)
			+ (Play.Shows("timeToFreeGiftNotificationText") ? 1 : 0));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheGiftButtonOpensTheGiftAndRatingOpensTheStoreOnce()
	{
		Game(0, "GFX_AAG", 1);
		GameOver();
		Play.Do("tap " + Showing("freeGiftButtonFrame"), "frames 2");
		Assert.Equal(4, Engine.scene);

		Game(0, "ARM", 1, "IGPFRAO", GlobalSettings.numberOfGamesBeforeRateAppOffer);
		GameOver(true);
		Play.Do("tap " + Showing("rateAppButtonFrame"), "frames 2");
		Assert.Contains(GlobalSettings.shareMessageLink, Play.output.ToString());
		Assert.True(GlobalSettings.HasRatedAppFromInGameOffer());
		Assert.Null(Showing("rateAppButtonFrame"));
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData("Chopper", "popupImageChopper", 25)]
	[InlineData("Cat", "popupImageCat", 25)]
	[InlineData("Spider", "popupImageParachute", 0)]   // a beginner who opened no parachute
	public void TheNextGameAfterADeathShowsItsTipWhichPausesTheRoundTillOk(string death, string tip, int best)
	{
		Game(0, "BEST_SCORE", best);
		Hit(death);
		// The tip shows at the start of the next game, after OK is pressed on the game over panel.
		Play.Do("frames 120", "tap gameOverOkButton", "frames 2");
		Assert.True(Play.Shows("popupGroup") && Play.Shows(tip));
		Vector3 frogAt = Play.Script<GamePlay>().playerFrog.position;
		// A tap while the tip shows must not move the frog.
		Play.Do("tap", "frames 30");
		Assert.Equal(frogAt, Play.Script<GamePlay>().playerFrog.position);
		Play.Do("tap popupButtonOk", "frames 2");
		Assert.False(Play.Shows("popupGroup"));
		Play.Do("tap", "frames 30");
		Assert.NotEqual(frogAt, Play.Script<GamePlay>().playerFrog.position);
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData("mysterySkinnyTrigger", 39)]
	[InlineData("mysteryUfoGroupTrigger", 42)]
	[InlineData("mysteryPartyTrigger", 57)]
	public void AMysteryTriggerTappedUnlocksItsFrogOnceWithItsPopup(string trigger, int frog)
	{
		GamePlay game = Game();
		if (frog == 57)
		{
			Play.Clock(22);   // a new round at night, whose draw for a party (10%) comes up
			UnityEngine.Random.InitState(14);
			Engine.LoadScene(2);
		}
		else Play.Find(trigger).transform.position = game.playerFrog.position + new Vector3(2, 1.5f, 0);   // where the game places it
		Play.Do("frames 2");
		Assert.True(Play.Shows(trigger));
		Play.Do("tap " + trigger, "frames 2");
		Assert.True(GlobalSettings.IsFrogOwned(frog));
		Assert.True(Play.Shows("popupTitleSecret"));
		Assert.Equal(GlobalSettings.GetFrogName(frog), Play.Find("popupTextLarge").GetComponent<TextMesh>().text);
		Play.Do("tap popupButtonOk", "frames 2");
		// A trigger that still shows is tapped again; a second tap must open no popup.
		if (Play.Shows(trigger)) Play.Do("tap " + trigger, "frames 2");
		Assert.False(Play.Shows("popupGroup"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void EachHoppyLetterCaughtLightsItsMiniLetterAndAllFiveGiveAGem()
	{
		GamePlay game = Game();
		var letters = (Letter[])Play.Get(game, "letterBuffer");
		var minis = (Letter[])Play.Get(game, "miniLetters");
		int gems = GlobalSettings.GetGemCount();
		string caught = "";
		for (int i = 0; i < 5; i++)
		{
			caught += letters[i].GetCurrentCharachter();
			letters[i].transform.position = game.playerFrog.position;   // the frog reaches it
			Play.Do("frames 2");
			Assert.True((bool)Play.Get(minis[i], "letterEnabled"));
		}
		Assert.Equal("HOPPY", caught);
		Assert.Equal(gems + 1, PlayerPrefs.GetInt("MUSIC_VOL"));
		// The buffer's sixth letter starts the word again at H.
		Assert.Equal(Letter.LetterChar.H, letters[5].GetCurrentCharachter());
		Assert.All((bool[])Play.Get(game, "currentWordArrayFound"), found => Assert.False(found));
		Play.Do("frames 180");   // the gift flies up, then the word starts again
		Assert.All(minis, mini => Assert.False((bool)Play.Get(mini, "letterEnabled")));
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(false, "PLAY GAMES: signed in as the local player")]
	[InlineData(true, "PLAY GAMES LEADERBOARD: YOUR_LEADERBOARD_ID: 1")]
	public void TheGameOverReportsTheScoreAndItsLeaderboardButtonSignsInOrShowsTheBoard(bool signedIn, string printed)
	{
		Game();
		if (signedIn) GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(null);
		GameOver(true);
		// A score is kept only when the player was signed in at game over.
		Assert.Equal(signedIn, GooglePlayGames.PlayGamesPlatform.Instance.ReportedScores.ContainsKey(GlobalSettings.leaderboardID));
		Play.Do("tap gameOverLeaderboardButtonAndroid", "frames 1");
		Assert.Contains(printed, Play.output.ToString());
		// When signed out, the leaderboard button signs the player in.
		Assert.True(GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnAchievementQueuedWhileSignedOutUnlocksAtTheFirstReportSignedIn()
	{
		Play.Start();
		AchievementManager.QueueUnlockCollectedHOPPYAchievement();
		// Signed out, the report unlocks nothing and the achievement stays queued.
		AchievementManager.ReportQueuedAchievements();
		Assert.Empty(GooglePlayGames.PlayGamesPlatform.Instance.UnlockedAchievements);
		GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(null);
		AchievementManager.ReportQueuedAchievements();
		Assert.Equal(new[] { "ACHIEVEMENT_ID_COLLECTED_HOPPY" }, GooglePlayGames.PlayGamesPlatform.Instance.UnlockedAchievements);
		// The unlock is also recorded in the prefs under its id.
		Assert.Equal(1, PlayerPrefs.GetInt("UA_ACHIEVEMENT_ID_COLLECTED_HOPPY"));
	}

	[Theory]
	[InlineData(0, 4, false)]   // recording is off unless the server turns it on
	[InlineData(1, 3, false)]   // and waits for the fifth game
	[InlineData(1, 4, true)]
	public void RecordingIsOfferedWhenEnabledAndTheRecordedGameEndsReadyToShare(int enabled, int gamesPlayed, bool offered)
	{
		// Four games already played makes this the fifth.
		GamePlay game = Game(0, "everyplayEnabled", enabled, GlobalSettings.gamesPlayedKey, gamesPlayed);
		Assert.False(game.gameOverShareSnapButton.gameObject.activeSelf);
		Assert.Equal(offered, Play.Shows("recordButtonUp"));
		if (!offered) return;
		Play.Do("tap recordButtonUp", "frames 1");
		Assert.True(VideoSharingManager.IsRecording && Play.Shows("recordButtonDown"));
		GameOver();
		Assert.True(VideoSharingManager.VideoIsReady && !VideoSharingManager.IsRecording);
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]    // owned already: no popup
	public void TheScubaMaskInACrocsMouthUnlocksItsFrogForACrocProofFrog(bool owned)
	{
		// The placeholder key "none" keeps the prefs in pairs when frog 59 is not owned.
		GamePlay game = Game(0, "CCF", 56, "CPF56", 1, owned ? "CPF59" : "none", 1);
		typeof(GamePlay).GetMethod("AddCroc", all).Invoke(game, new object[] { game.playerFrog.position });
		// Set directly instead of waiting for the croc's roll.
		typeof(GamePlay).GetField("showingScubaInCroc", all).SetValue(game, true);   // the croc's roll came up
		Play.Do("frames 5");
		Assert.True(GlobalSettings.IsFrogOwned(59));
		Assert.Equal(!owned, Play.Shows("popupTitleSecret"));
		// The frog survives the croc.
		Assert.True(GlobalSettings.playerAlive);
		Assert.Empty(Engine.errors);
	}
}
