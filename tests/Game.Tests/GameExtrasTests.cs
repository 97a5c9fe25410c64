// Scene 2's extras (popups, offers, the online parts): each job through GamePlay as the host builds it, then the
// rules they rest on.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameExtrasTests : IDisposable
{
	const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

	// the store's refresh times are kept in memory too: a new launch reads them again from the prefs
	public void Dispose()
	{
		foreach (string f in new[] { "timeOfLastRequest", "timeOfLastRefresh" })
		{
			object time = typeof(IapManager).GetField(f, all).GetValue(null);
			time.GetType().GetField("localValue", all).SetValue(time, null);
		}
	}

	// a new launch: the sale offer's remembered state is read again from the prefs
	static void NewLaunch(bool noOfferYet = false)
	{
		if (noOfferYet) foreach (string key in new[] { "LFTI", "GOLO", "GONO" }) PlayerPrefs.DeleteKey(key);
		foreach (string f in new[] { "lastFrogTriedIndex", "gameOfLastOffer", "gameOfNextOffer", "hasSeenAllSaleFrogsOnce", "frogOnOfferNow" })
			typeof(FrogSaleOfferManager).GetField(f, all).SetValue(null, null);
	}

	// a game from the menu, after gamesPlayed games of this version
	static GamePlay Game(int gamesPlayed = 0)
	{
		Play.Start();
		NewLaunch();
		PlayerPrefs.SetInt(GlobalSettings.version, gamesPlayed);
		Engine.LoadScene(2);
		Play.Do("frames 2");
		return Play.Script<GamePlay>();
	}

	static void Call(GamePlay game, string method) { typeof(GamePlay).GetMethod(method, all).Invoke(game, null); }

	[Theory]
	[InlineData(false, "OOPS!")]
	[InlineData(true, "Cancelled")]
	public void TheSaleFrogIsOfferedAtItsGameAndBillingAnswersUnpaidOrCancelled(bool cancel, string title)
	{
		Game(15);    // the store's prices are asked for and come
		NewLaunch(true);
		Engine.LoadScene(2);
		Play.Do("frames 2");
		Assert.True(Play.Shows("popupBackgroundSale"));
		Assert.Equal("$1.99", Play.Find("popupButtonBuyText").GetComponent<TextMesh>().text);
		int frog = FrogSaleOfferManager.GetFrogOfferData().Number;
		Play.Do("tap popupButtonBuy");
		Assert.True(Play.Shows("popupIapLoadingScreen"));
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
		if (nextOffer > 0) PlayerPrefs.SetInt("GOLO", 5);
		PlayerPrefs.SetInt("GONO", nextOffer);
		Assert.Equal(offered, FrogSaleOfferManager.ShouldShowSalePopup());
	}

	[Fact]
	public void TheVideoAtGameOverEarnsFlies()
	{
		GamePlay game = Game();
		int flies = GlobalSettings.GetFlyCount();
		Call(game, "ShowGameOver");
		Play.Do("frames 1");
		string button = Play.Shows("earnFliesForAdButtonFrame1") ? "earnFliesForAdButtonFrame1" : "earnFliesForAdButtonFrame2";
		Play.Do("tap " + button, "frames 2");
		Assert.Equal(flies + GlobalSettings.earnFlyForAdsAmount, GlobalSettings.GetFlyCount());
		Assert.Equal(GlobalSettings.earnFlyForAdsAmount + " FLIES EARNED", Play.Find("fliesEarnedText").GetComponent<TextMesh>().text);
		Assert.False(Play.Shows("earnFliesForAdButtonFrame1") || Play.Shows("earnFliesForAdButtonFrame2"));
		Assert.Empty(Engine.errors);
	}
}
