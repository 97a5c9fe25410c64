using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SettingsScript : MonoBehaviour
{
    // consts
    private const bool debugEnabled = false;
    private const bool debugButtonHits = false;
    private const bool debugLeaderboard = false;
    private const float shiftOnButtonHideAmnt = 1.0f;
    private const string doNothingButtonText = "Ok";
    private const string hideLoadingScreenButtonText = "Done";


    // properties
    public Transform buttonHome;
    public Transform buttonMusic;
    public Transform buttonSound;
    public Transform buttonRemoveAds;
    public Transform buttonAlerts;
    public Transform buttonLeaderboard;
    public Transform buttonRestoreIaps;
    public Transform[] buttonLeaderboardVisuals;
    public Transform[] buttonAchievementsVisuals;
    public Transform buttonHomePressedOverlay;
    public Transform buttonMusicOffOverlay;
    public Transform buttonSoundOffOverlay;
    public Transform buttonRecordOffOverlay;
    public Transform buttonAlertsOffOverlay;
    public Transform buttonLeaderboardPressedOverlay;
    public Transform buttonRestoreIapsPressedOverlay;
    public Transform buttonHomeGroup;
    public Transform buttonMusicGroup;
    public Transform buttonSoundGroup;
    public Transform buttonRemoveAdsGroup;
    public Transform buttonAlertsGroup;
    public Transform buttonsAllGroup;
    public Transform loadingScreenGroup;
    public AudioSource clickSound;
    public Transform backgroundImage;
    public Transform foregroundImage;
    public Transform backgroundImageAndroid;

    private bool buttonWasPressed = false;
    private timer buttonPressedTimer = new timer(GlobalSettings.buttonPressedTime);
    private Stack<Transform> buttonsPressed;
    private hidable buttonHomePressed;
    private hidable buttonMusicOff;
    private hidable buttonSoundOff;
    private hidable buttonRecordOff;
    private hidable buttonAlertsOff;
    private hidable buttonLeaderboardPressed;
    private hidable buttonRestoreIapsPressed;
    private hidable loadingScreen;
    private ticker showingLoadingScreenTimer = new ticker(GlobalSettings.loadingScreenTimeout); // 1 minute timeout on loading screen
    private Transform[] allButtons;
    private bool musicOn;
    private bool soundOn;
  private bool alertsOn;
  private bool recordOn;
    private bool musicOff  { get { return !musicOn; } }
    private bool soundOff { get { return !soundOn; } }
    private bool alertsOff { get { return !alertsOn; } }
    private bool recordOff { get { return !recordOn; } }
    private bool showingLoadingScreen = false;
    private bool restoringIapsNow = false;
    public Action<bool> onPlayerAuthenticated;

    /////////////////
    // GUI METHODS //
    /////////////////
    #region GUI METHODS

    void OnEnable()
    {
        GoogleIABManager.queryInventorySucceededEvent += ProductListReceived;
        GoogleIABManager.queryInventoryFailedEvent += ProductListNotReceived;
        Prime31.EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;
        GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessful;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
        onPlayerAuthenticated += OnPlayerAuthenticated;
    }
    void OnDisable()
    {
        GoogleIABManager.queryInventorySucceededEvent -= ProductListReceived;
        GoogleIABManager.queryInventoryFailedEvent -= ProductListNotReceived;
        Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClicked;
        GoogleIABManager.purchaseSucceededEvent -= PurchaseSuccessful;
        GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
        onPlayerAuthenticated -= OnPlayerAuthenticated;
    }
    
    // Use this for initialization
    void Start()
    {
        ServerConfigs.Refresh();
        // hide sea to show android bg
        Helpers.HideItem(backgroundImage);
        Helpers.HideItem(foregroundImage);

        // align all buttons
        HelpUnity.Align(buttonMusicGroup, buttonSoundGroup, Vector3.up);
        HelpUnity.Align(buttonSoundGroup, buttonRemoveAdsGroup, Vector3.up);
        HelpUnity.Align(buttonRemoveAdsGroup, buttonAlertsGroup, Vector3.up);
        Helpers.HideItem(buttonAlertsGroup);
        HelpUnity.MoveY(buttonsAllGroup, shiftOnButtonHideAmnt);
        // hide leaderboard buttons
        foreach (Transform theItem in buttonLeaderboardVisuals)
        {
            Helpers.HideItem(theItem);
        }
        // init vars
        this.musicOn = GlobalSettings.GetMusicEnabled();
        this.soundOn = GlobalSettings.GetSoundEnabled();
    this.recordOn = GlobalSettings.GetRecordingEnabled();
    this.alertsOn = GlobalSettings.GetAlertsEnabled();
        this.buttonHomePressed = new hidable(true, this.buttonHomePressedOverlay);
        this.buttonMusicOff = new hidable(this.musicOn, this.buttonMusicOffOverlay);
        this.buttonSoundOff = new hidable(this.soundOn, this.buttonSoundOffOverlay);
        this.buttonRecordOff = new hidable(this.recordOn, this.buttonRecordOffOverlay);
        this.buttonAlertsOff = new hidable(this.alertsOn, this.buttonAlertsOffOverlay);
        this.buttonLeaderboardPressed = new hidable(true, this.buttonLeaderboardPressedOverlay);
        this.buttonRestoreIapsPressed = new hidable(true, this.buttonRestoreIapsPressedOverlay);
        this.loadingScreen = new hidable(true, this.loadingScreenGroup);
        // were they removed, if so update buttons
        if (GlobalSettings.HasRemovedAds())
        {
            HelpUnity.Align(buttonMusicGroup, buttonSoundGroup, Vector3.up);
            HelpUnity.Align(buttonSoundGroup, buttonRemoveAdsGroup, Vector3.up);
            Helpers.HideItem(buttonRemoveAdsGroup);
            HelpUnity.MoveY(buttonsAllGroup, shiftOnButtonHideAmnt);
        }
        // cache all buttons
        this.allButtons = new Transform[] {this.buttonHome, this.buttonMusic, this.buttonSound, this.buttonAlerts, this.buttonRemoveAds, this.buttonLeaderboard, this.buttonRestoreIaps};
        this.buttonsPressed = new Stack<Transform>();
        // position home button
        Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_LEFT, 1.1f, 1.1f, this.buttonHomeGroup, GetComponent<Camera>());
    }

    // Update is called once per frame
    public void Update()
    {
        // check if we should go to game
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GlobalSettings.soundEnabled)
            {
                clickSound.GetComponent<AudioSource>().Play();
            }
            if (loadingScreen.shown)
            {
                HideLoadingScreen();
            }
            else
            {
                Application.LoadLevel(GlobalSettings.sceneStart);
                return;
            }
        }
        // check if we should unpress any overlay
        if (buttonWasPressed)
        {
            buttonPressedTimer.Update();
            if (buttonPressedTimer.hasElapsed)
            {
                do
                {
                    Transform button = buttonsPressed.Pop();
                    if (button == buttonHome)
                    {
                        DepressHome();
                    }
                    else if (button == buttonLeaderboard)
                    {
                        buttonLeaderboardPressed.Hide();
                    }
                }
                while (buttonsPressed.Count > 0);
                buttonWasPressed = false;
            }
        }
        // check button hits
        Transform buttonHit;
        if (Input.GetMouseButtonDown(0) && Helpers.GetButtonHits(allButtons, out buttonHit))
        {
            if (buttonHit == this.buttonMusic)
            {
                ToggleMusic();
            }
            else if (buttonHit == this.buttonSound)
            {
                ToggleSound();
            }
            else if (buttonHit == this.buttonRemoveAds)
            {
                // perform in app purchase
                loadingScreen.Show();
                GoogleIAB.purchaseProduct(IapManager.iapRemoveAds);
            }
            else if (buttonHit == this.buttonAlerts)
            {
                ToggleAlerts();
            }
            else
            {
                bool buttonPressSucceeded = true;
                if (buttonHit == this.buttonHome)
                {
                    PressHome();
                }
                else if (buttonHit == this.buttonLeaderboard)
                {
                    PressLeaderboard();
                }
                else if (buttonHit == this.buttonRestoreIaps)
                {
                    TryRestoreIaps();
                    buttonPressSucceeded = false;
                }
                else
                {
                    Debug.LogError(HelpProof.ErrorButton(buttonHit));
                }
                if (buttonPressSucceeded)
                {
                    buttonPressedTimer.Reset();
                    buttonWasPressed = true;
                    if (!buttonsPressed.Contains(buttonHit))
                    {
                        buttonsPressed.Push(buttonHit);
                    }
                }
            }
            if (GlobalSettings.soundEnabled)
            {
                clickSound.GetComponent<AudioSource>().Play();
            }
        }
        if (loadingScreen.shown && showingLoadingScreenTimer.tick)
        {
            showingLoadingScreenTimer.Reset();
            HideLoadingScreen();
        }
    }

    void ToggleMusic()
    {
        buttonMusicOff.Toggle();
        musicOn = !musicOn;
        GlobalSettings.SetMusicEnabled(musicOn);
    }

    void ToggleSound()
    {
        buttonSoundOff.Toggle();
        soundOn = !soundOn;
        GlobalSettings.SetSoundEnabled(soundOn);
    }

    void ToggleRecord()
    {
      buttonRecordOff.Toggle();
      recordOn = !recordOn;
      GlobalSettings.SetRecordingEnabled(recordOn);
    }

    void ToggleAlerts()
    {
      buttonAlertsOff.Toggle();
      alertsOn = !alertsOn;
      GlobalSettings.SetAlertsEnabled(alertsOn);
    }

    void PressHome()
    {
        buttonHomePressed.Show();
        Application.LoadLevel(GlobalSettings.sceneStart);
    }

    void PressLeaderboard()
    {
        #if UNITY_ANDROID
        buttonLeaderboardPressed.Show();
        if (!Helpers.HasInternetConnection())
        {
            Helpers.ShowAlert("No Internet", "You must be connected to the Internet to access leaderboard.", hideLoadingScreenButtonText);
        }
        else if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(onPlayerAuthenticated);
        }
        else
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        #endif
    }

    void OnPlayerAuthenticated(bool obj)
    {
        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
    }

    void DepressHome()
    {
        buttonHomePressed.Hide();
    }

    void TryRestoreIaps()
    {
        if (Helpers.HasInternetConnection())
        {
            Debug.Log("SETTINGS DEBUG: sending restore request");
            IapManager.StoreTimeOfLastRequest();
            buttonRestoreIapsPressed.Show();
            loadingScreen.Show();
            restoringIapsNow = true;
            PriceRefreshReceiver.TryRefreshIapPrices(true);
        }
        else
        {
            Helpers.ShowAlert("No Internet", "You must be connected to the Internet to restore In App Purchases.", doNothingButtonText);
        }
    }

    void OnSuccessfulRestore(string productIdentifier)
    {
        if (productIdentifier.ToLowerInvariant().Equals(IapManager.iapRemoveAds.ToLowerInvariant()))
        {
            GlobalSettings.RemoveAds();
            Debug.LogWarning("REMOVED Ads silently from OnSuccessfulRestore function");
        }
        else
        {
            // determine if restoring a frog (only restoreable thing)
            int frogIndex = IapManager.GetRestorableNumberFromProductIdentifier(productIdentifier);
            bool restoringFrog = frogIndex > 0;
            if (restoringFrog)
            {
                Debug.Log(string.Format("SETTINGS DEBUG: silently restoring '{0}'", productIdentifier));
                GlobalSettings.UnlockFrog(frogIndex);
            }
            else
            {
                Debug.LogWarning(string.Format("SETTINGS ERROR: unable to finish restoring non-restorable purchase '{0}'", productIdentifier));
            }
        }
    }

    void OnCancelledRestore()
    {
        Debug.Log("SETTINGS DEBUG: restore cancelled");
        Helpers.ShowAlert("Cancelled", "Restoration cancelled", hideLoadingScreenButtonText);
    }

    void OnFailedRestore(string errorString)
    {
        Debug.Log("SETTINGS DEBUG: restore failed");
        Helpers.ShowAlert("Cancelled", "Restoration failed/cancelled", hideLoadingScreenButtonText);
    }

    void OnSuccesfulRestorationComplete(int? restoredProducts = null)
    {
        if (restoringIapsNow)
        {
            Debug.Log("SETTINGS DEBUG: restore complete");
            string title = "SUCCESS!";
            string message;
            if (restoredProducts != null)
            {
                bool somethingRestored = true;
                if (restoredProducts.Value <= 0)
                {
                    somethingRestored = false;
                    title = "OOPS";
                    message = "There were no previous purchases to restore";
                }
                else if (restoredProducts.Value == 1)
                {
                    message = "Restored 1 previous purchase";
                }
                else
                {
                    message = "Restored " + restoredProducts + " previous purchases";
                }
            }
            else
            {
                message = "All previous purchases restored";
            }
            Helpers.ShowAlert(title, message, hideLoadingScreenButtonText);
            restoringIapsNow = false;
        }
    }

    void OnFailedRestorationConmplete(string errorString)
    {
        if (restoringIapsNow)
        {
            Debug.Log("SETTINGS DEBUG: restore failed");
            Helpers.ShowAlert("OOPS!", string.Format("Unable to finish purchase\n({0})", errorString), hideLoadingScreenButtonText);
            restoringIapsNow = false;
        }
    }

    void AlertButtonClicked(string buttonText)
    {
        if (buttonText.Equals(hideLoadingScreenButtonText))
        {
            HideLoadingScreen();
        }
    }

    void HideLoadingScreen()
    {
        buttonRestoreIapsPressed.Hide();
        loadingScreen.Hide();
        showingLoadingScreenTimer.Reset();
    }



    void ProductListReceived(List<GooglePurchase> products, List<GoogleSkuInfo> productQueries)
    {
        IapManager.StoreRefreshedIaps(products, productQueries);
        int numProducts = products.Count;
        OnSuccesfulRestorationComplete(numProducts);
    }

    void ProductListNotReceived(string errorString)
    {
        OnFailedRestorationConmplete(errorString);
    }

    void PurchaseSuccessful(GooglePurchase purchase)
    {
      string productID = purchase.productId.ToLowerInvariant();
      if(productID.Equals(IapManager.iapRemoveAds.ToLowerInvariant()))
      {
        GlobalSettings.RemoveAds();
        PlayerPrefs.Save();
        Helpers.ShowAlert("Removed Ads", "You have removed ads from the game!", hideLoadingScreenButtonText);
        // force ads to get reloaded
        Application.LoadLevel(5);
      }
    }

    void PurchaseFailed(string result, int response)
    {
        switch (response)
        {
            case -1005 : // RESPONSE_USER_CANCELED
            case 7 : // RESPONSE_ITEM_ALREADY_OWNED
            {
                if(response == -1005)
                {
            Helpers.ShowAlert("Purchase Cancelled", string.Format("Reason: {0}", result), hideLoadingScreenButtonText);
                }
                else // already owned!
                {
                    if(!GlobalSettings.HasRemovedAds())
                    {
                        GlobalSettings.RemoveAds();
                        PlayerPrefs.Save();
            Helpers.ShowAlert("Removed Ads", "You have removed all ads from the game!", hideLoadingScreenButtonText);
                    }
                    Application.LoadLevel(5);
                }
                break;
            }
            default:
                Helpers.ShowAlert("Purchase Failed", hideLoadingScreenButtonText);
                break;
        }
    }

    void PurchaseCancelled(string errorId)
    {
    }
    #endregion
}
