/*
 * Connects the in-game purchase flow to three event sources: Google billing callbacks, Prime31
 * alert button clicks and IronSource rewarded-video rewards. Handlers are attached in OnEnable and
 * removed in OnDisable. A successful or already-owned purchase unlocks the frog held in
 * frogNumToPurchase and shows an alert. The alert's button label is hideLoadingScreenButtonText,
 * so pressing it sends control back through AlertButtonClicked to HideLoadingScreen. The partial
 * class also declares small nested types, including MysteryData, which decides whether a mystery
 * frog may appear from ownership, day/night and score rules plus a random roll.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class GamePlay : MonoBehaviour
{
	static Vector3 pauseButtonPos = new Vector3(0.9975f, -0.345f, 0.5f);

	private void OnEnable()
	{
		// Each += here has a matching -= in OnDisable, so a disabled GamePlay gets no billing,
		// alert or ad callbacks, and re-enabling it does not attach a handler twice.
		GoogleIABManager.queryInventorySucceededEvent += ProductListReceived;
		GoogleIABManager.queryInventoryFailedEvent += ProductListNotReceived;
		GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewarded;
	}

	private void OnDisable()
	{
		GoogleIABManager.queryInventorySucceededEvent -= ProductListReceived;
		GoogleIABManager.queryInventoryFailedEvent -= ProductListNotReceived;
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClicked;
		IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewarded;
	}

	/// <summary>
	/// The placement name is ignored, so every rewarded-video callback grants the same reward.
	/// </summary>
	void RewardedVideoAdRewarded(string placement)
	{
		RewardForWatchingVideo();
	}
	
    /// <summary>
    /// The alreadyOwned flag changes only the alert wording. If frogNumToPurchase is set, the
    /// loading screen stays up until the alert's button is pressed. If it is null, no alert is
    /// shown, so the loading screen is hidden directly.
    /// </summary>
    private void OnSuccessfulPurchase(string productIdentifier, bool alreadyOwned = false)
    {
        Debug.Log("GAMEPLAY DEBUG: succesful purchase of " + productIdentifier);
		
		// purchaseIdentifier is cleared at the start, whichever branch follows.
		purchaseIdentifier = null;

        if (frogNumToPurchase != null) 
        {
			OnPurchaseFrogInGameSuccess((int)frogNumToPurchase);
			String productName = IapManager.GetDescriptionFromProductIdentifier(productIdentifier);
            string alertMessage;
            if (alreadyOwned) 
            {
				// An empty or null description falls back to a generic message that leaves out the
				// product name.
				alertMessage = string.IsNullOrEmpty(productName) ? "You unlocked your already owned purchase for free" : string.Format("You have unlocked {0} again for free", productName);
            }
            else 
            {
				alertMessage = string.IsNullOrEmpty(productName) ? "You succesfully made a purchase" : string.Format("You have succesfully purchased {0}", productName);
            }

			Helpers.ShowAlert("SUCCESS!", alertMessage, hideLoadingScreenButtonText);

        }
        else 
        {
			//log error
            Debug.LogError("GAMEPLAY ERROR - attempt to purchase null frog (no frogNumToPurchase was requested, yet one was successful?!)  Recheck logic");

			HideLoadingScreen();
        }
		
	    // If music is playing, restart it. Otherwise leave paused
	    if(GlobalSettings.musicEnabled)
        {
    		// Calling Stop and then Play restarts the track from its beginning, not from where it
    		// stood.
    		soundMusic.GetComponent<AudioSource>().Stop();
    		soundMusic.GetComponent<AudioSource>().Play();
        }

    }

    /// <summary>
    /// A failed inventory refresh is only logged: no alert is shown and the loading screen is left
    /// as it is.
    /// </summary>
    private void OnFailedRefresh(string errorString)
    {
        Debug.Log(string.Format("GAMEPLAY DEBUG: silently ending refresh session without alert popup (refresh failed because '{0}')", errorString));
    }

    private void OnCancelledPurchase()
    {
        Debug.Log("GAMEPLAY DEBUG: purchase cancelled");
		
		// Using hideLoadingScreenButtonText as the button label means that dismissing this alert
		// runs HideLoadingScreen through AlertButtonClicked.
		Helpers.ShowAlert("Cancelled", "Purchase cancelled\n(no billing occured)", hideLoadingScreenButtonText);
    }

    private void OnFailedPurchase(string errorString) 
    { 
        Debug.Log("GAMEPLAY DEBUG: purchase/restore failed");
		
		// The billing result string is shown to the player in brackets under the message.
		Helpers.ShowAlert("OOPS!", string.Format("Unable to finish purchase\n({0})", errorString), hideLoadingScreenButtonText);
		
    }
	
	
	void AlertButtonClicked(string buttonText) 
	{
		// The match is on the button's text, so any alert whose button carries this same label
		// also hides the loading screen; other buttons are ignored.
		if(buttonText.Equals(hideLoadingScreenButtonText))
			HideLoadingScreen();
	}
	
	// ========== GOOGLE!!!!!!!!!!!!!!!
    void ProductListReceived(List<GooglePurchase> productsOwned, List<GoogleSkuInfo> productQueries) 
    {
		// Owned purchases and SKU details are handed to IapManager unchanged.
		IapManager.StoreRefreshedIaps(productsOwned, productQueries);
    }
    
    void ProductListNotReceived(string errorString)
    {
		OnFailedRefresh(errorString);
    }
    
    void PurchaseSuccessful(GooglePurchase purchase)
    {
        // The product id is lower-cased once, so the success handling and the consumable check
        // both see the same form.
        string pid = purchase.productId.ToLowerInvariant();
        OnSuccessfulPurchase(pid);
        
		if(IapManager.IsProductConsumable(pid))
		{
		    Debug.LogError(string.Format("GAMEPLAY DBEUG: Attempt to consume a product in-game, specifically {0} - it was thought that the only products that could be bought in game were frogs, which are NON-consumable.  Check logic", pid));
            // A consumable is consumed only after the success handling has run, which lets Google
            // billing sell it again.
            GoogleIAB.consumeProduct(pid);
		}
    }
    
    void PurchaseFailed(string result, int response)
    {
           
        // See possible response codes here: https://developer.android.com/reference/com/android/vending/billing/IabHelper.html
        // and in GoogleIABManager.cs (public const int BILLING_RESPONSE_...)
        switch (response)
        {
            // -1005 goes to the cancel alert, 7 is handled as already owned, and any other code
            // shows the result string as a failure.
            case -1005:
                OnCancelledPurchase();
                break;
            case 7:
                // This is a response given when a purchase is attempted on a product the user has already purchased.
                // Unity currently passes this response up as a PurchaseFailed, so intercept the error message here.
                // Since this is an "error", it always appear to be thrown, so handle it during PurchaseFailed

                // Note: purchaseIdentifier may be null if refresh failed
                if (purchaseIdentifier != null && IapManager.IsProductConsumable(purchaseIdentifier)) 
                {
					// Normally we wouldn't expect to see the 'already owned' flag on a consumable product, but just in case...
					Debug.Log("GAMEPLAY DEBUG: recieved 'AlreadyOwned' error flag for a consumable product in game - it was thought that the only products that could be bought in game were frogs, which are NON-consumable.  Check logic!");
					GoogleIAB.consumeProduct(purchaseIdentifier);
                }
                else
                {
                    // When purchaseIdentifier is null or names a non-consumable, the 'already
                    // owned' response is treated as a success and passes alreadyOwned true, which
                    // selects the 'unlocked again for free' wording.
                    OnSuccessfulPurchase(purchaseIdentifier, true);
                }
                break;
            default:
                OnFailedPurchase(result);
                break;
        }
    }

	public enum LetterDifficulty { LETTER_EASY = 0, LETTER_MEDIUM = 1, LETTER_HARD = 2 };

	enum Popup
	{
		None,
		Mystery,
		Parachute,
		Chopper,
		Cat,
		Pause,
		Sale
	}
	
	/// <summary>
	/// Immutable settings for one mystery frog. CanBeShown applies the fixed rules, and
	/// ShouldBeShownNow adds a random roll on top of them.
	/// </summary>
	private struct MysteryData
	{
		private readonly int mysteryFrogNum;
		private readonly int scoreNeededToSee;
		private readonly int bestScoreNeededToSee;
		private readonly float chanceToSee;
		private readonly bool canSeeOnlyAtNight;
		private readonly bool canSeeOnlyAtDay;

		public MysteryData(int mysteryFrogNum, int scoreNeededToSee, int bestScoreNeededToSee, float chanceToSee, bool canSeeOnlyAtNight, bool canSeeOnlyAtDay)
		{
			this.mysteryFrogNum = mysteryFrogNum;
			this.scoreNeededToSee = scoreNeededToSee;
			this.bestScoreNeededToSee = bestScoreNeededToSee;
			this.chanceToSee = chanceToSee;
			this.canSeeOnlyAtNight = canSeeOnlyAtNight;
			this.canSeeOnlyAtDay = canSeeOnlyAtDay;
		}

		public bool CanBeShown()
		{
			if (GlobalSettings.IsFrogOwned(mysteryFrogNum))
				return false;

			// && binds tighter than ||, so this reads (day-only and night) or (night-only and
			// day). With both flags false there is no time restriction; with both true the frog is
			// hidden whenever either isCurrentlyNight or isCurrentlyDay holds.
			if (canSeeOnlyAtDay && GamePlay.isCurrentlyNight || canSeeOnlyAtNight && GamePlay.isCurrentlyDay)
				return false;

			// !(best < needed) is best >= needed. For example, with scoreNeededToSee 10 and
			// bestScoreNeededToSee 50, a current score of 12 and a best of 40 give false.
			return GamePlay.currentScore >= scoreNeededToSee && !(GamePlay.bestScore < bestScoreNeededToSee);
		}

		public bool ShouldBeShownNow()
		{
			// && short-circuits, so no random roll is made when CanBeShown fails.
			return CanBeShown() && HelpMath.RollAgainst(chanceToSee);
		}
	}

	public enum LakePipeExitState
	{
		SUCK_ENTRANCE,
		SUCK_ALONG,
		SUCK_UP,
		SHOOT_OUT_TOP
	}

}
