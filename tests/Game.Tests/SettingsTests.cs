// Scene 5, settings: each job through SettingsScript as the host builds it, reached from the menu.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts a new run through Play.Start, and the assembly turns off parallel runs, so
/// tests never share the engine or GlobalSettings statics at the same time.
/// </summary>
public class SettingsTests
{
	static void ToSettings(string prefsFile = null)
	{
		// The menu needs two frames before its buttons take taps, and the scene change to settings
		// needs one more.
		Play.Start(1, prefsFile);
		Play.Do("frames 2", "tap settingsButton", "frames 1");
		Assert.Equal(5, Engine.scene);
	}

	// a tap of one frame: the game has asked the store, whose answer comes on the next frame
	static void TapAndLetATestAnswer(string button)
	{
		// The button's world position goes through the main camera to a screen point, so the press
		// lands on the button wherever it is laid out.
		Engine.Press(Camera.main.WorldToScreenPoint(Play.Find(button).transform.position));
		Engine.Step();
		Engine.Release();
	}

	[Fact]
	public void TogglesMarkSaveAndAreReadBackOnTheNextStart()
	{
		// A temporary prefs file lets the saved values be read from disk and fed to the second
		// start; the finally block deletes it.
		string prefs = Path.GetTempFileName();
		try
		{
			ToSettings(prefs);
			AudioSource click = Play.Find("clickSound").GetComponent<AudioSource>();
			Assert.False(Play.Shows("buttonAlerts"));   // hidden with its group
			Play.Do("tap buttonMusic", "tap buttonSound");
			Assert.True(Play.Shows("buttonMusicOffOverlay") && Play.Shows("buttonSoundOffOverlay"));
			Assert.Equal(1, click.timesPlayed); // clicks stop once the sound is off
			// The file is read only after home and Escape on the menu, so it holds what these
			// steps wrote.
			Play.Do("tap buttonHome", "frames 1", "key Escape");
			string saved = File.ReadAllText(prefs);
			// Each saved pref is written as its name, type and value separated by tabs, and 0
			// means off.
			Assert.Contains("MUSIC\tint\t0", saved);
			Assert.Contains("SFX\tint\t0", saved);

			// These statics outlive Play.Start, so they go back to true first; left false, the
			// check below would pass without anything being read back.
			SettingsAsAtLaunch();
			Play.Start(1, prefs);
			Play.Do("frames 2");
			// Two frames on the menu are enough for the saved settings to be read into
			// GlobalSettings.
			Assert.False(GlobalSettings.musicEnabled || GlobalSettings.soundEnabled);
			Play.Do("tap settingsButton", "frames 1");
			Assert.True(Play.Shows("buttonMusicOffOverlay") && Play.Shows("buttonSoundOffOverlay"));
			Assert.Empty(Engine.errors);
		}
		finally { File.Delete(prefs); SettingsAsAtLaunch(); }
	}

	// a new launch: the settings are at their defaults until read back
	static void SettingsAsAtLaunch()
	{
		// alertsEnabled is set through reflection, as Play.Start does for FrogButtonManager's
		// flag.
		GlobalSettings.musicEnabled = GlobalSettings.soundEnabled = true;
		typeof(GlobalSettings).GetProperty("alertsEnabled").SetValue(null, true);
	}

	[Theory]
	[InlineData(false, "Purchase Failed")]
	[InlineData(true, "Purchase Cancelled")]
	public void RemoveAdsUnpaidOrCancelledShowsLoadingThenTheFailureAndAdsStay(bool cancel, string title)
	{
		ToSettings();
		TapAndLetATestAnswer("buttonRemoveAds");
		Assert.True(Play.Shows("loadingScreenGroup"));
		// The unpaid case raises nothing and lets the store's own answer arrive; the cancelled
		// case raises its event before that frame.
		if (cancel) GoogleIABManager.RaisePurchaseCancelled(IapManager.iapRemoveAds);
		Play.Do("frames 1");
		Assert.StartsWith(title, Prime31.EtceteraAndroid.alertOnScreen);
		Assert.False(GlobalSettings.HasRemovedAds());
		// Dismissing the alert with Done is what hides the loading screen.
		Play.Do("alert Done");
		Assert.False(Play.Shows("loadingScreenGroup"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void RemoveAdsPaidRemovesThemAndHidesTheButton()
	{
		ToSettings();
		TapAndLetATestAnswer("buttonRemoveAds");
		// Success is raised before any frame runs, and two frames then apply the purchase and show
		// its alert.
		GoogleIABManager.RaisePurchaseSucceeded(IapManager.iapRemoveAds);
		Play.Do("frames 2");
		Assert.True(GlobalSettings.HasRemovedAds());
		Assert.StartsWith("Removed Ads", Prime31.EtceteraAndroid.alertOnScreen);
		Assert.False(Play.Shows("buttonRemoveAdsGroup"));
	}

	[Fact]
	public void RestoreAsksTheStoreStoresThePricesAndShowsTheResult()
	{
		ToSettings();
		Play.Do("tap buttonRestoreIaps");
		Assert.True(Play.Shows("loadingScreenGroup"));
		Play.Do("frames 1");
		Assert.Equal("OOPS: There were no previous purchases to restore [Done]", Prime31.EtceteraAndroid.alertOnScreen);
		// The restore also stores the store's price under IAPFP1, here "$0.99".
		Assert.Equal("$0.99", PlayerPrefs.GetString("IAPFP1"));
		Play.Do("alert Done");
		Assert.False(Play.Shows("loadingScreenGroup"));
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(true, "No Internet")]
	[InlineData(false, "OOPS!")]
	public void RestoreWithoutNetworkOrAnswerAlerts(bool offline, string title)
	{
		ToSettings();
		// With no network the alert comes straight from the tap, before any store answer.
		if (offline) Application.internetReachability = NetworkReachability.NotReachable;
		TapAndLetATestAnswer("buttonRestoreIaps");
		// The failure event shows its alert without another frame.
		if (!offline) GoogleIABManager.RaiseQueryInventoryFailed("service unavailable");
		Assert.StartsWith(title, Prime31.EtceteraAndroid.alertOnScreen);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AchievementsSignInAndShow()
	{
		ToSettings();
		Play.Do("tap buttonLeaderboard");
		Assert.True(GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated());
		// Showing the achievements writes a line to the output that Play.Start captures.
		Assert.Contains("PLAY GAMES ACHIEVEMENTS", Play.output.ToString());
	}

	[Theory]
	[InlineData("tap buttonHome")]
	[InlineData("key Escape")]
	public void HomeAndEscapeGoBackToTheMenu(string command)
	{
		ToSettings();
		Play.Do(command, "frames 1");
		Assert.Equal(1, Engine.scene);
	}
}
