/*
 * Runs the main menu scene. Start refreshes settings, ads and store data, places the buttons, and
 * builds the animated decorations. Update then polls for a Play Games sign-out, quits on Escape,
 * and sends each tap to a scene load, the leaderboard, or the mystery-frog popup. Only one
 * decoration is active at a time: MoveNextItem picks it, and UpdateMovingMenuItems calls
 * MoveNextItem again when that item reports it is done. Chopper audio fades in and out through the
 * ChopperAudioState machine, scaled against the volume captured in Start.
 */
using UnityEngine;
using System;
using GooglePlayGames;

public class StartScene : MonoBehaviour
{
    // GENERAL

    bool hasShownInterstitial;
    float curInterstitialCheckTime = 1;

    const bool debugAll = false;
    const bool debugMoving = false;    
    const bool debugPopup = false;

    /// <summary>
    /// Passed to GlobalSettings.GetCurrentFrogOffset in Start, and half of the returned offset
    /// moves the shop's sitting frog down.
    /// </summary>
    const float frogPixelSize = 0.008886f;


    // MOVING ITEMS

    const int numberOfMovingItems = 4;
    const int extraNeonChances = 1;
    /// <summary>
    /// Timings and brightness levels given to the flickerer built for titleNeon in Start.
    /// </summary>
    const float neonFlickerOffTime = 0.1f;
    const float neonFlickerOnTime = 0.2f;
    const float neonBrightnessFlickeredOff = 0.75f;
    const float neonBrightnessFlickeredOn = 0.95f;
    const float chopperFadeAudioTime = 1;
    /// <summary>
    /// The chopper and snake settings go to peaker by position in Start; the snake call passes no
    /// hover amount.
    /// </summary>
    const float chopperHoveringTime = 2;
    const float chopperFrameTime = 0.1f;
    const float chopperTurningTime = 0.05f;
    const float chopperVelocity = 0.75f;
    const float chopperHoverAmmount = 0.01f;
    const float chopperXBound = 0.5f;
    /// <summary>
    /// Chance given to randChance; MoveNextItem rolls it on each snake turn except the very first
    /// move.
    /// </summary>
    const float snakeGreenChance = 0.15f;
    const float snakeStaringTime = 4.0f;
    const float snakeFrameTime = 0.25f;
    const float snakeTurningTime = 0.15f;
    const float snakeVelocity = 0.25f;
    const float snakeXBound = 0.8f;
    /// <summary>
    /// Negative so the bar first moves down. The sign flips at each bound, and reaching the upper
    /// bound ends the girder turn. At 0.05 units/s the 0.21 span between bounds takes 4.2 s each
    /// way.
    /// </summary>
    float girderYVelocity = -0.05f;
    float girderLowerBound = -0.34f;
    float girderUpperBound = -0.13f;

    /// <summary>
    /// MoveNextItem casts integers to this enum and clamps any index of 4 or more to 3
    /// (MOVING_NEON), so the order of values matters.
    /// </summary>
    public enum MovingItem
    {
        MOVING_CHOPPER,
        MOVING_GIRDER,
        MOVING_SNAKE,
        MOVING_NEON,
        MOVING_CAT,
        MOVING_SPIDER
    }

    public Transform titleNeon;
    public Transform startButton;
    public Transform startButtonCity;
    public Transform shopButton;
    public Transform shopButtonFrog;
    public Transform shopCounterButton;
    public Transform settingsButton;
    public Material sittingFrogRgbMaterial;
    public Transform leaderboardButton;
    public Transform musicCreditsButton;
    public Transform loadingText;
    public Transform freeGiftButtonFrame1;
    public Transform freeGiftButtonFrame2;
    public Transform freeGiftButtonParent;
    public Transform girderTopMarkerTransform;
    public Transform girderBarTransform;
    public Material lineMaterial;
    public Transform chopperTransform;
    public Transform snakeTransform;
    public Transform snakeButton;
    public Transform backgroundImageTransform;

    public Renderer[] chopperEnteringFrames = new Renderer[2];
    public Renderer[] chopperEnteringToForwardFrames = new Renderer[2];
    public Renderer[] chopperForwardFrames = new Renderer[2];
    public Renderer[] chopperForwardToExitingFrames = new Renderer[2];
    public Renderer[] chopperExitingFrames = new Renderer[2];
    public Transform chopperStartPositionsGroup;
    public Renderer[] snakeEnteringFrames = new Renderer[2];
    public Renderer[] snakeEnteringToForwardFrames = new Renderer[2];
    public Renderer[] snakeForwardFrames = new Renderer[2];
    public Renderer[] snakeForwardToExitingFrames = new Renderer[2];
    public Renderer[] snakeExitingFrames = new Renderer[2];
    public Transform snakeStartPositionsGroup;
    public Texture snakeTextureDefault;
    public Texture snakeTextureAlternate;

    public Transform popupGroup;
    public Transform popupButton;
    public TextMesh popupText;
    public TextMesh popupSmallText;
    public Renderer popupImageMysteryFrog;

    public AudioSource clickSound;
    public AudioSource mysteryFrogUnlockedSound;
    public AudioSource neonSound;
    public AudioSource chopperSound;

    /// <summary>
    /// Start runs after OnEnable, so by the time Start passes this delegate to Authenticate it
    /// already includes OnPlayerAuthenticated.
    /// </summary>
    public Action<bool> onPlayerAuthenticated;

    /// <summary>
    /// Seconds between tapping the start button and loading the main scene, so the pressed tint and
    /// click can show first.
    /// </summary>
    float buttonPressedDelay = 0.4f;
    float buttonPressedTimer;
    /// <summary>
    /// Seconds a pressed button stays darkened before Update calls ButtonUpAllButtons.
    /// </summary>
    float buttonDownDelay = 0.2f;
    float buttonDownTimer;
    bool buttonDown;
    Color buttonUpColor = new Color(1, 1, 1, 1);
    Color buttonDownColor = new Color(0.5f, 0.5f, 0.5f, 1);
    /// <summary>
    /// True for first-time players; makes the first MoveNextItem pick the chopper.
    /// </summary>
    bool forceChopperFirst;
    peaker chopper;
    peaker snake;
    randChance snakeIsGreen;
    /// <summary>
    /// True only while the current snake turn uses the alternate texture; it gates the snakeButton
    /// tap in Update.
    /// </summary>
    bool greenSnakeShown;
    /// <summary>
    /// Full chopper volume read from the AudioSource in Start; SetChopperVolume scales fades
    /// against it.
    /// </summary>
    float chopperVolumeFull;
    /// <summary>
    /// One 0.5 s timer shared by fade-in and fade-out.
    /// </summary>
    ticker chopperAudioFadeTimer = new ticker(0.5f);
    flickerer neon;
    /// <summary>
    /// Frog number unlocked by tapping the green snake.
    /// </summary>
    const int medusaFrogNum = 31;

    /// <summary>
    /// Seconds between swaps of the two free-gift frames.
    /// </summary>
    float freeGiftButtonAnimationDelay = 0.3f;
    float freeGiftButtonAnimationDelayCounter;
    bool freeGiftButtonFrameOnOff;

    /// <summary>
    /// Set by the start button; Update then counts buttonPressedDelay before loading the main
    /// scene.
    /// </summary>
    bool doLoadIngame;

    LineRenderer girderLine;
    Color c1 = new Color(0.3f, 0.2f, 0.2f, 1);
    Color c2 = new Color(0.3f, 0.2f, 0.2f, 1);
    ChopperAudioState chopperAudioState;
    bool popupIsShown;
    hidable popup;

    bool allowChartboostWaterfall;

    #region Moving Mechanism
    /// <summary>
    /// Chooses which moving item comes next.
    /// </summary>
    randIndex movingItemIndex;
    MovingItem currentMovingItem;
    #endregion

    /// <summary>
    /// Applies the same fixed world x positions without any device check, and keeps each button's y
    /// and z.
    /// </summary>
    void ArrangeMenuButtonsBasedOnDevice()
    {
        Vector3 shopPos = shopButton.transform.position;
        Vector3 shopCounterPos = shopCounterButton.transform.position;
        Vector3 shopFrogPos = shopButtonFrog.transform.position;

        shopPos.x = -0.466352f;
        shopCounterPos.x = -0.26807f;
        shopFrogPos.x = -0.467815f;

        shopButton.transform.position = new Vector3(shopPos.x, shopPos.y, shopPos.z);
        shopCounterButton.transform.position = new Vector3(shopCounterPos.x, shopCounterPos.y, shopCounterPos.z);
        shopButtonFrog.transform.position = new Vector3(shopFrogPos.x, shopFrogPos.y, shopFrogPos.z);

        Vector3 leaderBoardPos = leaderboardButton.transform.position;
        leaderBoardPos.x = 0.0441369f;

        leaderboardButton.transform.position = new Vector3(leaderBoardPos.x, leaderBoardPos.y, leaderBoardPos.z);

        Vector3 settingPos = settingsButton.transform.position;
        settingPos.x = 0.551905f;

        settingsButton.transform.position = new Vector3(settingPos.x, settingPos.y, settingPos.z);
    }

    /// <summary>
    /// Order matters: settings are refreshed before they are read, and the peakers, snakeIsGreen
    /// and chopperVolumeFull must exist before MoveNextItem first uses them.
    /// </summary>
    void Start()
    {
        ServerConfigs.Refresh();
        GlobalSettings.RefreshSettings();

        AdHelper.Initialise();
        AdHelper.LoadInterstisial();
        TryRefreshIaps();        

        // Signs in automatically only if the stored preference allows it and no session is already
        // active.
        if (GlobalSettings.GetAutoGamePlayServicesLogin() && !GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()) {
            GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(onPlayerAuthenticated);
        }

        ArrangeMenuButtonsBasedOnDevice();

        Helpers.LoadTextureNativePNG("MENU_BACKGROUND", backgroundImageTransform.GetComponent<Renderer>().material);

        forceChopperFirst = GlobalSettings.IsFirstTimePlayer();

        snakeIsGreen = new randChance(snakeGreenChance);
        chopper = new peaker(chopperTransform,
            chopperEnteringFrames, chopperEnteringToForwardFrames, chopperForwardFrames, chopperForwardToExitingFrames, chopperExitingFrames,
            chopperStartPositionsGroup, chopperXBound, chopperHoveringTime, chopperTurningTime, chopperFrameTime, chopperVelocity, chopperHoverAmmount);
        snake = new peaker(snakeTransform,
            snakeEnteringFrames, snakeEnteringToForwardFrames, snakeForwardFrames, snakeForwardToExitingFrames, snakeExitingFrames,
            snakeStartPositionsGroup, snakeXBound, snakeStaringTime, snakeTurningTime, snakeFrameTime, snakeVelocity);
        snake.Retexture(snakeTextureDefault, true);
        neon = new flickerer(titleNeon, neonFlickerOffTime, neonFlickerOnTime, neonBrightnessFlickeredOff, neonBrightnessFlickeredOn);
        neon.soundEnabled = GlobalSettings.soundEnabled;
        neon.soundFlicker = neonSound;

        if (forceChopperFirst)
        {
            // Pins the chopper's next position to 0 for first-time players, alongside the forced
            // first pick in MoveNextItem.
            chopper.ForceNextPositionTo(0);
        }

        chopperVolumeFull = chopperSound.volume;


        // Built with the value of MOVING_SPIDER, 5.
        movingItemIndex = new randIndex((int)MovingItem.MOVING_SPIDER);

        // On this first call firstMove is true, so the green-snake roll is never made.
        MoveNextItem();

        popup = new hidable(true, popupGroup);

        Helpers.HideItem(loadingText);


        // FREE GIFTS
        Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_RIGHT, 0.29f, 0.46f, freeGiftButtonFrame1, GetComponent<Camera>());
        Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_RIGHT, 0.29f, 0.46f, freeGiftButtonFrame2, GetComponent<Camera>());

        // Both frames start hidden; frame 1 shows only if a gift is waiting after CheckForGift has
        // run.
        Helpers.HideItem(freeGiftButtonFrame1);
        Helpers.HideItem(freeGiftButtonFrame2);

        GiftRewardScheduler.CheckForGift();

        if (GlobalSettings.HasFreeGift())
        {
            Helpers.ShowItem(freeGiftButtonFrame1);
        }

        Debug.Log("GIRDER LINE INIT HERE");
        // The girder line is added at runtime. It runs from the top marker to 0.025 above the bar,
        // with z 0.1 less than the bar's; UpdateMovingMenuItems repeats these two positions each
        // frame during the girder turn.
        girderLine = gameObject.AddComponent<LineRenderer>();
        girderLine.material = lineMaterial;
        girderLine.SetWidth(0.013f, 0.013f);
        girderLine.SetVertexCount(2);
        girderLine.SetColors(c1, c2);
        girderLine.SetPosition(0, new Vector3(girderTopMarkerTransform.position.x, girderTopMarkerTransform.position.y, girderBarTransform.position.z - 0.1f));
        girderLine.SetPosition(1, new Vector3(girderBarTransform.position.x, girderBarTransform.position.y + 0.025f, girderBarTransform.position.z - 0.1f));

        // The share link follows the store the IAPs use.
        if (IapManager.IsUsingAmazonStore) {
            GlobalSettings.shareMessageLink = GlobalSettings.amazonRateAppUrl;
        } else {
            GlobalSettings.shareMessageLink = GlobalSettings.googlePlayRateAppUrl;
        }

        Debug.Log("START in Menu here");
        // The shop counter badge shows only when a new frog is affordable and at least one game
        // has been played.
        if (GlobalSettings.CanAffordNewFrog() && GlobalSettings.GetNumberOfGamesPlayed() > 0) {
            Helpers.ShowItem(shopCounterButton);
        } else {
            Helpers.HideItem(shopCounterButton);
        }

        GlobalSettings.SetSittingFrogMaterialOn(shopButtonFrog, sittingFrogRgbMaterial);

        // Example: an offset of 0.02 moves the frog by -0.01 on y.
        float frogOffset = GlobalSettings.GetCurrentFrogOffset(frogPixelSize);
        HelpUnity.MoveY(shopButtonFrog, frogOffset * -0.5f);
    }
    

    /// <summary>
    /// OnDisable removes the three subscriptions made here.
    /// </summary>
    void OnEnable()
    {
        AdHelper.RegisterCallbacks();
        GoogleIAB.init(GlobalSettings.GoogleIABKey);
        GoogleIABManager.billingSupportedEvent += BillingSupportedEventHandler;
        onPlayerAuthenticated += OnPlayerAuthenticated;
    }

    void OnDisable()
    { 
        AdHelper.DeregisterCallbacks();
        GoogleIABManager.billingSupportedEvent -= BillingSupportedEventHandler;
        onPlayerAuthenticated -= OnPlayerAuthenticated;
    }


    /// <summary>
    /// Ignores the flag and asks the platform directly. On success it turns on logout polling in
    /// Update and keeps auto-login on; on failure it turns auto-login off, so Start will not try
    /// again next time.
    /// </summary>
    void OnPlayerAuthenticated(bool flag) {
        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()) {
            wasLoggedIntoGameCenterThisSession = true;
            GlobalSettings.SetAutoGamePlayServicesLogin(true);
        } else {
            GlobalSettings.SetAutoGamePlayServicesLogin(false);
        }
    }

    void BillingSupportedEventHandler() {
        Debug.Log("Google IAP Billing Supported.");
    }

    void PlayHavenContentRequestFailedEvent(string placementID, string error) {
    }

    /// <summary>
    /// Darkens the button, starts the release timer that Update checks, and plays the click when
    /// sound is on.
    /// </summary>
    void ButtonDown(Transform theButton) {
        theButton.GetComponent<Renderer>().material.color = buttonDownColor;
        buttonDown = true;

        if (GlobalSettings.soundEnabled) {
            clickSound.Play();
        }
    }

    /// <summary>
    /// Restores the tint of startButtonCity and leaderboardButton and clears the hold timer.
    /// </summary>
    void ButtonUpAllButtons() {
        startButtonCity.GetComponent<Renderer>().material.color = buttonUpColor;
        leaderboardButton.GetComponent<Renderer>().material.color = buttonUpColor;
        buttonDownTimer = 0;
    }


    bool createdBanner = false;
    void CreateBanner() {
        // Makes repeated calls do nothing.
        if (createdBanner) return;
        createdBanner = true;
    }

    bool wasLoggedIntoGameCenterThisSession;
    float checkLogoutTimer;
    float checkLogoutDelay = 2;
    /// <summary>
    /// Returns true when this session was signed in but no longer is, and clears auto-login. The
    /// session flag is not cleared, so every later poll returns true again.
    /// </summary>
    public bool CheckIfHasLoggedOutOfGameCenter()
    {
        if (wasLoggedIntoGameCenterThisSession && !GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()) {
            GlobalSettings.SetAutoGamePlayServicesLogin(false);
            return true;
        }

        return false;
    }

    public bool initFlurry = true;
    
    void Update()
    {
        // GAMECENTER
        if (wasLoggedIntoGameCenterThisSession) {
            // Polls about every 2 s, not every frame.
            checkLogoutTimer += Time.deltaTime;
            if (checkLogoutTimer > checkLogoutDelay) {
                checkLogoutTimer = 0;
                CheckIfHasLoggedOutOfGameCenter();
            }
        }
        // /GAMECENTER

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is the Android back key; it quits the app from the menu.
            Application.Quit();
        }

        // BUTTON LOAD LEVEL DEALY
        if (doLoadIngame)
        {
            // doLoadIngame is never reset, so once the 0.4 s pass the main scene loads.
            buttonPressedTimer += Time.smoothDeltaTime;
            if (buttonPressedTimer > buttonPressedDelay)
            {
                Debug.Log("LOADING LEVEL 2: Here");
                DestroyBannerAd();
                Application.LoadLevel(GlobalSettings.sceneMain);
            }
        }

        // CHECK IF BUTTON NEEDS TO BE RELEASEED
        if (buttonDown)
        {
            // Releases the pressed look after 0.2 s.
            buttonDownTimer += Time.smoothDeltaTime;
            if (buttonDownTimer >= buttonDownDelay)
            {
                buttonDown = false;
                buttonDownTimer = 0;
                ButtonUpAllButtons();
            }
        }

        // CHECK IF BUTTON CLICKED
        if (Input.GetMouseButtonDown(0))
        {
            // The else-if chain handles at most one button per tap, in this order.
            if (Helpers.CheckButtonHit(startButtonCity))
            {
                ButtonDown(startButtonCity);

                // Loading is deferred to the doLoadIngame timer above, unlike the shop and
                // settings branches, which load at once.
                Helpers.ShowItem(loadingText);
                doLoadIngame = true;
            }
            else if (Helpers.CheckButtonHit(shopButton))
            {
                ButtonDown(shopButton);

                Helpers.ShowItem(loadingText);
                DestroyBannerAd();
                Application.LoadLevel(GlobalSettings.sceneShop);
            }
            else if (Helpers.CheckButtonHit(settingsButton))
            {
                ButtonDown(settingsButton);

                Helpers.ShowItem(loadingText);
                DestroyBannerAd();
                Application.LoadLevel(GlobalSettings.sceneSettings);
            }           
            else if (Helpers.CheckButtonHit(leaderboardButton))
            {
                ButtonDown(leaderboardButton);

                // With no connection the player sees an alert. If not signed in, the tap only
                // starts sign-in and the leaderboard waits for a later tap. Otherwise the
                // leaderboard opens.
                if (!Helpers.HasInternetConnection())
                {
                    Prime31.EtceteraAndroid.showAlert("No Internet", "You must be connected to the Internet to access leaderboard.", "Done");
                }
                else if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(onPlayerAuthenticated);
                }
                else
                {
                    PlayGamesPlatform.Instance.ShowLeaderboardUI();
                }
            }
            else if (Helpers.CheckButtonHit(musicCreditsButton))
            {
                Application.OpenURL(GlobalSettings.musicCreditsURL);
            }
            else if (Helpers.CheckButtonHit(freeGiftButtonFrame1) || Helpers.CheckButtonHit(freeGiftButtonFrame2))
            {
                // Both frames are marked pressed because either one may be the visible frame.
                ButtonDown(freeGiftButtonFrame1);
                ButtonDown(freeGiftButtonFrame2);

                if (GlobalSettings.soundEnabled)
                {
                    clickSound.Play();
                }

                // Tells the gift scene to come back to this menu.
                GlobalSettings.redirectToMainMenuAfterGiftScene = true;

                DestroyBannerAd();
                Application.LoadLevel(GlobalSettings.sceneGift);
            }
            else if (Helpers.CheckButtonHit(snakeButton) && greenSnakeShown)
            {
                // Cleared first, so each green appearance can unlock only once. When the frog is
                // already owned, the return also skips the flicker and item updates for this
                // frame.
                greenSnakeShown = false;
                if (GlobalSettings.IsFrogOwned(medusaFrogNum))
                {
                    return;
                }
                ShowMysteryUnlockedPopup(medusaFrogNum);
            }
            else if (Helpers.CheckButtonHit(popupButton) && popupIsShown)
            {
                // The popup button responds only while the popup is shown.
                if (GlobalSettings.soundEnabled)
                {
                    clickSound.Play();
                }
                HideMysteryUnlockedPopup();
            }
            
        }

        FlickerFreeGiftButtons();

        UpdateMovingMenuItems();
    }

    /// <summary>
    /// Asks for IAP data only when online and when IapManager says a refresh is due. It stores the
    /// request time before querying, so calls within the refresh period are skipped.
    /// </summary>
    void TryRefreshIaps()
    {
        if (Helpers.HasInternetConnection())
        {
            if (IapManager.TimeToRefresh())
            {
                IapManager.StoreTimeOfLastRequest();

                var informationToGet = IapManager.GetAllIapProductIdentifiers();
                Debug.Log(string.Format("SHOP DEBUG: requesting refresh of {0} IAPs", informationToGet.Length));
                GoogleIAB.queryInventory(informationToGet);
            }
            else
            {
                Debug.Log(string.Format("SHOP DEBUG: decided not to refresh IAPs as they were already refreshed within the last {0} minutes", IapManager.iapRefreshPeriodMin));
            }
            
        }
        else
        {
            Debug.Log("SHOP DEBUG: unable to request refresh of IAPs as no Internet Connection");
        }
    }


    /// <summary>
    /// The girder is moved here directly. The chopper, snake and neon are only polled for
    /// completion. Girder trace: the bar falls until y &lt; -0.34, is clamped and reversed, then
    /// rises until y &gt; -0.13, where it is clamped and reversed again and the next item is
    /// chosen.
    /// </summary>
    void UpdateMovingMenuItems()
    {
        switch (currentMovingItem)
        {
            case MovingItem.MOVING_GIRDER:
                girderBarTransform.position = new Vector3(girderBarTransform.position.x, girderBarTransform.position.y + girderYVelocity * Time.smoothDeltaTime, girderBarTransform.position.z);
                girderLine.SetPosition(0, new Vector3(girderTopMarkerTransform.position.x, girderTopMarkerTransform.position.y, girderBarTransform.position.z - 0.1f));
                girderLine.SetPosition(1, new Vector3(girderBarTransform.position.x, girderBarTransform.position.y + 0.025f, girderBarTransform.position.z - 0.1f));

                if (girderBarTransform.position.y < girderLowerBound)
                {
                    girderBarTransform.position = new Vector3(girderBarTransform.position.x, girderLowerBound, girderBarTransform.position.z);
                    girderYVelocity *= -1;
                }
                else if (girderBarTransform.position.y > girderUpperBound)
                {
                    girderBarTransform.position = new Vector3(girderBarTransform.position.x, girderUpperBound, girderBarTransform.position.z);
                    girderYVelocity *= -1;
                    MoveNextItem();
                }
                break;
            case MovingItem.MOVING_CHOPPER:
                if (chopper.isFinishedPeaking)
                {
                    MoveNextItem();
                }
                break;
            case MovingItem.MOVING_SNAKE:
                if (snake.isFinishedPeaking)
                {
                    MoveNextItem();
                }
                break;
            case MovingItem.MOVING_NEON:
                if (neon.isFinishedFlickering)
                {
                    MoveNextItem();
                }
                break;
            default:
                break;
        }

        // Runs whenever audio is not Muted, even after another item takes over, so a fade-out can
        // finish.
        if (GlobalSettings.soundEnabled)
        {
            if (chopperAudioState != ChopperAudioState.Muted)
            {
                UpdateChopperAudio();
            }
        }
    }

    bool firstMove = true;
    /// <summary>
    /// Example: if the index yields 5, the clamp makes it 3, which is MOVING_NEON.
    /// </summary>
    void MoveNextItem()
    {
        int i;
        if (forceChopperFirst && firstMove)
        {
            // Only on the very first move, and only for first-time players.
            i = movingItemIndex.ForcedTo((int)MovingItem.MOVING_CHOPPER);
        }
        else
        {
            i = movingItemIndex.next;
        }
        if (i >= numberOfMovingItems) { i = numberOfMovingItems - 1; }
        currentMovingItem = (MovingItem)i;


        if (GlobalSettings.soundEnabled)
        {
            // Fade-in starts only when the chopper is picked; fade-out starts only if its sound is
            // still playing.
            if (currentMovingItem == MovingItem.MOVING_CHOPPER)
            {
                chopperAudioState = ChopperAudioState.StartFadingIn;
            }
            else if (chopperSound.isPlaying)
            {
                chopperAudioState = ChopperAudioState.StartFadingOut;
            }
        }

        // Short-circuit order means the chance is rolled only on snake turns after the first move,
        // and the frog-owned check runs only after a successful roll.
        if (currentMovingItem == MovingItem.MOVING_SNAKE && !firstMove && snakeIsGreen.roll && !GlobalSettings.IsFrogOwned(medusaFrogNum))
        {
            snake.RetextureThisPeak(snakeTextureAlternate, snakeTextureDefault, true);
            greenSnakeShown = true;
        }
        else
        {
            greenSnakeShown = false;
        }

        firstMove = false;
    }

    /// <summary>
    /// Usual cycle is Muted → StartFadingIn → FadingIn → Normal, then StartFadingOut → FadingOut →
    /// Muted.
    /// </summary>
    enum ChopperAudioState
    {
        Muted,
        StartFadingIn,
        FadingIn,
        Normal,
        StartFadingOut,
        FadingOut
    }

    /// <summary>
    /// Each Start state only moves on to the next state, so play or fade begins one frame later.
    /// FadingIn ramps volume by percentElapsed, and FadingOut by percentLeft, until the shared
    /// timer ticks. Normal and Muted do nothing.
    /// </summary>
    void UpdateChopperAudio()
    {
        if (!GlobalSettings.soundEnabled)
        {
            return;
        }
        

        switch (chopperAudioState)
        {
            case ChopperAudioState.StartFadingIn:
                if (GlobalSettings.soundEnabled)
                {
                    chopperSound.Play();
                }
                chopperAudioState = ChopperAudioState.FadingIn;
                break;
            case ChopperAudioState.FadingIn:
                if (chopperAudioFadeTimer.tick)
                {
                    chopperAudioState = ChopperAudioState.Normal;
                    SetChopperVolume(1);
                }
                else
                {
                    SetChopperVolume(chopperAudioFadeTimer.percentElapsed);
                }
                break;
            case ChopperAudioState.StartFadingOut:
                chopperAudioState = ChopperAudioState.FadingOut;
                break;
            case ChopperAudioState.FadingOut:
                if (chopperAudioFadeTimer.tick)
                {
                    SetChopperVolume(0);
                    chopperSound.Stop();
                    chopperAudioState = ChopperAudioState.Muted;
                }
                else
                {
                    SetChopperVolume(chopperAudioFadeTimer.percentLeft);
                }
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Values ≤ 0 become 0, and values ≥ 1 give chopperVolumeFull exactly; for example, -0.2 gives
    /// 0 and 1.3 gives full. The volume is written only when it changes.
    /// </summary>
    void SetChopperVolume(float volumePercent)
    {
        if (!GlobalSettings.soundEnabled)
        {
            return;
        }

        if (volumePercent <= 0)
        {
            volumePercent = 0;
        }
        float newVol = volumePercent < 1 ? HelpMath.FromPercent(volumePercent, chopperVolumeFull) : chopperVolumeFull;
        if (chopperSound.volume != newVol)
        {
            chopperSound.volume = newVol; // set sound
        }
    }

    /// <summary>
    /// Does nothing without a pending gift. Trace: with the flag starting false, the first swap at
    /// 0.3 s shows frame 1 again, and the first visible change to frame 2 comes at 0.6 s.
    /// </summary>
    void FlickerFreeGiftButtons()
    {
        if (!GlobalSettings.HasFreeGift())
        {
            return;
        }

        freeGiftButtonAnimationDelayCounter += Time.smoothDeltaTime;
        if (freeGiftButtonAnimationDelayCounter > freeGiftButtonAnimationDelay)
        {
            freeGiftButtonAnimationDelayCounter = 0;
            Helpers.HideItem(freeGiftButtonFrame1);
            Helpers.HideItem(freeGiftButtonFrame2);
            if (freeGiftButtonFrameOnOff)
            {
                Helpers.ShowItem(freeGiftButtonFrame2);
            }
            else
            {
                Helpers.ShowItem(freeGiftButtonFrame1);
            }
            freeGiftButtonFrameOnOff = !freeGiftButtonFrameOnOff;
        }
    }

    /// <summary>
    /// The unlock sound plays even when the frog is already owned; the early return only skips the
    /// unlock and the popup.
    /// </summary>
    void ShowMysteryUnlockedPopup(int unlockedMysteryFrogNum) {

        if (GlobalSettings.soundEnabled) {
            mysteryFrogUnlockedSound.Play();
        }

        if (GlobalSettings.IsFrogOwned(unlockedMysteryFrogNum))
        {
            return;
        }


        // The unlock is saved before the popup text is filled; setting popupIsShown enables the
        // popup button in Update.
        GlobalSettings.UnlockMysteryFrog(unlockedMysteryFrogNum);
        string unlockedFrogName = GlobalSettings.GetFrogName(unlockedMysteryFrogNum);
        string unlockedText = GlobalSettings.GetMysteryFrogUnlockedText(unlockedMysteryFrogNum);

        GlobalSettings.SetSittingFrogMaterialOn(popupImageMysteryFrog, sittingFrogRgbMaterial, unlockedMysteryFrogNum);
        popup.Show();

        popupText.text = unlockedFrogName;
        popupSmallText.text = unlockedText;
        popupIsShown = true;
    }

    void HideMysteryUnlockedPopup() {
        popup.Hide();
        popupIsShown = false;
    }

    void DestroyBannerAd()
    {
    }

    void OnDestroy()
    {
    }
}
