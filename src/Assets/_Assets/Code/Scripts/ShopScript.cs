using System.Collections.Generic;
using UnityEngine;

// Required to recognise and deal with successful/failed IAPs through Prime31's GoogleIABCallbackManager script:
using Purchase = GooglePurchase;
using SkuInfo = GoogleSkuInfo;

public class ShopScript : MonoBehaviour
{
	//// INSPECTOR ////
	
	// scripts
	public Transform frogShopParent;
	public Transform addShopParent;
	public Transform scrollbarGroup;
	public Renderer addFliesTitleRenderer;
	public Renderer addGemsTitleRenderer;
	public Renderer addFliesPanelRenderer;
	public Renderer addGemsPanelRenderer;
	public TextMesh numberOfFlies3DText;
	public TextMesh numberOfGems3DText;
	public TextMesh numberOfAdd3DText;
	public FrogPopup frogPopup;
	public Transform buttonAddFlies;
	public Transform buttonAddGems;
	public Transform buttonFrogShopHome;
	public Transform buttonPackShopBack;
	public Transform buttonFrogPopupConfirm;
	public Transform buttonFrogPopupCancel;
	public Transform buttonFrogPopupGender;	// not a button: this is behind rotate side pic button
	public Transform buttonFrogPopupZodiac;	// not a button: this is behind zodiac pic button
	public static Transform[] frogButtons;  // this is not typical: it is set within FrogButtonManager.Initialize.  This is because ShopScript needs to reference it in an early frame yet
											// FrogButtonManager cannot initalize until start so that the FrogButtonManager doesn't already have hidden selected frog by the time other frog buttons are created

	public Transform buttonAddFliesPressedOverlay; // there are to make it look like it's pressed down when ClickDown has occured instead of ClickUp has occurred
	public Transform buttonAddGemsPressedOverlay;

	public Transform[] packButtons = new Transform[GlobalSettings.packsTotal]; // 6 gem packs available (PackID.Rate, micro, mini, big, mega and ultra)
		
	public Transform buttonFrogShopHomeNormal;
	public Transform buttonFrogShopHomePressed;
	public Transform buttonPackShopBackNormal;
	public Transform buttonPackShopBackPressed;
	public Transform buttonFrogPopupGenderTooltip;
	public Transform buttonFrogPopupZodiacTooltip;

	// sounds
	public Transform clickSound;
	public Transform purchaseSound;

	// loading overlay
	public Transform blackScreen;
	public Transform backButton;
	public Transform gemsBackButton;

	// backgrounds
	public Transform backgroundImage;
	public Transform foregroundImage;

	// android only
	public Transform backgroundImageAndroid;



	//// VARIABLES ////
	
	//- constants -//
	
	// reflects the position of this camera
	private const float menuPosShop = 0.40698f;
	/// <summary>
	/// Camera y for the pack menus; SetMenuMode moves the camera between this and menuPosShop.
	/// </summary>
	private const float menuPosAdd = -27.40698f;

	// delay reward (before rating singlely granting flies) so that SHARE PANEL can be seen for at least a few second
	private const float rateAppRewardDelay = 0.75f;
	
	// ANDROID rating alert button strings
	private const string rateButtonTextConfirm = "Rate it now";
	private const string rateButtonTextCancel = "No thanks";

	// this is shown in place of a front-facing purchase platform popup IAP not found
	private const bool showPurchaseFailedPopup = false;

	// the message shown to be clicked on alert popup when loading screen has been abruptly taken away (as an alternative to waiting for the loading screen to time out)
	private const string hideLoadingScreenButtonText = "Done";


	//- structs, enums, classes -//

	// reflects the state that this camera is positioned to, on the y axis
	public enum MenuMode
	{
		SHOP,
		ADD_FLIES,
		ADD_GEMS,
		POPUP,
	}
	
	// animation frames
	private sequence buttonFrogShopHomeFrames;
	private sequence buttonPackShopBackFrames;
	
	
	
	//- trackers -//
	
	private bool buttonHasBeenPressed = false;
	private bool tooltipHasBeenPressed = false;
	
	private Stack<Transform> buttonsPressed = new Stack<Transform>();
	private List<Transform> tooltipsPressed = new List<Transform>();
	
	// when the delay as expired, it will be assumed that the click/release was triggered by a 'long hold/browse' button input rather than a quick tap (this will be done
	// because the button's ReleaseButton function is agnostic to cirucmstance, but logic should be done differently if the touchscreen button input is nothing other than a click release)
	private timer buttonPressedTimer = new timer(GlobalSettings.buttonPressedTime);

	// when tooltips are shown, they un-show themselves
	private timer tooltipShowTimer = new timer(GlobalSettings.tooltipShowTime); 

	// sequences used to track when to trigger particular logic that is dependent on the animation only running for a particular time interval, or when there are
	// multiple object that need trigggering at the same time.  Ordered in descending importance.
	private sequence shop;
	private sequence addPanel;
	private sequence addTitle;
	
	private float loadingDelay = GlobalSettings.loadingScreenTimeout;
	
	// when to introduce the player to the shop the first time they enter it
	private bool showFirstTimeWelcomeToShop = false;
	
	// keep a track of the number density of the frog the player whishes to purchase - at which point
	// we can let the user know they don't have enough gems (or flies) and can show the gem
	// (or fly) pack menu
	private bool popupIsWaiting = false;
	public MenuMode currentMenu;
	private bool didComeFromTurtleRedirect;
	
	// analytics
	private int lastFrogNumShown = 0;

	// if player is directed to the shop from a new level that can't be afforded (e.g from turtle to baby octopus) ensure it only shows once
	private bool showRedirectCantAffordTurtleMessageOnce = true;
	
	// when android/ios takes over with IAP processing (and pauses application), then when app resumes the 'processing loading screen' is no longer needed
	private bool showingLoadingScreen = false;
	private float loadingTimer = 0.0f;
	
	// app rating: show reward in a delayed fashon
	private float rateAppRewardCountdown = 0.0f;
	private bool rateAppRewardCountdownActive = false;
		
	// IAP purchase
	private string prevPurchasedItemPrice;
	private string prevPurchasedItemCurrencyCode;
	private string purchaseIdentifier;
	private PackManager.ButtonData packToPurchase;
	
	// used to delay the wait between pressing a frog button, and actually confirmaing the click (as when someone scrolls through the shop menu, they don't want
	// the frog poup window to open when the click takes place at the end of the scroll)
	private int delayedFrogButtonClickNum = -1;



	//// METHODS ////
	
	//- private -//
	
	// called both from start and when returning from landing on the shop in the middle of the turtle animation (in the case this application only) as it won't call start the
	// second time
	private void ShowLoadingScreen()
	{
		showingLoadingScreen = true;
		Helpers.ShowItem(blackScreen);
	}
	
	private void HideLoadingScreen()
	{
		showingLoadingScreen = false;
		Helpers.HideItem(blackScreen);
	}



	//- monobehaviour -//

	private void OnEnable()
	{
		// Subscriptions are paired with OnDisable, so once the shop is disabled or its scene is
		// unloaded it no longer receives store or alert callbacks.
		GoogleIABManager.queryInventorySucceededEvent += ProductListReceived;
		GoogleIABManager.queryInventoryFailedEvent += ProductListNotReceived;
		GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;
	}

	private void OnDisable()
	{
		GoogleIABManager.queryInventorySucceededEvent -= ProductListReceived;
		GoogleIABManager.queryInventoryFailedEvent -= ProductListNotReceived;
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClicked;
	}

	private void Start()
	{		
		// re-check server prices for frogs and packs are up to date
        ServerConfigs.Refresh();
		
		// request an updated list of IAPs from google
		TryRefreshIaps();
		
		// shop view uses both front-facing graphics and a background ply, so hide them until they are ready to be shown
		Helpers.HideItem(backgroundImage);
		Helpers.HideItem(foregroundImage);
		Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_LEFT, 1.1f, 1.1f, backButton, GetComponent<Camera>());
		Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_BOTTOM_RIGHT, 2.83f, 8.4f, scrollbarGroup, GetComponent<Camera>());
		
		// sequences
		shop			= new sequence(frogShopParent,        addShopParent);
		addTitle		= new sequence(true, addFliesTitleRenderer, addGemsTitleRenderer);
		addPanel		= new sequence(true, addFliesPanelRenderer, addGemsPanelRenderer);

		buttonFrogShopHomeFrames   = new sequence(buttonFrogShopHomeNormal,   buttonFrogShopHomePressed);
		buttonPackShopBackFrames   = new sequence(buttonPackShopBackNormal,   buttonPackShopBackPressed);
		
		Helpers.HideItem(buttonAddFliesPressedOverlay);
		Helpers.HideItem(buttonAddGemsPressedOverlay);
		
		Helpers.HideItem(buttonFrogPopupGenderTooltip);
		Helpers.HideItem(buttonFrogPopupZodiacTooltip);

		// reward starting flies and gems (on first install):
		if (!GlobalSettings.GetAppliedInitFlies())
		{
			// The flag is set before the grant, so an interruption between the two can skip the
			// grant but never repeat it.
			GlobalSettings.SetAppliedInitFlies();
			GlobalSettings.AddFlies(GlobalSettings.startFlyCount);
		}
		if (!GlobalSettings.GetAppliedInitGems())
		{
			GlobalSettings.SetAppliedInitGems();
			GlobalSettings.AddGems(GlobalSettings.startGemCount);
		}

		// The flag is only read here, not cleared.
		if (GlobalSettings.redirectToShopCantAffordTurtle)
			SetMenuMode(MenuMode.ADD_FLIES);
		else SetMenuMode(MenuMode.SHOP);

		// incase purchases were pending that completed off screen
		HideLoadingScreen();

		// show current fly and gem counts
		RefreshAllPanels();
	}
	
	public void RefreshAllPanels()
	{
		RefreshFliesPanel();
		RefreshGemsPanel();
		RefreshAddPanel();
	}

	public void RefreshFliesPanel()
	{
		numberOfFlies3DText.text = GlobalSettings.GetFlyCount().ToString();
	}
	
	public void RefreshGemsPanel()
	{
		numberOfGems3DText.text = GlobalSettings.GetGemCount().ToString();
	}
	
	/// <summary>
	/// Outside the two ADD modes the text is left unchanged.
	/// </summary>
	public void RefreshAddPanel()
	{
		switch (currentMenu)
		{
		case MenuMode.ADD_FLIES:
			numberOfAdd3DText.text = GlobalSettings.GetFlyCount().ToString();
			break;
		case MenuMode.ADD_GEMS:
			numberOfAdd3DText.text = GlobalSettings.GetGemCount().ToString();
			break;
		default:
			return;
		}
	}
	
	/// <summary>
	/// Called only for a frog that isn't owned yet. The ID indexes GlobalSettings.frogAttrs.
	/// </summary>
	private void TryPurchaseFrog(int frogButtonID)
	{
		// if the button has been changed to look like a flag and so the player has already purchased it OR they just have enough to purchase it (i.e they just did):
		if (GlobalSettings.CanAffordFrog(frogButtonID))
		{
			FrogButtonManager.PurchaseFrog(frogButtonID);
			
			// Using hideLoadingScreenButtonText means dismissing this alert also runs
			// HideLoadingScreen, which has no effect when no loading screen is shown.
			Prime31.EtceteraAndroid.showAlert("SUCCESS!", "You have unlocked a new frog - " + GlobalSettings.frogAttrs[frogButtonID].name + "!", hideLoadingScreenButtonText);
			
			if (GlobalSettings.soundEnabled) purchaseSound.GetComponent<AudioSource>().Play();
			
			// update panel GUI:
			if (GlobalSettings.frogAttrs[frogButtonID].isGemPrice)
				RefreshGemsPanel();
			else RefreshFliesPanel();
			
			// analytics:
			Helpers.RegisterAppEventWithParameters
			(
				eventName: "FROG_PURCHASE", 
				paramKey: "FROG_ID", paramVal: string.Empty + frogButtonID,
				optionalParams: new Dictionary<string, string>()
				  { {"TIMES_PLAYED", GlobalSettings.GetPlayCountAsParamText()},
					{"BEST_SCORE", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetBestScore())},
					{"FLY_COUNT", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetFlyCount())} }
			);
		}
		else
		{
			string currencyPlural;
			// display a pop up message saying they don't have enough to unlock this A new frog rather than just switch to the frog morph
			if (GlobalSettings.frogAttrs[frogButtonID].isGemPrice)
			{
				// The menu is switched before the alert so the matching pack list is already
				// showing behind it.
				SetMenuMode(MenuMode.ADD_GEMS);
				currencyPlural = "gems";
			}
			else
			{
				SetMenuMode(MenuMode.ADD_FLIES);
				currencyPlural = "flies";
			}
			
			string popupTitle = "NOT ENOUGH " + currencyPlural.ToUpper() + "!";
			string popupText = "You do not have enough " + currencyPlural + 
				" to unlock this item!";
			
			Prime31.EtceteraAndroid.showAlert(popupTitle, popupText, hideLoadingScreenButtonText);

			// Makes the next SetMenuMode(SHOP) reopen this frog's popup, so the player returns to
			// the purchase after buying currency.
			popupIsWaiting = true;
		}
	}
	

	private void TryPurchasePack(PackManager.ButtonData packData)
	{
		switch (packData.PackId)
		{
		// handle the 'rate app for flies' button
		case PackID.Rate:
			Debug.LogError("SHOPSCRIPT: Attempt to PURCHASE a 'Rate App for Free Flies/Gems' pack - this should not have happened as " +
				"clicks of this rate button should have been handled before reaching this point in code");
			break;
			
		// handle gem packs
		case PackID.Micro:
		case PackID.Mini:
		case PackID.Big:
		case PackID.Mega:
		case PackID.Ultra:

			if (Helpers.HasInternetConnection())
			{
				// purchase identifier for pack (e.g 'frog.micropack')
				string productIdentifier = packData.GetProductIdentifier();
			
				// if purchase identifier is blank, it means there are not IAPs in this app (e.g because android market place can't be accessed in which case SelectAndroidStore returns as null)
				if (!string.IsNullOrEmpty(productIdentifier) && IapManager.IsPurchaseValid(productIdentifier))
				{
					packToPurchase = packData;
					bool willBeShowingLoadingScreen = false;
					
					// remember which product is being purchased for when the store calls back
					purchaseIdentifier = productIdentifier.ToLowerInvariant();

					// make required GooglePlayStore in-app purchase request
					if (IapManager.IsUsingGooglePlayStore)
					{
						GoogleIAB.purchaseProduct(purchaseIdentifier);
						// The loading screen is only shown when a request was actually sent to the
						// store, since only a store callback or the timeout will clear it.
						willBeShowingLoadingScreen = true;
					}
					else Debug.LogError(string.Format("SHOPSCRIPT ERROR: unhandled case trying to purchase product {0}: expected SelectAndroidStore to be AndroidStore.GOOGLE_PLAY, but instead was {1}",
						purchaseIdentifier, IapManager.SelectedAndroidStoreAsString));
						
					// turn off back button so player can't interrupt loading more packs while currently waiting for one product's IAP to process
					if (willBeShowingLoadingScreen)	
						ShowLoadingScreen();
				}
				else Debug.LogError("SHOP ERROR - Error trying to purchase invalid gem pack which does not exist");
			}
			else Helpers.ShowAlert("No Internet", "You must be connected to the internet to purchase packs.",
				new string[]{ hideLoadingScreenButtonText });
			break;
			
		default:
			Debug.LogError(string.Format("SHOP ERROR - recieved an unhandled packDataID value of '{0}' in ShopScript.RequestPurchase function's case statement", packData.PackId));
			break;
		}
	}


	private void TryRefreshIaps()
	{
		if (Helpers.HasInternetConnection())
		{
			if (IapManager.TimeToRefresh())
			{
				// The request time is stored before querying, so re-entering the shop within
				// iapRefreshPeriodMin won't re-query, even if this query fails.
				IapManager.StoreTimeOfLastRequest();
				string[] iapIdentifierList = IapManager.GetAllIapProductIdentifiers();
				Debug.Log(string.Format("SHOP DEBUG: requesting refresh of {0} IAPs", iapIdentifierList.Length));
				GoogleIAB.queryInventory(iapIdentifierList);
			}
			else Debug.Log(string.Format("SHOP DEBUG: decided not to refresh IAPs as they were already refreshed within the last {0} minutes",
				IapManager.iapRefreshPeriodMin));
		}
		else Debug.Log("SHOP DEBUG: unable to request refresh of IAPs as no Internet Connection");
	}


	/// <summary>
	/// alreadyOwned is true only on the 'already owned' response path, where the player was not
	/// charged again.
	/// </summary>
	private void OnSuccessfulPurchase(string productIdentifier, bool alreadyOwned = false)
	{
		Debug.Log("SHOP DEBUG: succesful purchase of " + productIdentifier);
		
		// Cleared first so a later 'already owned' response skips consumption (it checks for null)
		// rather than consuming a product that was already resolved.
		purchaseIdentifier = null;

		// if a pack has been purchased:
		if (packToPurchase != null)
		{
			// grant purchased items to user:
			if (packToPurchase.InGemMode)
			{
				GlobalSettings.AddGems(packToPurchase.GetAmmount());
				RefreshGemsPanel();
			}
			else
			{
				GlobalSettings.AddFlies(packToPurchase.GetAmmount());
				RefreshFliesPanel();
			}
			RefreshAddPanel();
			
			// required to make sure GlobalSettings are saved so player doesn't lose purchase on android if crash occurs before leaving shop scene
			PlayerPrefs.Save();
			
			if (GlobalSettings.soundEnabled) purchaseSound.GetComponent<AudioSource>().Play();
			
			string specificIapDescription = IapManager.GetDescriptionFromProductIdentifier(productIdentifier);
			
			// player has purchased an already owned item (consumed)
			string messageText;
			if (alreadyOwned)
			{
				messageText = string.IsNullOrEmpty(specificIapDescription) ?
					"You unlocked your already owned purchase for free" :
					string.Format("You have unlocked {0} again for free", specificIapDescription);
			}
			// player has been charged and successfully purchased the item
			else
			{
				messageText = string.IsNullOrEmpty(specificIapDescription) ?
					"You succesfully made a purchase" :
					string.Format("You have succesfully purchased {0}", specificIapDescription);
			}
			
			// The loading screen is not hidden on this path. Its only button is
			// hideLoadingScreenButtonText, so it stays up until the player dismisses this alert or
			// Update's timeout hides it.
			Helpers.ShowAlert("SUCCESS!", messageText, new string[]{ hideLoadingScreenButtonText });
		}
		else
		{
			// No success alert is shown on this path, so the loading screen is hidden directly.
			Debug.LogError("SHOP ERROR - attempt to apply null pack (no pack was requested, yet one was successful?!)  Recheck logic flow to make sure packToPurchase is set when a purchase attempt is made");
			HideLoadingScreen();
		}
	}
	
	
	private void OnCancelledPurchase()
	{
		Debug.Log("SHOP DEBUG: purchase cancelled");
		Helpers.ShowAlert("Cancelled", "Purchase cancelled\n(no billing occured)", new string[]{ hideLoadingScreenButtonText });
	}
	
	
	private void OnFailedPurchase(string errorString)
	{
		Debug.Log("SHOP DEBUG: purchase/restore failed");
		Helpers.ShowAlert("OOPS!", string.Format("Unable to finish purchase\n({0})", errorString), new string[]{ hideLoadingScreenButtonText });
	}
	
	
	// Android only: received product list from server without a problem
	private void ProductListReceived(List<Purchase> productsOwned, List<SkuInfo> productQueries)
	{
		IapManager.StoreRefreshedIaps(productsOwned, productQueries);
	}
	
	
	// Android only: something went wrong when trying to get a list of IAP products available
	private void ProductListNotReceived(string error)
	{
		// Always hides the loading screen, even when the alert below is suppressed.
		HideLoadingScreen();
		
		// brute force edge case: hide 'not 100% set up yet' error - done this way as the error returned is board specific
		if (error != null && !error.ToLowerInvariant().Contains("iab helper is not set up"))
			Prime31.EtceteraAndroid.showAlert("Purchase Get Product Failed", "Error: " + error, hideLoadingScreenButtonText);
	}
	
	
	// Android only: a purchase completed successfully
	private void PurchaseSuccessful(Purchase purchase)
	{
		// consume product right away to completely resolve the purchase:
		string productIdStandardised = purchase.productId.ToLowerInvariant();
		
		// Grant and save before consuming, so the player keeps the pack even if the consume call
		// does not complete.
		OnSuccessfulPurchase(productIdStandardised);
		GoogleIAB.consumeProduct(productIdStandardised);
	}
	
	
	// Android only: a purchase did not complete what failured happened, or it was cancelled:
	private void PurchaseFailed(string result, int response)
	{
		switch (response)
		{
		// switch user payment cancelled
		case -1005:
			OnCancelledPurchase();
			break;
		
		// user has already purchased this package.  Consume it and grant them the package:
		case 7:  // Item already owned
			// only expand to allow consumption of consumable packs - as if the pack is NOT consumable, it shouldn't
			// have allowed the person to purchase it in the first place hense the OnFailedPurchase is appropriate here
			if (purchaseIdentifier != null && IapManager.IsProductConsumable(purchaseIdentifier))
			{
				Debug.Log("SHOP DEBUG: consuming 'AlreadyOwned' product: " + purchaseIdentifier);
				GoogleIAB.consumeProduct(purchaseIdentifier);
			}

			// The granted amount comes from packToPurchase, set in TryPurchasePack, not from
			// purchaseIdentifier; the identifier is only used for the alert description.
			OnSuccessfulPurchase(purchaseIdentifier, true);
			break;
			
		default:
			OnFailedPurchase(result);
			break;
		}
	}
	
	
	
	//- more public -//
	
	public void SetMenuMode(MenuMode nextMenu)
	{
		// Set before the switch so RefreshAddPanel, called in the ADD cases, reads the new mode.
		// POPUP falls to the default case here; ShowFrogPopup sets that mode directly.
		currentMenu = nextMenu;
		
		switch (nextMenu)
		{
		case MenuMode.SHOP:
			HelpUnity.SetY(GetComponent<Camera>().transform, menuPosShop, false);
			shop.Show(0);
			FrogButtonManager.ShowScrollbar();
			
			// Reopens the frog popup the player tried to buy before being sent to a pack menu;
			// ReShowLastFrogPopup clears the flag so it only happens once.
			if (popupIsWaiting) ReShowLastFrogPopup();
			break;
		
		case MenuMode.ADD_FLIES:
			HelpUnity.SetY(GetComponent<Camera>().transform, menuPosAdd, false);
			shop.Show(1);
			addTitle.Show(0);
			addPanel.Show(0);
			
			// slightly different position since flies/gems panel are bigger and gems back button obscures flies panel:
			Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_LEFT, 1.1f, 1.1f, gemsBackButton, GetComponent<Camera>());
			
			PackManager.DisplayFlies();
			
			RefreshAddPanel();
			FrogButtonManager.HideScrollbar();
			break;
		
		case MenuMode.ADD_GEMS:
			HelpUnity.SetY(GetComponent<Camera>().transform, menuPosAdd, false);
			shop.Show(1);
			addTitle.Show(1);
			addPanel.Show(1);
			
			Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_LEFT, 1.1f, 1.1f, gemsBackButton, GetComponent<Camera>());
			
			PackManager.DisplayGems();
			
			RefreshAddPanel();
			FrogButtonManager.HideScrollbar();
			break;
			
		default:
			Debug.LogError(string.Format("SHOPSCRIPT: recieved unhandled MenuMode value of '{0}' in ShopScript.SetMenuMode function's case statement", nextMenu.ToString()));
			break;
		}
	}
	

	// Update is called once per frame
	private void Update()
	{
		CheckDeviceBackButton();
		
		if (showFirstTimeWelcomeToShop && !GlobalSettings.AlreadyVisitedShopFirstTime())
		{
			GlobalSettings.SetFirstTimeInShop();
			Helpers.ShowAlert("SHOP",
				"Customise your frog's appearance here in the shop.",
				new string[]{ "Got it!" });
		}
		
		// While the loading screen is up, all touch input, deferred clicks and the rate countdown
		// are paused; only the device back key still works.
		if (showingLoadingScreen)
		{
			// don't let user interact, and let a time out display the loading screen for too long:
			loadingTimer += Time.deltaTime;
			// Timeout in seconds, so a store callback that never arrives can't leave the shop
			// blocked.
			if (loadingTimer > loadingDelay)
			{
				loadingTimer = 0.0f;
				HideLoadingScreen();
			}
		}
		else
		{
			// initiate process of pressing button (but wait until mouse has be lifted before aborting a false positive touch, or quickly registering a move with a button in it's way)
			if (Input.GetMouseButtonDown(0))
				CheckButtons();
				
			// while a click is pending (is still held down)
			if (buttonHasBeenPressed)
			{
				buttonPressedTimer.Update();

				// A press is acted on when the finger lifts or when the hold outlasts
				// buttonPressedTime, whichever comes first.
				if (Input.GetMouseButtonUp(0) || buttonPressedTimer.hasElapsed)
				{
					ClickButtonThatWasPressed();
					// Cleared after the click so the timer stops, and only a new mouse-down can
					// flag another press.
					buttonHasBeenPressed = false;
				}
			}

			if (tooltipHasBeenPressed)
			{
				tooltipShowTimer.Update();

				if (tooltipShowTimer.hasElapsed)
				{
					HideTooltipThatWasPressed();
					tooltipHasBeenPressed = false;
				}
			}
			
			// pause slightly in case player is trying to scroll through frog store
			if (delayedFrogButtonClickWaiting)
			{
				// if the player actually scrolls while waiting for the click to time out, abort button selection, and abort this button having been pressed to
				// begin with (as player was actually just trying to scroll)
				if (ScrolledInput.hasScrolled)
				{
					FrogButtonManager.Reset(delayedFrogButtonClickNum);
					// The pressed look is undone and the sentinel restored so the deferred click
					// is dropped.
					delayedFrogButtonClickNum = -1;
				}
				// if player has waited  (and button is still held down, thus causing clickRelease bool as FALSE) and not been slected, determine if this button was pressed with a long-hold
				else if (ScrolledInput.hasntScrolled)
				{
					ClickFrogButton(delayedFrogButtonClickNum);
					delayedFrogButtonClickNum = -1;
				}
			}
			
			// clock to show reward after user has rated to allow for a SHARE PANEL to show first to allow decent amount of delay (e.g so the share panel is
			// seen for at least 0.5-1 second, even if they say no to sharing
			if (rateAppRewardCountdownActive)
			{
				rateAppRewardCountdown -= Time.deltaTime;
				if (rateAppRewardCountdown <= 0.0f)
				{
					ShowRewardForRatingApp();
					rateAppRewardCountdownActive = false;
				}
			}
		}
	}

	/// <summary>
	/// The else-if chains mean at most one button is flagged per mouse-down, with earlier checks
	/// taking priority.
	/// </summary>
	private void CheckButtons()
	{
		switch (currentMenu)
		{
		// shop menu mode: check flies, gems, frogs and home buttons
		case MenuMode.SHOP:
		
			if (Helpers.CheckButtonHit(buttonAddFlies))
			{
				Helpers.ShowItem(buttonAddFliesPressedOverlay);
				FlagButtonPressed(buttonAddFlies);
			}
			else if (Helpers.CheckButtonHit(buttonAddGems))
			{
				Helpers.ShowItem(buttonAddGemsPressedOverlay);
				FlagButtonPressed(buttonAddGems);
			}
			else if (Helpers.CheckButtonHit(buttonFrogShopHome))
			{
				buttonFrogShopHomeFrames.ShowPressed();
				FlagButtonPressed(buttonFrogShopHome);
			}
			else
			{
				int frogHitButtonArrayNo;
				if (Helpers.GetButtonHits(frogButtons, out frogHitButtonArrayNo))
				{
					// do not allow player to pick mystery boy frog:
					if (!FrogButtonManager.FrogIsUnownedMystery(frogHitButtonArrayNo))
					{
						FrogButtonManager.Press(frogHitButtonArrayNo);
						// No sound on press for frog buttons; ClickFrogButton plays it only once
						// the click is confirmed.
						FlagButtonPressed(frogButtons[frogHitButtonArrayNo], playClickSound:false);
					}
				}
			}
			break;
			
		// add menu mode: check back button, pack buttons and rate app button (comes back to this menu too)
		case MenuMode.ADD_FLIES:
		case MenuMode.ADD_GEMS:
			
			if (Helpers.CheckButtonHit(buttonPackShopBack))
			{
				buttonPackShopBackFrames.ShowPressed();
				FlagButtonPressed(buttonPackShopBack);
			}
			else
			{
				int packHitButtonArrayNum;
				if (Helpers.GetButtonHits(packButtons, out packHitButtonArrayNum))
				{
					PackManager.Press(packHitButtonArrayNum);

					// some packs (i.e 'rate for free flies'), do not need to be checked again at the confirm phase - so if one of them has been cclicked, don't give them
					// a flag (which gives the other animations time to finish), just instantly give them it's reward instead
					if (packHitButtonArrayNum == 0)
					{
						PressButtonWithoutFlagging(packButtons[packHitButtonArrayNum]);
						TryRateApp();
					}
					// requires check at confirm stage to make sure it hasn't been clicked on by accident, hide the flying down animation:
					else FlagButtonPressed(packButtons[packHitButtonArrayNum]);
				}
			}
			break;
			
		// frog popup mode: check confirm, cancel and tooltip buttons
		case MenuMode.POPUP:
			
			if (Helpers.CheckButtonHit(buttonFrogPopupConfirm))
			{
				frogPopup.PressConfirm();
				FlagButtonPressed(buttonFrogPopupConfirm);
			}
			else if (Helpers.CheckButtonHit(buttonFrogPopupCancel))
			{
				frogPopup.PressCancel();
				FlagButtonPressed(buttonFrogPopupCancel);
			}
			else if (Helpers.CheckButtonHit(buttonFrogPopupGender))
			{
				Helpers.ShowItem(buttonFrogPopupGenderTooltip);
				FlagTooltipPressed(buttonFrogPopupGender);
			}
			else if (Helpers.CheckButtonHit(buttonFrogPopupZodiac))
			{
				Helpers.ShowItem(buttonFrogPopupZodiacTooltip);
				FlagTooltipPressed(buttonFrogPopupZodiac);
			}
			break;
			
		default:
			Debug.LogError(string.Format("SHOPSCRIPT: Recieved unhandled menu state of '{0}' in ShopScript.CheckButton function's case statement", currentMenu.ToString()));
			break;
		}
	}

	private void CheckDeviceBackButton()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (GlobalSettings.soundEnabled) clickSound.GetComponent<AudioSource>().Play();
			
			// back button clears down 'processing purchase' loading screen:
			if (showingLoadingScreen)
				HideLoadingScreen();
			// back button returns to previous level (or level select/main menu)
			else ClickBackButton();
		}
	}

	private void FlagButtonPressed(Transform buttonPressed, bool playClickSound = true)
	{
		// put in button that was last pressed stack for it to be processed
		buttonsPressed.Push(buttonPressed);
		buttonHasBeenPressed = true;
		
		// reset timer used to determine if the input is a long hold, touch/browse or just a 'nudge' while travelling past the button to something else
		buttonPressedTimer.Reset();
		
		// also play sound effect:
		PressButtonWithoutFlagging(buttonPressed, playClickSound);
	}

	private void PressButtonWithoutFlagging(Transform buttonPressed, bool playClickSound = true)
	{
		if (playClickSound && GlobalSettings.soundEnabled)
			clickSound.GetComponent<AudioSource>().Play();
	}


	private void FlagTooltipPressed(Transform tooltipPressed)
	{
		// Contains prevents duplicates. The timer is reset on every press, so all shown tooltips
		// hide together, buttonPressedTime after the most recent press.
		if (!tooltipsPressed.Contains(tooltipPressed))
			tooltipsPressed.Add(tooltipPressed);
		
		// reset timer used to determine when the tooltip is hidden again
		tooltipHasBeenPressed = true;
		tooltipShowTimer.Reset();

	}

	// pressed ACTION down then UP
	private void ClickButtonThatWasPressed()
	{
		// if no button needs to be clicked currently, exit this function
		if (buttonsPressed.Count == 0)
			return;
		
		// only the first button popped from the stack gets its action performed:
		bool buttonTypeOkToPressStackReduceOption = true;
		
		do
		{
			// Pop returns the most recently flagged button, so only that one gets its action; any
			// earlier entries only have their pressed visuals reset as the stack is drained.
			Transform buttonPressed = buttonsPressed.Pop();
			
			// flies button pressed
			if (buttonPressed == buttonAddFlies)
			{
				Helpers.HideItem(buttonAddFliesPressedOverlay);
				if (buttonTypeOkToPressStackReduceOption)
					SetMenuMode(MenuMode.ADD_FLIES);
			}

			// gem button pressed
			else if (buttonPressed == buttonAddGems)
			{
				Helpers.HideItem(buttonAddGemsPressedOverlay);
				if (buttonTypeOkToPressStackReduceOption)
					SetMenuMode(MenuMode.ADD_GEMS);
			}
			
			// back button pressed
			else if (buttonPressed == buttonFrogShopHome)
			{
				buttonFrogShopHomeFrames.ShowNormal();
				// only go back if this is button that player has confirmed by clicking properly by releasing while still over the button
				if (buttonTypeOkToPressStackReduceOption)
					ClickBackButton();
			}
			else if (buttonPressed == buttonPackShopBack)
			{
				buttonPackShopBackFrames.ShowNormal();
				if (buttonTypeOkToPressStackReduceOption)
					ClickBackButton();
			}
			
			// popup confirm pressed
			else if (buttonPressed == buttonFrogPopupConfirm)
			{
				frogPopup.ResetConfirm();
				if (buttonTypeOkToPressStackReduceOption)
				{
					ConfirmFrogPopup();
					// Only drop back to SHOP if still in POPUP: ConfirmFrogPopup can switch to
					// ADD_FLIES or ADD_GEMS when the frog can't be afforded, and overwriting that
					// would leave currentMenu out of step with the camera position.
					if (currentMenu == MenuMode.POPUP) currentMenu = MenuMode.SHOP;
				}
			}
			
			// popup pressed
			else if (buttonPressed == buttonFrogPopupCancel)
			{
				frogPopup.ResetCancel();
				if (buttonTypeOkToPressStackReduceOption)
				{
					frogPopup.Cancel();
					// Same guard as for confirm, so a mode change made by the cancel path is kept.
					if (currentMenu == MenuMode.POPUP) currentMenu = MenuMode.SHOP;
				}
			}
			else
			{
				// check to see which pack (e.g mini, mini, big, mega, ultra) button was pressed
				int packArrayIndex;
				if (HelpUnity.IsContainedIn(buttonPressed, packButtons, out packArrayIndex))
				{
					PackManager.Reset(packArrayIndex);
					if (buttonTypeOkToPressStackReduceOption)
					{
						PackManager.ButtonData packData = PackManager.GetData(packArrayIndex);
						TryPurchasePack(packData);
					}
				}
				else if (HelpUnity.IsContainedIn(buttonPressed, frogButtons, out packArrayIndex))
				{
					// A drag that scrolled the list cancels the frog click. If ScrolledInput
					// refuses the click, it is deferred and resolved by Update once ScrolledInput
					// reports whether a scroll happened.
					if (buttonTypeOkToPressStackReduceOption && !ScrolledInput.hasScrolled)
					{
						// dont' allow clicks to come through when app is restoring scroll pos
						if (ScrolledInput.TryClick())
						{
							ClickFrogButton(packArrayIndex);
						}
						else DelayFrogButtonClick(packArrayIndex);
					}
					else FrogButtonManager.Reset(packArrayIndex);
				}
			}
			
			// check will not get through if the stack has more than one element, as instead of removing multiple same buttons, operations that should only cascade
			// to only one button in a row to save the first pressed button (at the bottom of the stack) 
			buttonTypeOkToPressStackReduceOption = false;
			
		} while (buttonsPressed.Count > 0);
	}
	
	private void ClickBackButton()
	{
		// process return to frog shop mode
		if (currentMenu == MenuMode.ADD_FLIES ||
			currentMenu == MenuMode.ADD_GEMS)
		{
			SetMenuMode(MenuMode.SHOP);
		}
		else if (currentMenu == MenuMode.POPUP)
		{
			frogPopup.Cancel();
			// Same guard as in ClickButtonThatWasPressed, so a mode chosen by the popup's cancel
			// path isn't overwritten.
			if (currentMenu == MenuMode.POPUP) currentMenu = MenuMode.SHOP;
		}
		// process go back to main menu
		else
		{
			// Leaving the scene disables this component, and OnDisable removes the store
			// callbacks.
			Application.LoadLevel(GlobalSettings.sceneStart);
		}
	}

	private void ClickFrogButton(int buttonNum)
	{
		if (GlobalSettings.soundEnabled) clickSound.GetComponent<AudioSource>().Play();

		// give the ScrolledInput class notification of the click, and therefore allow next scroll to begin asynchonously:
		ScrolledInput.OnClick();
		
		ShowFrogPopup(FrogButtonManager.ButtonToFrogNum(buttonNum));
		
		// don't prevent sound being played once next click occurs:
		FrogButtonManager.Reset(buttonNum);
	}
	
	private void ShowFrogPopup(int frogNumToShow)
	{
		// Set before showing so input routing switches to the popup's buttons at once.
		currentMenu = MenuMode.POPUP;
		frogPopup.Show(frogNumToShow);
		lastFrogNumShown = frogNumToShow;
	}
	
	private void ReShowLastFrogPopup()
	{
		ShowFrogPopup(lastFrogNumShown);
		popupIsWaiting = false;
	}
	
	private bool delayedFrogButtonClickWaiting
	{
		get { return delayedFrogButtonClickNum != -1; }
	}
	
	private void DelayFrogButtonClick(int buttonNum)
	{
		delayedFrogButtonClickNum = buttonNum;
	}
	

	// only executes when tooltip timer has expired, so the question mark is pressed on frog popup
	private void HideTooltipThatWasPressed()
	{
		
		// if no button needs to be clicked currently, exit this function
		if (tooltipsPressed.Count == 0)
			return;

		// Both checks run for each entry, so any combination of shown tooltips is hidden.
		for (int ii = 0; ii < tooltipsPressed.Count; ii++)
		{
			if (tooltipsPressed[ii] == buttonFrogPopupGender)
			{
				Helpers.HideItem(buttonFrogPopupGenderTooltip);
			}

			if (tooltipsPressed[ii] == buttonFrogPopupZodiac)
			{
				Helpers.HideItem(buttonFrogPopupZodiacTooltip);
			}
		}

		tooltipsPressed.Clear();
	}

	public void ConfirmFrogPopup()
	{
		frogPopup.Confirm();
		
		// Read after Confirm, so the number refers to the frog this popup was showing.
		int frogNumConfirmed = frogPopup.number;
		
		// if player puchased the frog and has already been granted access to morph to it, show evolution animation and use it
		if (GlobalSettings.frogAttrs[frogNumConfirmed].isOwned)
		{
			UseFrog(frogNumConfirmed);
		}
		// if player is just aquiring the frog, update GUI and purchase it
		else
		{
			TryPurchaseFrog(frogNumConfirmed);			
			// Refreshes every panel because TryPurchaseFrog may have changed either currency or
			// the menu mode.
			RefreshAllPanels();
		}
	}

	
	
	//- static -//
	
	public static void UseFrog()
	{
		Application.LoadLevel(GlobalSettings.sceneMain);
	}
	
	public static void UseFrog(int number)
	{
		GlobalSettings.SetCurrentFrog(number);
		UseFrog();
	}
	
	
	//- other -//
	
	private bool TryRateApp()
	{
		if (Helpers.HasInternetConnection())
		{
			// android: uses native for supporting share panel buttons
			Helpers.ShowAlert("RATE APP",
			                  "To earn FREE FLIES, rate the app on the app store and then return to the game",
							  new string[]{ rateButtonTextConfirm, rateButtonTextCancel });

			return true;
		}
		else
		{
			Helpers.ShowAlert("No Internet", "You must be connected to the internet to rate the game on the app store",
						      new string[]{ hideLoadingScreenButtonText });

			return false;
		}
	}

	/// <summary>
	/// Any button text other than the three constants is ignored.
	/// </summary>
	private void AlertButtonClicked(string buttonText)
	{
		// ANDROID ONLY: rate app for free flies (popup select buttons)
		if (buttonText.Equals(rateButtonTextConfirm))
		{
			GlobalSettings.SetHasRatedGame();
			// Flies are granted as soon as the confirm button is tapped. The panels only show the
			// new count once the countdown in Update runs ShowRewardForRatingApp.
			GlobalSettings.AddFlies(1000);
			// The countdown only advances in Update while the loading screen is not shown.
			rateAppRewardCountdown = rateAppRewardDelay;
			rateAppRewardCountdownActive = true;
			
			string storeFreebieUrl = GlobalSettings.shareMessageLink;
			Application.OpenURL(storeFreebieUrl);
		}
		else if (buttonText.Equals(rateButtonTextCancel))
		{
			CancelRewardForRatingApp();
		}
		else if (buttonText.Equals(hideLoadingScreenButtonText))
		{
			HideLoadingScreen();
		}
	}
	
	private void ShowRewardForRatingApp()
	{
		if (GlobalSettings.soundEnabled)
			purchaseSound.GetComponent<AudioSource>().Play();
			
		RefreshAllPanels();
		// Runs after the delay so the reward shows once the store page has had time to open.
		PackManager.ChooseTopButton();
	}
	
	private void CancelRewardForRatingApp()
	{
		// Index 0 is the rate button pressed in CheckButtons; this restores its unpressed look
		// when the player declines.
		PackManager.Reset(0);
	}
	
}
