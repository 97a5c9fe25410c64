// Scene 3, the shop: each job through ShopScript, its managers and the frog popup as the host builds them, then the
// rules they rest on.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test and calls Dispose after it, so the fields hold the
/// values from before that test.
/// </summary>
public class ShopTests : IDisposable
{
	// server settings a test sets stay in GlobalSettings' statics: a new launch starts without them
	readonly int rateAppEnabled = GlobalSettings.enableRateAppFlyPurchase;
	readonly string sales = GlobalSettings.frogSalePricesText;

	/// <summary>
	/// Put back the statics a test's prefs may have loaded, so the next test starts as a new
	/// launch.
	/// </summary>
	public void Dispose()
	{
		GlobalSettings.enableRateAppFlyPurchase = rateAppEnabled;
		GlobalSettings.frogSalePricesText = sales;
	}

	// from the menu into the shop, past the frog grid's intro
	static ShopScript ToShop()
	{
		// a new launch: no drag read yet
		typeof(ScrolledInput).GetField("lastReadFrame", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
		// Forty frames let the frog grid's intro finish before anything is tapped.
		Play.Do("frames 2", "tap shopButton", "frames 40");
		Assert.Equal(3, Engine.scene);
		return Play.Script<ShopScript>();
	}

	// presses on a visible object, drags up by the pixels over ten frames, releases and lets the list settle
	static void Drag(string name, float pixelsUp)
	{
		// Each of the ten steps moves the pointer a tenth of the way; for 300 pixels that is 30
		// pixels a frame.
		Vector3 at = Camera.main.WorldToScreenPoint(Play.Find(name).transform.position);
		Engine.Press(at);
		Engine.Step();
		for (int i = 1; i <= 10; i++)
		{
			Input.mousePosition = at + new Vector3(0, pixelsUp * i / 10, 0);
			Engine.Step();
		}
		Engine.Release();
		Play.Do("frames 30");
	}

	[Theory]
	[InlineData(0)]
	[InlineData(100)]
	public void TheFirstVisitGrantsFliesAndGemsOnce(int fliesEarned)
	{
		Play.Start();
		// SFX_VOL holds the fly balance and MUSIC_VOL the gems, as the checks below read them.
		if (fliesEarned > 0) PlayerPrefs.SetInt("SFX_VOL", fliesEarned);
		ShopScript shop = ToShop();
		// The first visit adds 450 flies, so 100 earned shows 550; the second visit leaves 550,
		// proving the grant happens once.
		Assert.Equal((fliesEarned + 450).ToString(), shop.numberOfFlies3DText.text);
		Play.Do("key Escape", "frames 2");
		ToShop();
		Assert.Equal(fliesEarned + 450, PlayerPrefs.GetInt("SFX_VOL"));
		Assert.Equal(3, PlayerPrefs.GetInt("MUSIC_VOL"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ADragScrollsTheGridAndATapOpensTheFrogsPopup()
	{
		Play.Start();
		ToShop();
		// The position before the drag, to measure how far the grid moved.
		float y = Play.Find("FrogButton_4").transform.position.y;
		Drag("FrogButton_4", 300);
		Assert.InRange(Play.Find("FrogButton_4").transform.position.y - y, 4f, 4.3f); // 300 of 720 pixels of a view 10 high
		Assert.False(Play.Shows("popupGroup"));

		Play.Do("tap FrogButton_4", "frames 2");
		FrogPopup popup = Play.Script<FrogPopup>();
		// The popup's fields must match the catalogue entry for the frog that button 4 maps to.
		FrogAttrs frog = GlobalSettings.frogAttrs[FrogButtonManager.ButtonToFrogNum(4)];
		Assert.True(Play.Shows("popupGroup"));
		Assert.Equal(new[] { frog.name, frog.race, frog.genderString, frog.zodiacString, frog.descriptionWrapped, frog.price.ToString() },
			new[] { popup.nameText.text, popup.raceText.text, popup.genderText.text, popup.zodiacText.text, popup.descriptionText.text, popup.priceFlyText.text });
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData("250", "50% OFF")]
	[InlineData("400", "20% OFF")]
	public void ThePopupShowsTheSaleAndTheAbility(string salePrice, string saving)
	{
		Play.Start();
		// "1=250" sets frog 1's sale price; with its price of 500 flies, 250 saves 50% and 400
		// saves 20%.
		PlayerPrefs.SetString("frogSalePricesText", "1=" + salePrice);
		ToShop();
		FrogPopup popup = Play.Script<FrogPopup>();
		Play.Do("tap FrogButton_1", "frames 2");
		Assert.Equal(salePrice, popup.priceFlyText.text);
		Assert.Equal(saving, popup.saleSavingText.text);
		// Cancel closes the first popup, so frog 7's popup opens fresh and shows its ability.
		Play.Do("tap buttonFrogPopupCancel", "tap FrogButton_7", "frames 2");
		Assert.Equal("SHAPESHIFTS", popup.abilityText.text);
	}

	[Theory]
	[InlineData("FrogButton_1", 1, "SFX_VOL", 1000, 950)]
	[InlineData("FrogButton_7", 5, "MUSIC_VOL", 10, 9)]
	public void ConfirmBuysAnAffordableFrogAndMakesItCurrent(string button, int frog, string balance, int earned, int left)
	{
		Play.Start();
		// The first-visit grant adds to this balance: 1000 + 450 − 500 for frog 1 leaves 950, and
		// 10 + 3 − 4 for frog 5 leaves 9.
		PlayerPrefs.SetInt(balance, earned);
		ToShop();
		Play.Do("tap " + button, "tap buttonFrogPopupConfirm");
		Assert.Equal(left, PlayerPrefs.GetInt(balance));
		// CPF plus the frog number marks the frog as owned, and CCF holds the current frog; the
		// buy stays in the shop.
		Assert.Equal(1, PlayerPrefs.GetInt("CPF" + frog));
		Assert.Equal(frog, PlayerPrefs.GetInt("CCF"));
		Assert.StartsWith("SUCCESS!", Prime31.EtceteraAndroid.alertOnScreen);
		Assert.Equal(3, Engine.scene);
	}

	[Theory]
	[InlineData("FrogButton_1", "NOT ENOUGH FLIES!", ShopScript.MenuMode.ADD_FLIES)]
	[InlineData("FrogButton_7", "NOT ENOUGH GEMS!", ShopScript.MenuMode.ADD_GEMS)]
	public void ConfirmWithTooLittleShowsTheAlertAndThePanelThenThePopupAgain(string button, string alert, ShopScript.MenuMode panel)
	{
		Play.Start();
		ShopScript shop = ToShop();
		// Only the first-visit 450 flies and 3 gems are held, below frog 1's 500 and frog 5's 4.
		Play.Do("tap " + button, "tap buttonFrogPopupConfirm");
		Assert.StartsWith(alert, Prime31.EtceteraAndroid.alertOnScreen);
		Assert.Equal(panel, shop.currentMenu);
		Assert.Equal(450, PlayerPrefs.GetInt("SFX_VOL"));
		Assert.Equal(3, PlayerPrefs.GetInt("MUSIC_VOL"));
		Assert.False(PlayerPrefs.HasKey("CCF"));

		// Back from the pack panel reopens the popup of the same frog; Substring(11) takes the
		// index after "FrogButton_".
		Play.Do("alert Done", "tap buttonPackShopBack");
		Assert.True(Play.Shows("popupGroup"));
		Assert.Equal(FrogButtonManager.ButtonToFrogNum(int.Parse(button.Substring(11))), Play.Script<FrogPopup>().number);
	}

	[Fact]
	public void ConfirmOnAnOwnedFrogPlaysItAndCancelSelectsIt()
	{
		Play.Start();
		PlayerPrefs.SetInt("CPF1", 1);
		ToShop();
		// On an owned frog, Cancel makes it current without leaving the shop, while Confirm starts
		// play in scene 2.
		Play.Do("tap FrogButton_1", "tap buttonFrogPopupCancel");
		Assert.Equal(1, PlayerPrefs.GetInt("CCF"));
		Assert.False(Play.Shows("popupGroup"));
		Play.Do("tap FrogButton_0", "tap buttonFrogPopupConfirm");
		Assert.Equal(0, PlayerPrefs.GetInt("CCF"));
		Assert.Equal(2, Engine.scene);
	}

	[Theory]
	[InlineData("buttonFrogPopupGender", "buttonFrogPopupGenderTooltip")]
	[InlineData("buttonFrogPopupZodiac", "buttonFrogPopupZodiacTooltip")]
	public void TooltipsShowForTwoSeconds(string button, string tooltip)
	{
		Play.Start();
		ToShop();
		Play.Do("tap FrogButton_1", "tap " + button);
		Assert.True(Play.Shows(tooltip));
		// The tooltip is still shown 110 frames after the tap and gone by 120.
		Play.Do("frames 110");
		Assert.True(Play.Shows(tooltip));
		Play.Do("frames 10");
		Assert.False(Play.Shows(tooltip));
	}

	[Theory]
	[InlineData("buttonAddFlies", "$0.99", "SFX_VOL")]
	[InlineData("buttonAddGems", "$2.99", "MUSIC_VOL")]
	public void APackIsBoughtThroughBillingWhichAnswersUnpaid(string panel, string price, string balance)
	{
		Play.Start();
		ToShop();
		int before = PlayerPrefs.GetInt(balance);
		Play.Do("tap " + panel);
		Assert.Equal(price, PackManager.buttons[1].price.text);
		// The invariant culture reads the price's decimal point the same whatever the machine's
		// locale.
		Assert.Equal(decimal.Parse(price.Substring(1), System.Globalization.CultureInfo.InvariantCulture), (decimal)PackManager.buttonData[1].GetNumericPrice());
		Play.Do("tap packButtons[1]");
		// The black screen covers the shop while billing runs; the unpaid answer and its alert
		// come a frame later.
		Assert.True(Play.Shows("blackScreen"));
		Assert.Null(Prime31.EtceteraAndroid.alertOnScreen);
		Play.Do("frames 1");
		Assert.StartsWith("OOPS!", Prime31.EtceteraAndroid.alertOnScreen);
		Play.Do("alert Done");
		Assert.False(Play.Shows("blackScreen"));
		Assert.Equal(before, PlayerPrefs.GetInt(balance));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void RatingTheAppGivesAThousandFliesOnceAndOpensTheLink()
	{
		Play.Start();
		// With this pref set, the rate button fills pack slot 0; without it, the pack list starts
		// at slot 1.
		PlayerPrefs.SetInt("enableRateAppFlyPurchase", 1);
		ToShop();
		// Declining the rating leaves the button usable, back in its normal look rather than
		// pressed.
		Play.Do("tap buttonAddFlies", "tap packButtons[0]", "alert No thanks");
		Assert.True(PackManager.buttons[0].normalBackground.enabled);
		Assert.False(PackManager.buttons[0].pressedBackground.enabled);

		// After rating, 450 + 1000 gives 1450 flies, the share link is opened once, and the rate
		// button goes away.
		Play.Do("tap packButtons[0]", "alert Rate it now", "frames 60");
		Assert.Equal(1450, PlayerPrefs.GetInt("SFX_VOL"));
		Assert.Equal(new[] { GlobalSettings.shareMessageLink }, Engine.openedUrls);
		Assert.False(Play.Shows("packButtons[0]"));
		Assert.True(Play.Shows("packButtons[1]"));
	}

	[Fact]
	public void TheRateButtonIsOnlyShownWhereEnabled()
	{
		Play.Start();
		ToShop();
		Play.Do("tap buttonAddFlies");
		Assert.False(Play.Shows("packButtons[0]"));
		Assert.True(Play.Shows("packButtons[1]"));
	}

	[Theory]
	[InlineData("tap buttonPackShopBack", "tap buttonFrogShopHome")]
	[InlineData("key Escape", "key Escape")]
	public void BackLeadsFromAPanelToTheShopAndFromTheShopToTheMenu(string fromPanel, string fromShop)
	{
		Play.Start();
		ShopScript shop = ToShop();
		Play.Do("tap buttonAddGems", fromPanel);
		// Back from a pack panel returns to the shop grid, and back from the shop returns to the
		// menu.
		Assert.Equal(ShopScript.MenuMode.SHOP, shop.currentMenu);
		Assert.True(Play.Shows("FrogButton_0"));
		Play.Do(fromShop, "frames 1");
		Assert.Equal(1, Engine.scene);
	}

	// the rules the jobs rest on

	[Theory]
	[InlineData(1, 499, 1000, false)]
	[InlineData(1, 500, 0, true)]
	[InlineData(5, 100000, 3, false)]
	[InlineData(5, 0, 4, true)]
	[InlineData(39, 100000, 1000, false)]
	public void AFrogIsAffordableInItsOwnCurrencyAndAMysteryFrogNever(int frog, int flies, int gems, bool affordable)
	{
		Play.Start();
		PlayerPrefs.SetInt("SFX_VOL", flies);
		PlayerPrefs.SetInt("MUSIC_VOL", gems);
		// Play.Start clears frogAttrs, so the catalogue is loaded again before prices are checked.
		GlobalSettings.GetFrogAttrs();
		Assert.Equal(affordable, GlobalSettings.CanAffordFrog(frog));
	}

	[Fact]
	public void AnUnownedMysteryFrogDoesNotOpenAndAnOwnedOneDoes()
	{
		Play.Start();
		PlayerPrefs.SetInt("CPF48", 1);
		ToShop();
		// A drag of 5000 pixels reaches the end of the grid, where buttons 51 and 52 show frogs 42
		// and 48.
		Drag("FrogButton_4", 5000);
		Assert.Equal(new[] { 42, 48 }, new[] { FrogButtonManager.ButtonToFrogNum(51), FrogButtonManager.ButtonToFrogNum(52) });
		Play.Do("tap FrogButton_51", "frames 2");
		Assert.False(Play.Shows("popupGroup"));
		Play.Do("tap FrogButton_52", "frames 2");
		Assert.True(Play.Shows("popupGroup"));
		Assert.Equal(48, Play.Script<FrogPopup>().number);
	}

	[Fact]
	public void TheGridFollowsTheCatalogueOrderThreeToARow()
	{
		Play.Start();
		ToShop();
		// Button i shows the frog whose catalogue order is i.
		for (int i = 0; i < FrogButtonManager.frogsShown; i++)
			Assert.Equal(i, GlobalSettings.frogAttrs[FrogButtonManager.ButtonToFrogNum(i)].order);
		Vector3[] at = new Vector3[4];
		for (int i = 0; i < 4; i++) at[i] = Play.Find("FrogButton_" + i).transform.position;
		// The first three buttons share a row from left to right, and the fourth starts the next
		// row below, under the first.
		Assert.True(at[0].y == at[1].y && at[1].y == at[2].y && at[0].x < at[1].x && at[1].x < at[2].x);
		Assert.True(at[3].y < at[0].y && at[3].x == at[0].x);
	}
}
