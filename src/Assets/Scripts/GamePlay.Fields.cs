/*
 * Declares the state of the game scene's GamePlay, grouped by concern. The public fields are the
 * serialized ones: the host's GameScene.Build hands them the scene's masters, frog, cop car and
 * platform through Replace, and reparents the UI transforms with Nest so that a child hides with
 * its parent. Any serialized field the scene leaves unassigned keeps the blank placeholder the
 * engine gave it. The private fields hold the run's working state: pools cloned from the masters,
 * the mode flags that steer terrain, movement and death, and the timers the UI animations read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GamePlay : MonoBehaviour {

	#region Scene: player, camera, cop car
	public Transform playerFrog;
	/// <summary>
	/// Static copy of the frog's transform. playerPosition reads this copy rather than playerFrog,
	/// so code without a GamePlay reference can ask where the frog is, but only once the copy has
	/// been assigned.
	/// </summary>
	static Transform playerFrogStatic;
	public static Vector3 playerPosition { get { return playerFrogStatic.position; } }
	PlayerScript thePlayerScript;
	int currentFrogNum;
	Camera mainCamera;
	/// <summary>
	/// GameScene.Build hands this the car's transform after setting the car at (-4, -2.3), with its
	/// bullet sized 0.3 and tagged Bullet.
	/// </summary>
	public Transform copCarGameObject;
	CopCar copCarScriptObject;
	bool copCarDisabled;
	/// <summary>
	/// GameScene.Build detaches this from its parent and puts it at x 3.02531, y 1.45 in world
	/// space.
	/// </summary>
	public Transform startPlatformCity;
	public int targetFrameRate = 60;
	bool initialized;
	bool firstFrameDrawn;
	bool editorPause;
	int unityVersion;
	#endregion

	#region Masters (prefabs) cloned into the pools
	/// <summary>
	/// A bare Transform, unlike the Ground masters below. GameScene.Build makes it a slice scaled 3
	/// wide whose only collider is a Fence child.
	/// </summary>
	public Transform groundCityFenceMaster;
	/// <summary>
	/// In GameScene.Build, plain and RHS buildings get no wall and LHS gets a Wall collider on its
	/// left edge. All three get a collisionPoint 1.3 over the slice, the value catYOffset and
	/// steamYOffset also use.
	/// </summary>
	public Ground groundBuildingSliceMaster;
	public Ground groundBuildingSliceMasterLHS;
	public Ground groundBuildingSliceMasterRHS;
	/// <summary>
	/// The ShortBuildingGround masters are built like the buildings above, but wait 0.5 lower (y
	/// -0.5 against 0).
	/// </summary>
	public Ground shortBuildingSliceMaster;
	public Ground shortBuildingSliceMasterLHS;
	public Ground shortBuildingSliceMasterRHS;
	/// <summary>
	/// Park masters wait at y 0.39. Only the RHS one carries the WallEnd and the tall ParkFence
	/// colliders.
	/// </summary>
	public Ground parkGroundSliceMaster;
	public Ground parkGroundSliceMasterLHS;
	public Ground parkGroundSliceMasterRHS;
	/// <summary>
	/// Lake masters wait at y -3, the same value as waterLevelCity. Only the RHS one carries the
	/// LakePipeSuction and LakeEnd colliders, each 7 high.
	/// </summary>
	public Ground lakeGroundSliceMaster;
	public Ground lakeGroundSliceMasterLHS;
	public Ground lakeGroundSliceMasterRHS;
	public Rafter rafterMaster;
	public Fly flyMaster;
	public Letter letterMaster;
	public Letter miniLetterMaster;
	public Chopper chopperMaster;
	public Steam steamMaster;
	public SteamPipe steamPipeMaster;
	public Boost boostMaster;
	public Fire fireMaster;
	public Cat catMaster;
	public Croc crocMaster;
	public ParkShark parkSharkMaster;
	public Snake snakeMaster;
	public Crab crabMaster;
	public Spider spiderMaster;
	public Squid squidMaster;
	#endregion

	#region Pools, buffers and where each adds next
	/// <summary>
	/// Each pool or buffer here pairs with the count field of the same stem further down. Keep the
	/// pair together when adding a new kind.
	/// </summary>
	Transform[] groundSliceBuffer;
	Platform[] platformBuffer;
	Ground[] groundPool;
	Ground[] groundPoolLHS;
	Ground[] groundPoolRHS;
	Ground[] shortBuildingPool;
	Ground[] shortBuildingPoolLHS;
	Ground[] shortBuildingPoolRHS;
	Ground[] parkGroundPool;
	Ground[] parkGroundPoolLHS;
	Ground[] parkGroundPoolRHS;
	Ground[] lakeGroundPool;
	Ground[] lakeGroundPoolLHS;
	Ground[] lakeGroundPoolRHS;
	Rafter[] rafterPool;
	Cloud[] cloudPool;
	Fly[] flyBuffer;
	Letter[] letterBuffer;
	Chopper[] chopperBuffer;
	Eel[] eelBuffer;
	Spear[] spearBuffer;
	Boost[] boostBuffer;
	Steam[] steamBuffer;
	SteamPipe[] steamPipeBuffer;
	Fire[] fireBuffer;
	Cat[] catBuffer;
	Croc[] crocBuffer;
	ParkShark[] parkSharkBuffer;
	Snake[] snakeBuffer;
	Crab[] crabBuffer;
	Spider[] spiderBuffer;
	Squid[] squidBuffer;

	int addPlatformCount;
	int groundPoolCount;
	int groundPoolLHSCount;
	int groundPoolRHSCount;
	int shortBuildingPoolCount;
	int shortBuildingPoolLHSCount;
	int shortBuildingPoolRHSCount;
	int parkGroundPoolCount;
	int parkGroundPoolLHSCount;
	int parkGroundPoolRHSCount;
	int lakeGroundPoolCount;
	int lakeGroundPoolLHSCount;
	int lakeGroundPoolRHSCount;
	int rafterPoolCount;
	int cloudPoolCount;
	int addFlyCount;
	int addLetterCount;
	int addChopperCount;
	int addEelCount;
	int addSpearCount;
	int addBoostCount;
	int addSteamCount;
	int addSteamPipeCount;
	int addFireCount;
	int addCatCount;
	int addCrocCount;
	int addParkSharkCount;
	int addSnakeCount;
	int addCrabCount;
	int addSpiderCount;
	int addSquidCount;
	#endregion

	#region Terrain: slices, segments, buildings, parks and lakes
	/// <summary>
	/// Not initialized here. The ground masters GameScene.Build makes are 3 wide.
	/// </summary>
	float ground1SliceWidth;
	float lastSliceXPos;
	Transform firstGroundSlice;
	public float offscreenScrollBuffer = 6.5f;
	bool hideGroundYPosNextSlice;
	int segmentsAdded;
	int segmentNextLand;
	int segmentLastLake;
	int currentGroundSegment;
	int groundSegmentsLength;
	bool addingGroundSection;
	/// <summary>
	/// The only terrain mode flag that starts true, while parkMode and lakeMode start false.
	/// </summary>
	bool shortBuildingMode = true;
	bool parkMode;
	bool lakeMode;
	bool addedParkOnceBefore;
	bool hasAddedLakeFirstTime;
	int forceAddLakeCounter;
	int parksInARowCounter;
	int buildingsInARowCounter;
	bool firstPlatformAdded;
	bool lastWasUpDownPlatform;
	bool lastWasDropPlatform;
	bool lastWasChopper;
	bool lastWasParkBoost;
	bool lastWasGroundAdded;
	bool lastWasTallBuilding;
	bool lastWasCrab;
	bool lastLandWasBlank;
	bool altTreeToggle;
	bool addedDoubleBoostBefore;
	bool lastSteamAddedWasSecret;
	int normalPipeCounter;

	//offsets of what stands on the ground slices
	public float catYOffset = 1.3f;
	public float catYOffsetShortBuilding = 1.3f;
	public float steamYOffset = 1.3f;
	public float steamYOffsetShortBuilding = 1.3f;
	public float snakeYOffset = -1.6f;
	public float spiderYOffset = -0.2f;
	public float parkFireYOffset = -1.6f;
	public float boostYOffset = -2.2f;
	public float crabYOffset = -2.1f;
	public float crocYOffset = 2.6f;
	public float squidYOffset = 0.5f;
	#endregion

	#region Movement: jump, parachute, flap, swim
	Vector3 moveVelocity;
	float gravityForce;
	float chuteGravityForce;
	public float flyingChuteGravityForce = 2.5f;
	bool firstJump = true;
	bool jumping;
	bool falling;
	bool jumpTriggeredByBoost;
	bool jumpTriggeredByPipeExit;
	bool lockedToMovingPlatform;
	bool chuteOpen;
	bool chuteTimerElapsed;
	float chuteTimer;
	int activatedParachuteCount;
	bool hasParachuteStartFrame;
	bool flappyMode;
	bool flapOn;
	bool flapOnStart;
	bool firstFlap;
	bool flapSoundPlayed;
	bool instantFlapping;
	bool hasFlapFrame;
	bool jumpingFrameAfterFlap;
	bool sittingFrameAfterFlap;
	float flapTime;
	float flappyTimer;
	bool hasSwimFrame;
	float swimKickForceMultiplier;
	float swimKickTimer;
	public float swimKickDelay = 0.3f;
	bool flyMagnetMode;
	public float minFlyMagnetDistance = 2.5f;
	bool polyMode;
	#endregion

	#region Death and game over
	bool hitDeadlyObject;
	bool hitFence;
	bool waitingForGameOver;
	bool gameOverMode;
	string deathCause;
	PlayerScript.PlayerAnimation currentDeathFrame;
	/// <summary>
	/// Two z depths for the dead frog: 1.0 normally and 0.8 when it dies underwater.
	/// </summary>
	public float playerFrogZDepthDead = 1.0f;
	public float playerFrogZDepthDeadUnderwater = 0.8f;
	float restartTimer;
	public float restartDelay = 1.5f;
	/// <summary>
	/// TriggerExplosion flings at most as many pieces as the array holds (4 by default). Piece i
	/// gets x speed ±2.5 × (1 + i/2) and y speed 7, so four pieces leave at -2.5, 2.5, -5 and 5.
	/// Gravity 22 stops their rise after about 0.32 s, and all are hidden after 1 s.
	/// </summary>
	public ArmourExploder armourExploder;
	#endregion

	#region Lake, pipes and the secret room
	/// <summary>
	/// Matches the y at which GameScene.Build parks the lake masters (-3).
	/// </summary>
	public float waterLevelCity = -3f;
	float waterLevel;
	public float waterSinkVelocity = -1.5f;
	public float waterXDrag = 2f;
	bool playerInPark;
	bool playerInLakeTerrain;
	bool playerInLakeWater;
	/// <summary>
	/// Always the negation of playerInLakeWater. It is computed, not stored, so it cannot drift
	/// from the field.
	/// </summary>
	bool playerNotInLakeWater { get { return !playerInLakeWater; } }
	bool prevPlayerInLakeWaterValue;
	public Transform waterSplashEmitter;
	ParticleSystem splashParticles;

	bool lakePipeExitMode;
	LakePipeExitState currentPipeExitState;
	Transform theHitSuction;
	Vector3 suckingIntoLakePipeDestinationPosition;
	float frogDistanceFromPipeEntrance;
	float distanceSuctionStart;
	float scaledSuction;
	float suctionMin;
	public float suctionSpeed = 6f;
	public float lakePipeEjectYVelocity = 12f;

	public Transform buildingInsideTeleportMarker;
	public Transform buildingInsideExitPipe;
	public Transform insideGemCollect;
	bool insideBuilding;
	bool cameraSwitchedToInsideBuilding;
	bool teleportedOnceAlready;
	bool fallingDownEntryPipe;
	bool suckingUpExitPipe;
	bool shootingOutExitPipe;
	SteamPipe lastHitEntrancePipe;
	Vector3 buildingExitTeleportToPoint;
	Vector3 buildingExitCameraPoint;
	float insideTeleportTimer;
	public float insideTeleportDelay = 0.5f;
	float shootingOutPipeTimer;
	public float shootingOutPipeDelay = 0.5f;
	float suckingUpExitPipeTimer;
	public float suckingUpExitPipeDelay = 0.5f;
	public float suckingUpExitPipeVelocity = 4f;

	//flies in the secret room, flyArray[y,x]: 1 is a fly
	int[,] flyArray1 = new int[,] {
		{ 1, 1, 1, 1, 1, 1 },
		{ 0, 0, 0, 0, 0, 0 },
		{ 1, 1, 1, 1, 1, 1 } };
	int[,] flyArray2 = new int[,] {
		{ 0, 0, 1, 1, 0, 0 },
		{ 0, 1, 1, 1, 1, 0 },
		{ 1, 1, 1, 1, 1, 1 } };
	int[,] flyArray3 = new int[,] {
		{ 1, 0, 1, 0, 1, 0 },
		{ 0, 1, 0, 1, 0, 1 },
		{ 1, 0, 1, 0, 1, 0 } };
	#endregion

	#region Camera
	float mainCameraYPos;
	float normalCameraYPos;
	float panDownCameraYPos;
	float panDownLakeCameraYPos;
	public float panDownCameraYOffset = 1f;
	public float panDownLakeCameraYOffset = 3f;
	public float cameraPanSpeed = 2f;
	/// <summary>
	/// With the scene's orthographic size 3, this view spans y -21.5 to -15.5. It takes in the exit
	/// pipe (-20.5), the gem collect (-19.5) and the floor's top (-20.9). The teleport marker at
	/// -15 is just above it.
	/// </summary>
	public float insideBUildingCameraYPos = -18.5f;
	#endregion

	#region Background: day, night and the party
	public Transform backgroundCityDay;
	public Transform backgroundCityNight;
	public Transform backgroundCityDayAndroid;
	public Transform backgroundCityNightAndroid;
	public Transform foregroundCityDay;
	public Transform foregroundCityNight;
	/// <summary>
	/// These three arrays share a first dimension of 2. Resize them together if a backplane is
	/// added.
	/// </summary>
	Transform[] currentBackground = new Transform[2];
	BackgroundAnimator[] currentBackgroundAnimator = new BackgroundAnimator[2];
	float[,] currentBackplaneStartingPosition = new float[2, 2];
	public float backplaneWidth = 13.9f;
	public float backgroundScrollSpeed = 0.2f;
	public float foregroundScrollSpeed = 0.5f;
	float startPlayerPosX;
	float lastPlayerPosX;
	/// <summary>
	/// Static, like the scores below: it belongs to the class, not to the GamePlay instance a scene
	/// load creates.
	/// </summary>
	static bool isCurrentlyNight;
	/// <summary>
	/// Always the negation of isCurrentlyNight.
	/// </summary>
	static bool isCurrentlyDay { get { return !isCurrentlyNight; } }
	public PartyAnimator partyAnimator;
	#endregion

	#region Score, HOPPY letters and gems
	/// <summary>
	/// Static, so the value is shared by every GamePlay instance rather than held per instance.
	/// </summary>
	static int currentScore;
	static int bestScore;
	stringedInt currentScoreString;
	stringedInt bestScoreString;
	bool newBestScore;
	public Transform scoreText;
	public Transform scoreTextShadow;
	public Transform bestScoreText;
	public Transform bestScoreTextShadow;
	TextMesh scoreTextMesh;
	TextMesh scoreTextShadowMesh;
	TextMesh bestScoreTextMesh;
	TextMesh bestScoreTextShadowMesh;
	public Transform flyScoreIcon;

	Letter.LetterChar[] word1Array;
	Letter.LetterChar[] currentWordArray;
	bool[] currentWordArrayFound;
	Letter[] miniLetters;
	int wordLetterIndexCurrent;
	int lastLetterScore;
	bool allHoppyLettersCollected;
	bool lettersFlashOn;
	float lettersFlashTimer;
	public float lettersFlashDelay = 0.15f;

	public Transform gemIcon;
	public Transform gemIconSmall;
	Transform duplicateGemIconSmallParent;
	public float gemSmallIconGap = 0.3f;
	bool showingBigGemIcon;
	int gemsEarnedThisGame;
	public Transform giftIcon;
	bool showingGiftCollection;
	float giftCollectTimer;
	public float giftCollectDelay = 1f;
	#endregion

	#region Buttons and tips
	public Transform pauseButton;
	bool pauseMenuMode;
	bool pauseMusicMode;
	bool buttonDown;
	float buttonDownTimer;
	/// <summary>
	/// Private with an initializer, so Unity does not serialize it and the inspector cannot tune
	/// it, unlike the public delays. Changing it means editing the code. tipFlashDelay below is the
	/// same.
	/// </summary>
	float buttonDownDelay = 0.2f;
	/// <summary>
	/// The pressed colour halves each RGB channel and keeps alpha at 1. A button tinted with it
	/// shows at half brightness.
	/// </summary>
	Color buttonUpColor = new Color(1, 1, 1, 1);
	Color buttonDownColor = new Color(0.5f, 0.5f, 0.5f, 1);
	bool disableButtonsForAds;
	float disableButtonsForAdsTimer;
	public float disableButtonsForAdsDelay = 1f;

	public Transform parachuteTutorialFrame1;
	public Transform parachuteTutorialFrame2;
	bool hasShownParachuteTutorial;
	bool forceParachuteTutorialMode;
	bool startParachuteDelayCounter;
	float turnOffParachuteExtraDelayCounter;
	float tutorialParachuteExtraDelay;
	bool animateParachuteToggle;
	float parachuteAnimationDelayCounter;
	public float parachuteAnimationDelay = 0.3f;

	public Transform popupTip;
	public Transform popupTipFinger;
	bool tipVisible;
	bool tipFlashOn;
	int tipFlashCount;
	public int tipFlashMaxCount = 3;
	float tipFlashTimer;
	float tipFlashDelay = 0.5f;
	public float tipFlashDelayOn = 0.5f;
	public float tipFlashDelayOff = 0.3f;
	#endregion

	#region Game over screen and its notification buttons
	public Transform gameOverParent;
	public Transform gameOverButtonsGroup;
	Vector3 gameOverButtonsPosDefault;
	public Transform gameOverOkButton;
	public Transform gameOverMenuButton;
	public Transform gameOverShopButton;
	public Transform gameOverShopButtonGroup;
	public Transform gameOverShopButtonFrog;
	public Transform gameOverShareSnapButton;
	public Transform gameOverLeaderboardButtonAndroid;
	public Transform gameOverScore3DText;
	public Transform gameOverScore3DTextShadow;
	public Transform gameOverBestScore3DText;
	public Transform gameOverBestScore3DTextShadow;
	public Transform gameOverScoreFrog;
	public Transform gameOverScoreFrogTongue;
	public Material sittingFrogRgbMaterial;
	const float frogPixelSize = 0.008886f;
	public Transform shopCounterEndgameMenu;
	public Transform shopCounterPopupMenu;
	Action<bool> onSubmittedScore;
	Action<bool> onPlayerAuthenticated;
	bool clickedShare;

	public Transform freeGiftButtonFrame1;
	public Transform freeGiftButtonFrame2;
	public Transform freeGiftInfoLabel;
	public Transform timeToFreeGiftNotificationText;
	public Transform earnFliesForAdButtonFrame1;
	public Transform earnFliesForAdButtonFrame2;
	public Transform fliesEarnedInfoLabel;
	public Transform fliesEarnedText;
	public Transform rateAppButtonFrame1;
	public Transform rateAppButtonFrame2;
	public Transform flyJackpotExplosionParticles;
	bool notificationFreeGiftButtonShown;
	bool notificationEarnFliesButtonShown;
	bool notificationFliesEarnedButtonShown;
	bool notificationRateAppButtonShown;
	bool notificationButtonsFrameOnOff;
	float notificationButtonsAnimationDelayCounter;
	public float notificationButtonsAnimationDelay = 0.5f;
	#endregion

	#region Popups
	public Transform popupGroup;
	Popup currentPopup;
	/// <summary>
	/// True for any popup value other than Popup.None.
	/// </summary>
	bool showingPopup { get { return currentPopup != Popup.None; } }
	sequence popupBackground;
	sequence popupTitle;
	sequence popupImage;
	sequence popupButtons;
	public Transform popupBackgroundNormal;
	public Transform popupBackgroundPauseMenu;
	public Transform popupBackgroundSale;
	public Transform popupTitleHowTo;
	public Transform popupTitleSecret;
	public Transform popupTitlePaused;
	public TextMesh popupTitleText;
	public Transform popupImageParachute;
	public Transform popupImageChopper;
	public Transform popupImageCat;
	public Transform popupImagePodium;
	public Transform popupImagePodiumFrog;
	public TextMesh popupTextLarge;
	public TextMesh popupTextMystery;
	public TextMesh popupTextDescription;
	/// <summary>
	/// The \n is a line break in the TextMesh. The host's screen listing prints it as a literal
	/// backslash-n.
	/// </summary>
	public string popupTextParachute = "TAP IN THE AIR\nTO OPEN YOUR PARACHUTE";
	public string popupTextChopper = "TAP IN THE AIR TO FLOAT\nOVER THE CHOPPERS";
	public string popupTextCat = "WATCH OUT FOR\nTHE CATS";
	public Transform popupButtonOk;
	public Transform popupButtonX;
	public Transform popupButtonBuy;
	public TextMesh popupButtonBuyText;
	public TextMesh popupButtonBuyTextShadow;
	public TextMesh popupTextSale;
	Vector2 popupButtonBuyPositions;
	public float popupButtonBuyNoSavingPos = -0.3f;

	//buying the frog on sale
	public Transform popupIapLoadingScreen;
	bool showingLoadingScreen;
	ticker showingLoadingScreenTimer = new ticker(GlobalSettings.loadingScreenTimeout); // 1 minute timeout on loading screen
	const string hideLoadingScreenButtonText = "Done";
	/// <summary>
	/// Nullable, so having no frog pending is distinct from frog number 0.
	/// </summary>
	int? frogNumToPurchase;
	string purchaseIdentifier;
	#endregion

	#region Mystery frogs
	/// <summary>
	/// These are public and tunable in the inspector. The offset fields below carry the default
	/// numbers 39 and 42 in their names, and those names do not follow if skinnyNumber or
	/// xenoNumber change.
	/// </summary>
	public int skinnyNumber = 39;
	public int xenoNumber = 42;
	public int teleNumber = 48;
	public int partyNumber = 57;
	public int scubaNumber = 59;
	public int scoreNeededToSeeXeno = 10;
	/// <summary>
	/// Starts empty. mysteryFrogTriggers has no initializer and stays null until assigned.
	/// </summary>
	Dictionary<int, MysteryData> mysteryFrogTriggerShowChances = new Dictionary<int, MysteryData>();
	Dictionary<Transform, int> mysteryFrogTriggers;
	/// <summary>
	/// GameScene.Build detaches the skinny and UFO triggers and parks them at x -50. It puts the
	/// party trigger among the party animator's windows and gives it a renderer.
	/// </summary>
	public Transform mysterySkinnyTrigger;
	public Transform mysteryUfoGroupTrigger;
	public Transform mysteryPartyTrigger;
	/// <summary>
	/// GameScene.Build nests both frames under mysteryUfoGroupTrigger, so hiding the group hides
	/// them.
	/// </summary>
	public Transform[] mysteryUfoFrameTransforms = new Transform[2];
	sequence mysteryUfoFrames;
	ticker mysteryUfoFrameTimer = new ticker(0.1f);
	ticker mysteryUfoShownTimer = new ticker(3f);
	public float mysteryTrigger39XOffset = 1f;
	public float mysteryTrigger39YOffset = 0.5f;
	public float mysteryTrigger42YOffset = 3f;
	bool showingScubaInCroc;
	List<int> achievementLogSharkNumberTracker = new List<int>();
	#endregion

	#region Sounds
	public Transform soundMusicCity;
	Transform soundMusic;
	public Transform soundClick;
	public Transform soundJump;
	public Transform soundSwimKick;
	public Transform soundWaterSplash;
	public Transform soundTurtleJump;
	public Transform soundSteam;
	public Transform soundDropDownPipe;
	public Transform soundCollectLetter;
	public Transform soundHoppyLettersComplete;
	public Transform soundCatFight;
	public Transform soundSharkCrunch;
	public Transform soundCarDoor;
	public Transform soundPurchased;
	#endregion

	#region Screen capture and video
	public Transform recordButtonUp;
	public Transform recordButtonDown;
	bool startedRecordMode;
	float recordButtonDownTimer;
	bool recordedVideo;
	bool everyplayMetaDataSet;
	bool takenGameOverScreenshot;
	bool capturedOnceAlready;
	bool finishedCapture;
	Texture2D texCaptureScreen;
	Vector3 frogDeathScreenPos;
	int croppedCaptureWidth;
	int croppedCaptureHeight;
	public Transform capturedScreenTransform;
	/// <summary>
	/// Begin(v) shows the overlay and raises its alpha at 2 per second from min(v, 1), using
	/// smoothDeltaTime. From 0 it is full after 0.5 s, and from 0.5 after 0.25 s. The overlay is
	/// hidden again whenever the component is enabled.
	/// </summary>
	public CaptureOverlay captureOverlay;
	#endregion
}
