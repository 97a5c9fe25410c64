/*
 * Decides, once per call, whether to show an in-game sale popup for a character IAP and prepares
 * the data for it. ShouldShowSalePopup runs a chain of checks: feature flag, characters on sale,
 * game count, then the scheduled next-offer game. It picks an unowned character by cycling through
 * the sale list once and at random after that, and records the outcome as one Result value. A
 * switch turns that result into flags that decide what is persisted to PlayerPrefs, whether prices
 * need refreshing and whether a FrogOnOfferNow is built. Static nullable fields cache the
 * PlayerPrefs values and are loaded lazily, and the static callbacks are cleared when the
 * component is disabled or the application quits.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

	public class FrogSaleOfferManager : MonoBehaviour {
		//---------------------
		// Global values:
		//
		private const bool saleEveryGameDebugMode = false;
		/// <summary>
		/// Savings of 49% or less get no text; after rounding down to multiples of 5, the smallest
		/// shown value is 50%.
		/// </summary>
		private const int hideSavingPercentsBelow = 49;

		// Global access variables:
		//
		public static bool inGameDirectPurchasesEnabled;
		/// <summary>
		/// Game counts set from outside and compared against
		/// GlobalSettings.GetNumberOfGamesPlayedThisVersion; min and max bound the random gap drawn
		/// in DecideWhenNextToShowFrogSaleOffer.
		/// </summary>
		public static int gamesBeforeFirstFrogSaleOffer;
		public static int gamesBetweenFrogSaleOffersMin;
		public static int gamesBetweenFrogSaleOffersMax;

		// Internal values:
		//
		const string lastFrogTriedIndexKey = "LFTI";
		const string normalFlyPriceKey = "NMFP";
		const string normalGemPriceKey = "NMGP";
        const string gameOfLastOfferKey = "GOLO";
        const string gameOfNextOfferKey = "GONO";
        const string hasSeenAllSaleFrogsOnceKey = "SASF";
		const string buttonTextForPurchaseSuccess = "Start Playing";
		const string buttonTextForPurchaseCancel = "Return";
		const string savingPercentStringEnd = "% OFF";
		//---------------------

		//---------------------
		// Internal static variables
		//
		static int? lastFrogTriedIndex;
        static float? normalFlyPrice, normalGemPrice;
        static int? gameOfLastOffer, gameOfNextOffer;
        static bool? hasSeenAllSaleFrogsOnce;
        /// <summary>
        /// Built only by a Positive result and kept until the next one replaces it.
        /// </summary>
        static FrogOnOfferNow frogOnOfferNow;

		/// <summary>
		/// Overwritten by every ShouldShowSalePopup call and consumed once by
		/// ShouldRefreshPricesNow.
		/// </summary>
		static bool shouldRefreshPricesNow;

		/// <summary>
		/// Created on demand so that a component exists in the current scene; CleanUp only drops
		/// the reference.
		/// </summary>
		private static FrogSaleOfferManager scriptInstance;
		//---------------------

		// Callbacks:
		//
		public delegate void OnPurchaseSuccessCallback(int frogNumberPurchased);
		public delegate void OnPurchaseFailureCallback();
		public delegate void RefreshPricesCallback(string priceString, string savingString);
        static OnPurchaseSuccessCallback onPurchaseSuccessCallback;
        static OnPurchaseFailureCallback onPurchaseFailureCallback;
        static RefreshPricesCallback refreshPricesCallback;
		//---------------------

		//---------------------
		// Preparation / initialisation:
		//
		static void CreateScriptInstanceInCurrentScene() {
			GameObject scriptHolder = new GameObject("Frog Sale Offer Manager");
			scriptInstance = scriptHolder.AddComponent<FrogSaleOfferManager>();
		}
		//---------------------

		//---------------------
		// Clean up
		//
		public void OnApplicationQuit() {
			// Quitting and disabling both clear the static callbacks, so callers must register
			// them again afterwards.
			CleanUp();
		}
		public void OnDisable() {
			CleanUp();
		}
		void CleanUp() {
			DiscardStaticCallbacks();
			if(scriptInstance != null) {
				scriptInstance = null;
			}
		}
		//---------------------

		//---------------------
		// Set up
		//
		private static void SetOnPurchaseCallbacks(OnPurchaseSuccessCallback functionToCallOnPurchaseSuccess, OnPurchaseFailureCallback functionToCallOnPurchaseFailure) {
			onPurchaseSuccessCallback = functionToCallOnPurchaseSuccess;
			onPurchaseFailureCallback = functionToCallOnPurchaseFailure;
		}
		public static void SetRefreshPricesCallback(RefreshPricesCallback functionToCallOnPricesRefresh) {
			refreshPricesCallback = functionToCallOnPricesRefresh;
		}
		//---------------------

		//---------------------
		// Clean up
		//
		static void DiscardStaticCallbacks() {
			if(onPurchaseSuccessCallback != null) {
				onPurchaseSuccessCallback = null;
			}
			if(onPurchaseFailureCallback != null) {
				onPurchaseFailureCallback = null;
			}
			if(refreshPricesCallback != null) {
				refreshPricesCallback = null;
			}
		}
		//---------------------

		//---------------------
		// Main function:
		//
		public static bool ShouldShowSalePopup() {
			// Running 'ShouldShowSalePopup' always runs the risk of altering the game state, so save directly to playerpref each time this function is run
			// so that a freeze-close-reopen won't have an effect on the expected operation of the feature.

            // For checking when determining feature activity in-code:
            Result result = Result.Null;

            // Where all used to hold the index into the structure holding character IAPs:
            int? frogToOfferIndex = null;

			// For saving with the static variables:
			bool doUpdateStaticFrogToOfferIndex = false;
			bool doUpdateStaticGameOfNextOffer = false;
			// Shadows the static field of the same name and is copied into it near the end, so
			// each call replaces the previous request.
			bool shouldRefreshPricesNow = false;

			// For creating at the end:
            bool shouldShowPopupNow = false;

            // Each branch below sets result or shouldShowPopupNow; only the shouldShowPopupNow
            // path goes on to choose a frog.
            if(!inGameDirectPurchasesEnabled) {
				result = Result.FeatureDisabled;
			} else {

				// ERROR CHECKING:
				if(scriptInstance == null) {
					CreateScriptInstanceInCurrentScene();
				}

				// Check there is actually a frog to offer:
				int totalFrogsOnSale = IapManager.GetTotalIaps(IapManager.IapType.Character);
                // With nothing on sale no flag is set, so nothing is persisted and no refresh is
                // requested.
                if(totalFrogsOnSale == 0) {
					result = Result.NoCharactersOnSale;
				} else {

                    // Check if even time to start offering frog sales:
                    int currentGameNumber = GlobalSettings.GetNumberOfGamesPlayedThisVersion();
                    // With the first offer at game 5, game 4 gives NextGame so prices refresh a
                    // game ahead, and game 3 or lower gives TooEarly.
                    if(currentGameNumber < gamesBeforeFirstFrogSaleOffer) {
                        if(gamesBeforeFirstFrogSaleOffer - currentGameNumber == 1) {
                            result = Result.NextGame;
                        } else {
                            result = Result.TooEarly;
                        }
                    } else {

                        // If no offer has been made yet, show one now:
                        if(gameOfLastOffer == null) {
                            gameOfLastOffer = PlayerPrefs.GetInt(gameOfLastOfferKey, -1);
                        }
                        int lastOfferGameNumber = (int)gameOfLastOffer;
                        // -1 means no offer has been persisted, so the first eligible game shows
                        // one without needing a schedule.
                        if(lastOfferGameNumber == -1) {
                            shouldShowPopupNow = true;
                        } else {

                            // If the next-offer not yet decided, the PlayerPrefs value not created, or NULL when it should be set - try and set it now:
                            if(gameOfNextOffer == null) {
                                gameOfNextOffer = PlayerPrefs.GetInt(gameOfNextOfferKey, -1);
                            }
                            int nextOfferGameNumber = (int)gameOfNextOffer;
                            // A last offer with no next-offer game is logged and treated as
                            // NotNow; no flag is set, so it is not rescheduled here.
                            if(nextOfferGameNumber == -1) {
                                Debug.LogError("FSOM - gameOfNextOffer should have been set by now, but it hasn't been - check when it is being set and stored in PlayerPrefs using the name: " + gameOfNextOfferKey);
                                result = Result.NotNow;

                            } else if(currentGameNumber < nextOfferGameNumber) {
                                int gamesAway = gameOfNextOffer.Value - currentGameNumber;
                                if(gamesAway == 1) {
                                    result = Result.NextGame;
                                } else {
                                    // A schedule further away than the max gap (next at 30 while
                                    // at game 10 with a max of 6) is redrawn from the current game
                                    // at the end of the call.
                                    if(gamesAway > gamesBetweenFrogSaleOffersMax) {
                                        Debug.LogError(string.Format("FSOM - gameOfNextOffer is too far in the future (equals {0}, which is in {1} games, greater than the max interval of {2}) - resetting it now", gameOfNextOffer.Value, gamesAway, gamesBetweenFrogSaleOffersMax));
                                        doUpdateStaticGameOfNextOffer = true;
                                    }
                                    // Not close to end - so just roll on:
                                    result = Result.NotNow;
                                }
                            } else {
                                // The scheduled game has been reached or passed, so the popup is
                                // due even when earlier due games were missed.
                                shouldShowPopupNow = true;
                            }
                        }

                        if(shouldShowPopupNow) {
                            if(lastFrogTriedIndex == null) {
                                lastFrogTriedIndex = PlayerPrefs.GetInt(lastFrogTriedIndexKey, -1);
                            }
                            if(hasSeenAllSaleFrogsOnce == null) {
                                hasSeenAllSaleFrogsOnce = PlayerPrefs.GetInt(hasSeenAllSaleFrogsOnceKey, 0) == 1;
                            }

                            // When all frogs on sale have not been seen, work out next frog:
                            if(!(bool)hasSeenAllSaleFrogsOnce) {
                                // If stepping from an un-decided state, set first index to 0 to have the popup starting at the front:
                                frogToOfferIndex = lastFrogTriedIndex + 1;
                                // In the first pass the index follows the last one tried, so an
                                // unset -1 starts at 0. Once it would run past the end, the pass
                                // is flagged complete and later picks are random.
                                if(frogToOfferIndex >= totalFrogsOnSale) {
                                    FlagHasSeenAllSaleFrogsOnce();
                                    // If coming up to the end of the list, choose randomly from here on:
                                    frogToOfferIndex = GetRandomSaleFrogIndex();
                                }
                            } else {
                                frogToOfferIndex = GetRandomSaleFrogIndex();
                            }

                            // Iterate characters in series until a non-owned one is found:
                            bool iapFound = false;
                            // Walks forward with wraparound and checks each sale character at most
                            // once: with 4 on sale and a start of 2, it checks 2, 3, 0, 1 and
                            // stops at the first unowned one.
                            for(int i = 0; i < totalFrogsOnSale; i++) {
                                int frogNumberTemp = IapManager.GetIap(IapManager.IapType.Character, (int)frogToOfferIndex).Number;
                                if(GlobalSettings.IsFrogOwned(frogNumberTemp)) {
                                    frogToOfferIndex = (frogToOfferIndex + 1) % totalFrogsOnSale;
                                } else {
                                    iapFound = true;
                                    break;
                                }
                            }

                            if (iapFound) {
                                // An unowned character is offered only if its IAP is verified.
                                // Otherwise its index is still saved, so a later attempt starts
                                // after it or steers away from it.
                                if (IapManager.IapIsVerified (IapManager.IapType.Character, (int)frogToOfferIndex)) {
                                    result = Result.Positive;
                                } else {
                                    result = Result.IapNotVerified;
                                }
                            } else {
                                result = Result.AllOwned;
                            }
                        }
                    }
                }
            }

            // Objects which must be created if Result is Positive:
            bool createFrogOnOfferNow = false;

            // Maps the result to side effects. Positive and SaleEveryGameDebugMode save the index,
            // reschedule and build the offer. IapNotVerified saves the index and requests a
            // refresh, AllOwned only reschedules, NextGame only requests a refresh, and the other
            // results just log.
            switch(result) {
                case Result.FeatureDisabled:
                    Debug.Log("FSOM - Decided NOT to show a sale popup as this feature is currently disabled");
                    break;
                case Result.TooEarly:
                    Debug.Log(string.Format("FSOM - Decided NOT to show sale popup now (game number {0}, waiting for game number {1} before showing first sale popup)", GlobalSettings.GetNumberOfGamesPlayedThisVersion(), gamesBeforeFirstFrogSaleOffer));
                    break;
                case Result.NotNow:
                    Debug.Log(string.Format("FSOM - Decided NOT to show sale popup now (game number {0}, waiting for game number {1} before showing next sale popup", GlobalSettings.GetNumberOfGamesPlayedThisVersion(), gameOfNextOffer.Value));
                    break;
                case Result.NextGame:
                    Debug.Log(string.Format("FSOM - Decided NOT to show a sale popup as showing one NEXT game - refreshing prices now"));
                    shouldRefreshPricesNow = true;
                    break;
                case Result.AllOwned:
                    Debug.Log(string.Format("FSOM - Decided NOT to show a sale popup as all sale frogs are already owned - delaying show of next sale popup"));
                    doUpdateStaticGameOfNextOffer = true;
                    break;
                case Result.IapNotVerified:
                    string attemptedFrog = null;
                    if(frogToOfferIndex != null) {
                        attemptedFrog = string.Format(" (specifically: {0})", IapManager.GetIap(IapManager.IapType.Character, (int)frogToOfferIndex).GetProductIdentifier());
                    }
                    Debug.LogWarning(string.Format("FSOM - Decided NOT to show a sale popup because the sale frog wanted to show related to an IAP that COULD NOT be found online{0}!  Please double-check internet connectivity and productIdentifiers on iTunes or GooglePlay", attemptedFrog));
                    shouldRefreshPricesNow = true;
                    doUpdateStaticFrogToOfferIndex = true;
                    break;
                case Result.Positive:
                    createFrogOnOfferNow = true;
                    doUpdateStaticFrogToOfferIndex = true;
                    doUpdateStaticGameOfNextOffer = true;
                    break;
                case Result.SaleEveryGameDebugMode:
                    createFrogOnOfferNow = true;
                    doUpdateStaticFrogToOfferIndex = true;
                    doUpdateStaticGameOfNextOffer = true;
                    Debug.LogWarning("FSOM - FORCED to show a sale popup, as currently in Sale Every Game Debug Mode (enabled by setting GlobalSettings.debugFrogSaleOffers to true)");
                    break;
                case Result.Null:
                    Debug.LogError("FSOM ERROR - reached end of FSOM.ShouldShowSalePopup() WITHOUT setting a 'result' - recheck logic of function as this should NOT have happened!");
                    break;
                default:
                    Debug.LogError(string.Format("FSOM ERROR - recieved an unexpected value for 'result' of {0} - recheck logic of function so that this case is coded for in the case statement near end of FSOM.ShouldSHowSalePopup()", result.ToString()));
                    break;
            }

			// The index is saved immediately, so a restart after this call continues from the same
			// place.
			if(doUpdateStaticFrogToOfferIndex) {
				if(frogToOfferIndex != null) {
					lastFrogTriedIndex = (int)frogToOfferIndex;
					PlayerPrefs.SetInt(lastFrogTriedIndexKey, (int)lastFrogTriedIndex);
					PlayerPrefs.Save ();
				} else {
					Debug.LogError ("FSOM ERROR - attempt to save lastFrogOfferedIndex from a null frogToOfferIndex - recheck logic flow for FSOM.ShouldShowSalePopup() as this value SHOULD NOT be null at this point");
				}
			}
            // Rescheduling sets gameOfLastOffer to the current game, so AllOwned also counts as an
            // offer for timing and pushes the next check a full gap away.
            if(doUpdateStaticGameOfNextOffer) {
                DecideWhenNextToShowFrogSaleOffer();
                PlayerPrefs.SetInt(gameOfLastOfferKey, (int)gameOfLastOffer);
                PlayerPrefs.SetInt(gameOfNextOfferKey, (int)gameOfNextOffer);
                PlayerPrefs.Save();
            }

			FrogSaleOfferManager.shouldRefreshPricesNow = shouldRefreshPricesNow;

			// POSITIVE ONLY: create Data holder object (using newly selected character):
            if(createFrogOnOfferNow) {
                if(frogToOfferIndex != null) {
                    FrogSaleOfferManager.frogOnOfferNow = new FrogOnOfferNow((int)frogToOfferIndex);            // Object to hold relevant frog info (agnostic of whether initialised or not)
                } else {
                    Debug.LogError("FSOM ERROR - attempt to create frogOnOfferNow data from a null frogToOfferIndex - recheck logic flow for FSOM.ShouldShowSalePopup() as this value SHOULD NOT be null at this point");
                }
            }

            // True only when an offer was built; the caller then reads it through
            // GetFrogOfferData.
            return createFrogOnOfferNow;
		}

		private static void FlagHasSeenAllSaleFrogsOnce() {
			// No Save here, but every outcome of the frog-picking path later calls
			// PlayerPrefs.Save, which also writes this flag.
			PlayerPrefs.SetInt(hasSeenAllSaleFrogsOnceKey, 1);
			hasSeenAllSaleFrogsOnce = true;
		}
		
		private static void DecideWhenNextToShowFrogSaleOffer() {
            // At game 10 with a min of 3 and a max of 6, the next offer lands at game 10 plus
            // whatever HelpMath.RandomInt draws between those bounds.
            gameOfLastOffer = GlobalSettings.GetNumberOfGamesPlayedThisVersion();
            int numberOfGamesBeforeNextPopup = HelpMath.RandomInt(gamesBetweenFrogSaleOffersMin, gamesBetweenFrogSaleOffersMax);
            gameOfNextOffer = gameOfLastOffer + numberOfGamesBeforeNextPopup;
        }

		private static int GetRandomSaleFrogIndex() {
            int totalFrogsOnSale = IapManager.GetTotalIaps(IapManager.IapType.Character);
			// Avoids repeating the last tried index by stepping one forward with wraparound: with
			// 5 on sale and 4 last tried, a draw of 4 becomes 0. With a single sale character the
			// result stays 0.
			int randomFrogIndex = HelpMath.RandomInt(0, totalFrogsOnSale - 1);
			if(randomFrogIndex == lastFrogTriedIndex) {
				randomFrogIndex = (randomFrogIndex + 1) % totalFrogsOnSale;
			}
			return randomFrogIndex;
		}
		//---------------------

		public static bool ShouldRefreshPricesNow() {
			bool shouldRefresh = false;
			// Read-once flag: returns true once after a call that requested a refresh, then false
			// until another call requests one.
			if(shouldRefreshPricesNow) {
				shouldRefreshPricesNow = false;
				shouldRefresh = true;
			}
			return shouldRefresh;
		}

		public static FrogOnOfferNow GetFrogOfferData() {
			// Recomputes the saving text against the current unit prices on each call; returns
			// null before any Positive result.
			CalculateFrogOnOfferSavingString();
			return frogOnOfferNow;
		}

        //---------------------
        // Frog purchase:
        //
        public static void PurchaseOfferedFrog(OnPurchaseSuccessCallback functionToCallOnPurchaseSuccess, OnPurchaseFailureCallback functionToCallOnPurchaseFailure) {
            // Save callbacks:
            FrogSaleOfferManager.onPurchaseSuccessCallback = functionToCallOnPurchaseSuccess;
            FrogSaleOfferManager.onPurchaseFailureCallback = functionToCallOnPurchaseFailure;
        }
        //---------------------

        //---------------------
        // Event listeners:
        //
        static void OnPurchaseFinished(bool purchaseWasSuccessful) {
            if (purchaseWasSuccessful) {
				EnactSuccessfulPurchase();
			} else {
				EnactFailedPurchase();
			}
        }

        //---------------------
        // Business logic:
        //
        public class FrogOnOfferNow {
			/// <summary>
			/// Index into the character IAP list, not a frog number; Number maps it to the frog
			/// through the IAP entry.
			/// </summary>
			public readonly int FrogsOnOfferIndex;
			readonly FrogAttrs frogAttributes;
			public string SavingString { get; private set; }

			public FrogOnOfferNow(int frogsOnOfferIndex) {
				FrogsOnOfferIndex = frogsOnOfferIndex;
				// Frog attributes are captured once through the IAP entry's Number, while the IAP
				// price getters below query IapManager again on each call.
				frogAttributes = GlobalSettings.GetFrogAttrs(false)[IapManager.GetIap(IapManager.IapType.Character, FrogsOnOfferIndex).Number];
				SavingString = null;
			}

			public int Number { get { return frogAttributes.number; } }
			public string Name { get { return frogAttributes.name; } }
			public bool HasAbility { get { return frogAttributes.hasAbility; } }
			public string Description { get { return frogAttributes.descriptionWrapped; } }
			public string Ability { get { return frogAttributes.ability; } }
			public bool IsFlyPrice { get { return frogAttributes.isFlyPrice; } }
			public bool IsGemPrice { get { return frogAttributes.isGemPrice; } }
			public float Cost { get { return frogAttributes.price; } }

			public void SetSavingString(string savingString) {
				SavingString = savingString;
			}

			public string GetIapProductIdentifier() {
				return IapManager.GetIap(IapManager.IapType.Character, FrogsOnOfferIndex).GetProductIdentifier();
			}
			public string GetIapFormattedPrice() {
				return IapManager.GetIap(IapManager.IapType.Character, FrogsOnOfferIndex).GetFormattedPrice();
			}
			public float GetIapNumericPrice() {
				return IapManager.GetIap(IapManager.IapType.Character, FrogsOnOfferIndex).GetNumericPrice();
			}
		}
		
        /// <summary>
        /// Null is the starting value and is logged if a branch never sets a result.
        /// </summary>
        enum Result {
            Null,
            Positive,
            TooEarly,
            NotNow,
            NextGame,
            FeatureDisabled,
            NoCharactersOnSale,
            AllOwned,
            IapNotVerified,
            SaleEveryGameDebugMode
        }
		//---------------------

		private static void CalculateFrogOnOfferSavingString() {
            // By default, the base fly or gem price is a null value:
            float? normalBasePriceNull = null;

			// A fly price uses the fly pack unit price and a gem price the gem pack one; any other
			// currency leaves the base null.
			if(frogOnOfferNow == null) {
				return;
			} else if (frogOnOfferNow.IsFlyPrice) {
                normalBasePriceNull = IapManager.GetPriceOfOneUnit(IapManager.IapType.FlyPack);

            } else if (frogOnOfferNow.IsGemPrice) {
                normalBasePriceNull = IapManager.GetPriceOfOneUnit(IapManager.IapType.GemPack);

            }

            string savingString;
			// If no base price has been saved yet:
			if(normalBasePriceNull == null || (float)normalBasePriceNull <= 0.0f) {
                savingString = null;
				Debug.LogWarning(string.Format("FSOM - No base price values have yet been set in IapPriceReciever, so cannot calculate saving"));
			} else {

				float frogOnOfferNowPrice = frogOnOfferNow.GetIapNumericPrice();

                if (frogOnOfferNowPrice <= 0.0f) {
                    savingString = null;
                    Debug.LogWarning(string.Format("FSOM - No price value set for purchasing this character directly, so cannot calculate saving"));
                }
				else {
					// Calculate initial price and saving:
					float normalAddedPrice = frogOnOfferNow.Cost * (float)normalBasePriceNull;
					float percentAsDecimalFloat = 1 - (frogOnOfferNowPrice / normalAddedPrice);

					// Round percent down to a multiple of 5:
					int roundedPercent = (int)(percentAsDecimalFloat * 100);
					int offsetPercent = roundedPercent % 5;
					roundedPercent = roundedPercent - offsetPercent;

					// Save string (if above minimum saving):
					const bool looksilly = false;
					savingString = null;
					// 50 becomes "50% OFF" and 45 leaves null. The null is still stored, so an
					// older saving is cleared.
					if(looksilly || roundedPercent > hideSavingPercentsBelow) {
						savingString = roundedPercent.ToString() + savingPercentStringEnd;
					}
					frogOnOfferNow.SetSavingString(savingString);
				}
			}

		}

        private static void EnactSuccessfulPurchase() {
            // Pass data to Analytics:
            Helpers.RegisterAppEventWithParameters("FROG_INGAME_PURCHASE", "FROG_ID", frogOnOfferNow.Number.ToString(),
                 new Dictionary<string, string>() {{ "TIMES_PLAYED", GlobalSettings.GetPlayCountAsParamText() },
                                                   {"BEST_SCORE", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetBestScore(), string.Empty)},
                                                   {"FLY_COUNT", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetFlyCount(), string.Empty)} });

            // Run callback if available:
			if(onPurchaseSuccessCallback != null) {
				onPurchaseSuccessCallback(frogOnOfferNow.Number);
			}
        }

        private static void EnactFailedPurchase() {
			if(onPurchaseFailureCallback != null) {
				onPurchaseFailureCallback();
			}
		}
	}
