// The rules every scene rests on: GlobalSettings' frog catalogue, prices and ownership.
using UnityEngine;
using Xunit;

public class GlobalSettingsTests
{
	[Fact]
	public void TheCatalogueParsesPricesIntoTheirCurrencies()
	{
		Play.Start();
		// forceRefresh rebuilds the catalogue instead of reusing one left by another test.
		FrogAttrs[] frogs = GlobalSettings.GetFrogAttrs(forceRefresh: true);
		Assert.Equal(GlobalSettings.frogsTotal, frogs.Length);
		// frogPricesText: frog 1 "500", frog 5 "4G", frog 9 "M"
		Assert.Equal((500, Currency.Flies, false), (frogs[1].price, frogs[1].currency, frogs[1].isGemPrice));
		Assert.Equal((4, Currency.Gems, true), (frogs[5].price, frogs[5].currency, frogs[5].isGemPrice));
		Assert.Equal(Currency.Mystery, frogs[9].currency);
		Assert.True(frogs[9].isMystery);
		Assert.False(frogs[1].isMystery || frogs[5].isMystery);
		Assert.True(frogs[1].valid && frogs[5].valid);
		Assert.Equal("Hoppy", frogs[0].name);
		// Frog 0 is owned from the start, while priced frogs are not.
		Assert.True(frogs[0].isOwned);
		Assert.False(frogs[1].isOwned);
	}

	[Theory]
	[InlineData(1, 500, 0)]
	[InlineData(5, 0, 4)]
	public void BuyingAFrogPaysInItsCurrencyAndOwnsItForGood(int frog, int flies, int gems)
	{
		Play.Start();
		GlobalSettings.GetFrogAttrs(forceRefresh: true);
		// With 1000 flies and 10 gems, frog 1 leaves (500, 10) and frog 5 leaves (1000, 6).
		GlobalSettings.AddFlies(1000);
		GlobalSettings.AddGems(10);
		GlobalSettings.PurchaseFrog(frog);
		Assert.Equal((1000 - flies, 10 - gems), (GlobalSettings.GetFlyCount(), GlobalSettings.GetGemCount()));
		// Ownership is stored as "CPF" plus the frog's number, for example CPF5, with the value 1.
		Assert.Equal(1, PlayerPrefs.GetInt("CPF" + frog));
		// With the catalogue cleared, the ownership check runs with no catalogue in memory, which
		// shows the purchase lasts.
		GlobalSettings.frogAttrs = null;
		Assert.True(GlobalSettings.IsFrogOwned(frog));
	}

	[Fact]
	public void AMysteryFrogIsUnlockedNotBought()
	{
		Play.Start();
		GlobalSettings.GetFrogAttrs(forceRefresh: true);
		GlobalSettings.AddFlies(100000);
		// Even 100000 flies cannot buy a mystery frog.
		Assert.False(GlobalSettings.CanAffordFrog(31));
		GlobalSettings.UnlockMysteryFrog(31);
		Assert.True(GlobalSettings.IsFrogOwned(31));
		// Unlocking costs nothing.
		Assert.Equal(100000, GlobalSettings.GetFlyCount());
	}

	[Fact]
	public void SeeingACrocIsRemembered()
	{
		Play.Start();
		Assert.False(GlobalSettings.HasSeenAtleatOneCroc());
		GlobalSettings.FlagHasSeenAtleatOneCroc();
		Assert.True(GlobalSettings.HasSeenAtleatOneCroc());
	}

	[Fact]
	public void TheHelperLibraryBreaksTaggedLinesSpacesFractionsAndPadsOnTheNamedSide()
	{
		// The '~' marks a line break.
		Assert.Equal("Hi\nthere", HelpString.ToWrapped("Hi~there", FrogPopup.descriptionLineWidth));
		// 11/4 is 2 wholes with 3 left over, giving "2 3/4".
		Assert.Equal("2 3/4", HelpString.ToFractionString(11, 4));
		// Both pad by 2 spaces: PadAfter appends them and PadBefore prepends them.
		Assert.Equal(("ab  ", "  ab"), (HelpString.PadAfter("ab", 2), HelpString.PadBefore("ab", 2)));
	}
}
