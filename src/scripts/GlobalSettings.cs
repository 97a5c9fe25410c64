/*
 * Keeps the game's shared state in static members of a MonoBehaviour: build-time switches and
 * constants, tuning values, and thin wrappers that store progress, currency, flags and settings in
 * PlayerPrefs. RefreshServerParameters overwrites the tuning fields with values that ServerConfigs
 * reads back from PlayerPrefs under fixed keys. Frog data starts as comma- and bar-separated
 * strings. GetFrogAttrs splits these into one FrogAttrs per frog number and caches the array in
 * frogAttrs, which the ownership, offset, purchase and name methods then read or update. Per-frog
 * abilities, sounds and visuals come from small static tables searched by frog number. Price, sale
 * or order strings refreshed after that cache exists take effect only once GetFrogAttrs is called
 * with forceRefresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalSettings : MonoBehaviour
{
	//debug mode
	public const bool adDebugMode = false;
	public const bool debugServer = false;
	public const bool forceNight = false;
	public const bool debugFrogSaleOffers = false;
	public const bool skipCloudServer = false;
	public const bool useDebugConfig = false;
	public const bool debugParkAndLakeMode = false;
	//constants
	public const string version = "1.2.7";
	/// <summary>
	/// RefreshServerParameters uses this as the PlayerPrefs key for frogOrdersText. Changing it
	/// means a value stored under the old key is no longer read, and the built-in order stays until
	/// a value arrives under the new key.
	/// </summary>
	public const string frogOrdersTextName = "frogOrdersTextV13";
	public const bool hideInvalid = true;
	public const bool hideUnordered = true;
	/// <summary>
	/// Joined with version to form the key that HasRefreshedThisVersion checks, giving
	/// "refreshedFor1.2.7" here. A new version string therefore starts in the not-yet-refreshed
	/// state.
	/// </summary>
	public const string refreshedThisVersionSuffix = "refreshedFor";
	/// <summary>
	/// This appears only in the out-of-range log text of GetFrogAttrs. The range check itself
	/// compares against frogsTotal.
	/// </summary>
	private const int lastFrogNum = 63;
	/// <summary>
	/// Sets the length of every per-frog array built in this class, including the FrogAttrs cache
	/// and both offset caches. Frog numbers run from 0 to frogsTotal minus one, and data-string
	/// entries past that index are never read.
	/// </summary>
	public const int frogsTotal = 64;
	public const int packsTotal = 6;
	public const int packTypes = 2; //fly and gem
	public const int flyPacksTotal = 5;
	public const int gemPacksTotal = 3;
	public const int sceneSplash = 0;
	public const int sceneStart = 1;
	public const int sceneMain = 2;
	public const int sceneShop = 3;
	public const int sceneGift = 4;
	public const int sceneSettings = 5;
	/// <summary>
	/// Separates entries in the name, price, offset, order, sale and gift-interval strings.
	/// textSplitterAlt separates frogInfoText entries, and textSplitterSub separates the fields
	/// inside one info entry.
	/// </summary>
	public const char textSplitter = ',';
	public const char textSplitterAlt = '|';
	public const char textSplitterSub = '/';
	public const string textBoldingTags = "[]";
	/// <summary>
	/// Splits one sale entry into frog number and price. For example, "7=3G" puts frog 7 on sale
	/// for 3 gems, using the same price notation as frogPricesText.
	/// </summary>
	public const char saleTextSplitter = '=';
	public const string hoppyPurchasedIndex = "PF";
	public const string hoppyCityPurchasedIndex = "CPF";
	public const string hoppyCurrentIndex = "CF";
	public const string hoppyCityCurrentIndex = "CCF";
	/// <summary>
	/// ParseFrogPrice treats a trailing G as a gem price. Any M anywhere in an entry marks a
	/// mystery price, and that check runs first.
	/// </summary>
	public const string gemPriceSymbol = "G";
	public const string mysteryPriceSymbol = "M";
	public const string mysteryPriceString = "";
	
	public const string remoteSettingsText = "";

	//settings constants
	public const string gamesPlayedKey = "TIMESPL";

	//common time constants
	public const float buttonPressedTime = 0.1f;
	public const float tooltipShowTime = 2f;
	public const float loadingScreenTimeout = 60f;

	//static variables
	public static bool[] purchasedFrogStatus;
	/// <summary>
	/// These three properties can only be written through the Set/Get pairs in the settings region,
	/// and each of those also writes or reads PlayerPrefs.
	/// </summary>
	public static bool alertsEnabled { get; private set;}
	public static bool recordingEnabled { get; private set;}
	public static int recordingQuality { get; private set;}
	/// <summary>
	/// Derived from playerDead, so only that field needs to be set.
	/// </summary>
	public static bool playerAlive { get { return !playerDead;}}
	/// <summary>
	/// These two are mirrored from PlayerPrefs by their Set/Get methods. PlaySFX reads soundEnabled
	/// directly, so assigning the field without SetSoundEnabled changes playback for the session
	/// but not the stored setting.
	/// </summary>
	public static bool soundEnabled = true;
	public static bool musicEnabled = true;
	
	public static float timeLastChartboostAdd = -9999f;
	public static float minimumChartboostInterval = 120f;
	
	public static string CHARTBOOST_AD_PAUSEDLEVEL = "CBLocationPause";
	public static string CHARTBOOST_AD_GAMEOVERLEVEL = "CBLocationLevelComplete";
	public static string CHARTBOOST_AD_MAINMENU = "CBLocationMainMenu";

	public static string FUSE_EARN_FLIES_AD_ZONE_ID = "RewardFlyAdZone";
	public static bool fuseVideoAdEarnFliesCacheAvailable = false;
	public static int chopperIntroductionMinimumBestScore = 15;
	
	public static string GoogleIABKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	//set by global settings
	public static int numberOfFrogsToPurchase = 9;
	public static int currentSelectedFrog = 0;
	
	public static bool diedByChopperLastGame = false;
	public static bool diedByEelLastGame = false;
	public static bool diedByCatLastGame = false;
	public static bool playerDead = false;
	
	public static bool redirectToMainMenuAfterGiftScene = false;
	
	public static bool checkForAdmobInterstitial = false;
	public static string adMobInterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
	public static string adMobBannerID = "YOUR_ADMOB_BANNER_ID";
	
	public const string unlockMysteryFrogTextEnd = "you unlocked";
	
	//iap constants
	private static string iapFlyPackProductIdValuesSeparatedString =
	"HF2IAPFLIES1=5000|"+		
	"HF2IAPFLIES2=15000|"+	
	"HF2IAPFLIES5=30000|"+
	"HF2IAPFLIES7=60000|"+
	"HF2IAPFLIES10=100000";
	
	/// <summary>
	/// Both pack strings hold ProductId=amount entries separated by '|'. RefreshServerParameters
	/// can replace either one, and the getters return whatever value is current at the time of the
	/// call.
	/// </summary>
	private static string iapGemPackProductIdValuesSeparatedString =
	"HF2IAPGEM3=15|"+
	"HF2IAPGEM7=60|"+
	"HF2IAPGEM15=180";
	
	private static string iapRemoveAdsID = "HF2IAPREMOVEADS";

	// saved/restored from server
	public static string GetIapFlyPackString()
	{
		return iapFlyPackProductIdValuesSeparatedString;
	}
	
	public static string GetIapGemPackString()
	{
		return iapGemPackProductIdValuesSeparatedString;
	}
	
	/// <summary>
	/// Returns the comma list of frog numbers offered for direct purchase. The field is private and
	/// no method assigns it, so this is always its initializer value.
	/// </summary>
	public static string GetIapSaleFrogString()
	{
		return inGameDirectPurchaseFrogsString;
	}

	public static bool fuseEnabled = false;

	public static bool hasTurtle = false;
	public static bool redirectToShopCantAffordTurtle = false;
	public static string freeGiftNotificationMsg = "Claim your free gift!";
	/// <summary>
	/// Calls the four getters only for their side effect of copying stored values into the static
	/// fields. Recording quality is not part of this refresh; it updates only when
	/// GetRecordingQuality runs.
	/// </summary>
	public static void RefreshSettings()
	{
		GetMusicEnabled();
		GetSoundEnabled();
		GetAlertsEnabled();
		GetRecordingEnabled();
	}
	
	/// <summary>
	/// The transform must carry an AudioSource; otherwise GetComponent returns null and Play
	/// throws. While soundEnabled is false nothing is played and the component is not looked up.
	/// </summary>
	public static void PlaySFX(Transform audioTransform)
	{
		if(GlobalSettings.soundEnabled)
			audioTransform.GetComponent<AudioSource>().Play();
	}
	
	//input Json cloud config settings
	public static bool interstitialOnStartFirstLoad = true;
	public static float interstitialOnStartLoadWait = 1f;
	
	//Input parameters from server
	public static void RefreshServerParameters()
	{
		// Each ServerConfigs call receives the field's current value plus a key, so that value is
		// what ServerConfigs gets as the fallback. Calling this method again passes in the result
		// of the previous call.
		minutesBetweenServerRefresh = ServerConfigs.GetIntFromPlayerPrefs(minutesBetweenServerRefresh, "minutesBetweenServerRefresh");
		interstitialOnStartFirstLoad = ServerConfigs.GetBoolFromPlayerPrefs(interstitialOnStartFirstLoad, "interstitialOnStartFirstLoad");
		interstitialOnStartLoadWait = ServerConfigs.GetFloatFromPlayerPrefs(interstitialOnStartLoadWait, "interstitialOnStartLoadWait");
		
		addLakeChanceBeginnerMode = ServerConfigs.GetIntFromPlayerPrefs(addLakeChanceBeginnerMode, "addLakeChanceBeginnerMode");
		addLakeChanceMediumMode = ServerConfigs.GetIntFromPlayerPrefs(addLakeChanceMediumMode, "addLakeChanceMediumMode");
		forceAddLakeMax = ServerConfigs.GetIntFromPlayerPrefs(forceAddLakeMax, "forceAddLakeMax");
		globalForceAddLakeMax = ServerConfigs.GetIntFromPlayerPrefs(globalForceAddLakeMax, "globalForceAddLakeMax");
		
		mediumDifficultyScore = ServerConfigs.GetIntFromPlayerPrefs(mediumDifficultyScore, "mediumDifficultyScore");
		hardDifficultyScore = ServerConfigs.GetIntFromPlayerPrefs(hardDifficultyScore, "hardDifficultyScore");
		segmentsBeforeLandStarts = ServerConfigs.GetIntFromPlayerPrefs(segmentsBeforeLandStarts, "segmentsBeforeLandStarts");
		
		fliesBetweenLettersEasy = ServerConfigs.GetIntFromPlayerPrefs(fliesBetweenLettersEasy, "fliesBetweenLettersEasy");
		fliesBetweenLettersMedium = ServerConfigs.GetIntFromPlayerPrefs(fliesBetweenLettersMedium, "fliesBetweenLettersMedium");
		fliesBetweenLettersHard = ServerConfigs.GetIntFromPlayerPrefs(fliesBetweenLettersHard, "fliesBetweenLettersHard");
		
		chanceOfSecretPipeOneInX = ServerConfigs.GetIntFromPlayerPrefs(chanceOfSecretPipeOneInX, "chanceOfSecretPipeOneInX");
		
		scoreBeforeSecretPipes = ServerConfigs.GetIntFromPlayerPrefs(scoreBeforeSecretPipes, "scoreBeforeSecretPipes");
		chopperIntroductionMinimumBestScore = ServerConfigs.GetIntFromPlayerPrefs(chopperIntroductionMinimumBestScore, "chopperIntroductionMinimumBestScore");
		scoreNeededToStartShapeshifting = ServerConfigs.GetIntFromPlayerPrefs(scoreNeededToStartShapeshifting, "scoreNeededToStartShapeshifting");
		scoreNeededPerShapeshift = ServerConfigs.GetIntFromPlayerPrefs(scoreNeededPerShapeshift, "scoreNeededPerShapeshift");
		
		frogPricesText = ServerConfigs.GetStringFromPlayerPrefs(frogPricesText, "frogPricesText");
		// Unlike the lines around it, this key comes from the frogOrdersTextName constant rather
		// than a literal matching the field name.
		frogOrdersText = ServerConfigs.GetStringFromPlayerPrefs(frogOrdersText, frogOrdersTextName);
		frogSalePricesText = ServerConfigs.GetStringFromPlayerPrefs(frogSalePricesText, "frogSalePricesText");
		newFrogsShown = ServerConfigs.GetBoolFromPlayerPrefs(newFrogsShown, "newFrogsShown");
		newFrogsStartAtNumber = ServerConfigs.GetIntFromPlayerPrefs(newFrogsStartAtNumber, "newFrogsStartAtNumber");
		startFlyCount = ServerConfigs.GetIntFromPlayerPrefs(startFlyCount, "startFlyCount");
		startGemCount = ServerConfigs.GetIntFromPlayerPrefs(startGemCount, "startGemCount");
		iapFlyPackProductIdValuesSeparatedString = ServerConfigs.GetStringFromPlayerPrefs(iapFlyPackProductIdValuesSeparatedString, "iapFlyPackProductIdValuesSeparatedString");
		iapGemPackProductIdValuesSeparatedString = ServerConfigs.GetStringFromPlayerPrefs(iapGemPackProductIdValuesSeparatedString, "iapGemPackProductIdValuesSeparatedString");
		IapManager.iapRequestTimeout = ServerConfigs.GetIntFromPlayerPrefs(IapManager.iapRequestTimeout, "iapRequestTimeout");
		IapManager.iapRefreshPeriodMin = ServerConfigs.GetIntFromPlayerPrefs(IapManager.iapRefreshPeriodMin, "iapRefreshPeriodMin");
		
		//Do after iap constants imported
		IapManager.OnRefreshServerParameters();
		
		// For these four, the fallback values come from this class's fields of the same names,
		// while the results are written to FrogSaleOfferManager.
		FrogSaleOfferManager.inGameDirectPurchasesEnabled = ServerConfigs.GetBoolFromPlayerPrefs(inGameDirectPurchasesEnabled, "inGameDirectPurchasesEnabled");
		FrogSaleOfferManager.gamesBeforeFirstFrogSaleOffer = ServerConfigs.GetIntFromPlayerPrefs(gamesBeforeFirstFrogSaleOffer, "gamesBeforeFirstFrogSaleOffer");
		FrogSaleOfferManager.gamesBetweenFrogSaleOffersMin = ServerConfigs.GetIntFromPlayerPrefs(gamesBetweenFrogSaleOffersMin, "gamesBetweenFrogSaleOffersMin");
		FrogSaleOfferManager.gamesBetweenFrogSaleOffersMax = ServerConfigs.GetIntFromPlayerPrefs(gamesBetweenFrogSaleOffersMax, "gamesBetweenFrogSaleOffersMax");
		
		enableRateAppFlyPurchase = ServerConfigs.GetIntFromPlayerPrefs(enableRateAppFlyPurchase, "enableRateAppFlyPurchase");
		
		drawPrizeChanceToWinGemPercent = ServerConfigs.GetFloatFromPlayerPrefs(drawPrizeChanceToWinGemPercent, "drawPrizeChanceToWinGemPercent");
		drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMin = ServerConfigs.GetIntFromPlayerPrefs(drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMin, "drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMin");
		drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMax = ServerConfigs.GetIntFromPlayerPrefs(drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMax, "drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMax");
		drawPrizeGemRewardAmount = ServerConfigs.GetIntFromPlayerPrefs(drawPrizeGemRewardAmount, "drawPrizeGemRewardAmount");
		drawPrizeFliesRewardPercentCeiling1 = ServerConfigs.GetFloatFromPlayerPrefs(drawPrizeFliesRewardPercentCeiling1, "drawPrizeFliesRewardPercentCeiling1");
		drawPrizeFliesRewardPercentCeiling2 = ServerConfigs.GetFloatFromPlayerPrefs(drawPrizeFliesRewardPercentCeiling2, "drawPrizeFliesRewardPercentCeiling2");
		drawPrizeFliesRewardPercentCeiling3 = ServerConfigs.GetFloatFromPlayerPrefs(drawPrizeFliesRewardPercentCeiling3, "drawPrizeFliesRewardPercentCeiling3");
		drawPrizeFliesRewardPercentCeiling4 = ServerConfigs.GetFloatFromPlayerPrefs(drawPrizeFliesRewardPercentCeiling4, "drawPrizeFliesRewardPercentCeiling4");
		drawPrizeFliesRewardPercentCeiling5 = ServerConfigs.GetFloatFromPlayerPrefs(drawPrizeFliesRewardPercentCeiling5, "drawPrizeFliesRewardPercentCeiling5");
		drawPrizeFliesRewardAmount1 = ServerConfigs.GetIntFromPlayerPrefs(drawPrizeFliesRewardAmount1, "drawPrizeFliesRewardAmount1");
		drawPrizeFliesRewardAmount2 = ServerConfigs.GetIntFromPlayerPrefs(drawPrizeFliesRewardAmount2, "drawPrizeFliesRewardAmount2");
		drawPrizeFliesRewardAmount3 = ServerConfigs.GetIntFromPlayerPrefs(drawPrizeFliesRewardAmount3, "drawPrizeFliesRewardAmount3");
		drawPrizeFliesRewardAmount4 = ServerConfigs.GetIntFromPlayerPrefs(drawPrizeFliesRewardAmount4, "drawPrizeFliesRewardAmount4");
		drawPrizeFliesRewardAmount5 = ServerConfigs.GetIntFromPlayerPrefs(drawPrizeFliesRewardAmount5, "drawPrizeFliesRewardAmount5");
		drawPrizeWinGemOnFirstOpen = ServerConfigs.GetBoolFromPlayerPrefs(drawPrizeWinGemOnFirstOpen, "drawPrizeWinGemOnFirstOpen");
		
		freeGiftAfterIntervalMins = ServerConfigs.GetStringFromPlayerPrefs(freeGiftAfterIntervalMins, "freeGiftAfterIntervalMins");
		freeGiftGamesPlayedBeforeShowRangeSecs = ServerConfigs.GetIntFromPlayerPrefs(freeGiftGamesPlayedBeforeShowRangeSecs, "freeGiftGamesPlayedBeforeShowRangeSecs");
		freeGiftGamesPlayedBeforeShowRangeMins = ServerConfigs.GetIntFromPlayerPrefs(freeGiftGamesPlayedBeforeShowRangeMins, "freeGiftGamesPlayedBeforeShowRangeMins");
		freeGiftGamesPlayedBeforeShowRangeHours = ServerConfigs.GetIntFromPlayerPrefs(freeGiftGamesPlayedBeforeShowRangeHours, "freeGiftGamesPlayedBeforeShowRangeHours");
		freeGiftAlwaysShowTimeToGift = ServerConfigs.GetBoolFromPlayerPrefs(freeGiftAlwaysShowTimeToGift, "freeGiftAlwaysShowTimeToGift");
		freeGiftNeverShowTimeToGift = ServerConfigs.GetBoolFromPlayerPrefs(freeGiftNeverShowTimeToGift, "freeGiftNeverShowTimeToGift");
		
		shareMessageLink = ServerConfigs.GetStringFromPlayerPrefs(shareMessageLink, "shareMessageLink");
		
		shareMessageTwitterLink = ServerConfigs.GetStringFromPlayerPrefs(shareMessageTwitterLink, "shareMessageTwitterLink");
		
		numberOfGamesBeforeRateAppOffer = ServerConfigs.GetIntFromPlayerPrefs(numberOfGamesBeforeRateAppOffer, "numberOfGamesBeforeRateAppOffer");
		
		gamesBeforeInterstitialsGameOver = ServerConfigs.GetIntFromPlayerPrefs(gamesBeforeInterstitialsGameOver, "gamesBeforeInterstitialsGameOver");
		gamesBeforeInterstitialsGameOverFirstTimeUser = ServerConfigs.GetIntFromPlayerPrefs(gamesBeforeInterstitialsGameOverFirstTimeUser, "gamesBeforeInterstitialsGameOverFirstTimeUser");
		showAdmobInterstitialAdsGameOver = ServerConfigs.GetBoolFromPlayerPrefs(showAdmobInterstitialAdsGameOver, "showAdmobInterstitialAdsGameOver");
		includePlayHavenInWaterfall = ServerConfigs.GetBoolFromPlayerPrefs(includePlayHavenInWaterfall, "includePlayHavenInWaterfall");
		includePlayHavenInWaterfallGameOver = ServerConfigs.GetBoolFromPlayerPrefs(includePlayHavenInWaterfallGameOver, "includePlayHavenInWaterfallGameOver");
		includeChartboostInWaterfall = ServerConfigs.GetBoolFromPlayerPrefs(includeChartboostInWaterfall, "includeChartboostInWaterfall");
		includeChartboostInWaterfallGameOver = ServerConfigs.GetBoolFromPlayerPrefs(includeChartboostInWaterfallGameOver, "includeChartboostInWaterfallGameOver");
		showAdmobBannerAds = ServerConfigs.GetBoolFromPlayerPrefs(showAdmobBannerAds, "showAdmobBannerAds");
		showAdmobInterstitialAds = ServerConfigs.GetBoolFromPlayerPrefs(showAdmobInterstitialAds, "showAdmobInterstitialAds");
		showAdmobBannerAdsGameOver = ServerConfigs.GetBoolFromPlayerPrefs(showAdmobBannerAdsGameOver, "showAdmobBannerAdsGameOver");
		admobUseSmartBanners = ServerConfigs.GetBoolFromPlayerPrefs(admobUseSmartBanners, "admobUseSmartBanners");
		
		earnFlyForAdsAmount = ServerConfigs.GetIntFromPlayerPrefs(earnFlyForAdsAmount, "earnFlyForAdsAmount");
		// For this line and the next two, the stored key does not match the field name. When
		// matching incoming data, go by the key string.
		gamesBeforeVideoAdOffer = ServerConfigs.GetIntFromPlayerPrefs(gamesBeforeVideoAdOffer, "gamesBeforeCacheVideoAds");
		minGamesBetweenOffers = ServerConfigs.GetIntFromPlayerPrefs(minGamesBetweenOffers, "earnFlyNumberOfGamesBetweenOffersMin");
		VideoSharingManager.videoSharingEnabled = ServerConfigs.GetBoolFromPlayerPrefs(VideoSharingManager.videoSharingEnabled, "everyplayEnabled");
		gamesBeforeShowVideoRecordButton = ServerConfigs.GetIntFromPlayerPrefs(gamesBeforeShowVideoRecordButton, "gamesBeforeShowVideoRecordButton");
		highQualityMemoryMinimum = ServerConfigs.GetIntFromPlayerPrefs(highQualityMemoryMinimum, "highQualityMemoryMinimum");
		lowQualityMemoryMinimum = ServerConfigs.GetIntFromPlayerPrefs(lowQualityMemoryMinimum, "lowQualityMemoryMinimum");
		gamesBeforeRedirectToShop = ServerConfigs.GetIntFromPlayerPrefs(gamesBeforeRedirectToShop, "gamesBeforeRedirectToShop");
		rewardVideosWatchedForMysteryCharacter = ServerConfigs.GetIntFromPlayerPrefs(rewardVideosWatchedForMysteryCharacter, "rewardVideosWatchedForMysteryCharacter");
		
		Debug.Log ("REFRESHED SERVER PARAMS: GlobalSettings.HasRemovedAds:"+HasRemovedAds());
	}
	
	//Server parameters
	public static string frogNamesText = HelpString.Concat(new string[] {
		"Hoppy,",
		"Worka,Slick,Jock,Fuzz,Morph,Belle,Wicka,Troy,BLANK,H300,",
		"Floppy,Jawsy,Labby,Peggy,Sneaky,Bonie,Omega,H200,BLANK,Ninji,",
		"Stega,Momma,Fozby,Frank,Count,Luna,Drake,Marki,Angela,Lucy,",
		"Medusa,Hopfrey,Midas,Fighta,Brent,BLANK,BLANK,Crosser,Skinny,Cleo,",
		"BLANK,Xeno,Cthulu,Zommy,Cleo,Jase,Mobby,Tele,Luke,Steel,",
		"Coral,Frost,Whip,Chase,King,Hunter,Party,Puppy,Scuba,Sia,",
		"Snowy,Santa,Prezzy"
	});
	
	/// <summary>
	/// Each bar-separated entry holds up to five slash-separated fields, which GetFrogAttrs reads
	/// as origin, gender code, zodiac code, description and ability text. For example, the entry at
	/// index 12 gives origin "Shark", gender "NB", zodiac "VI" and ability "Swim faster, shark
	/// proof". The trailing bar adds an empty element at the end. An empty element still counts as
	/// present, giving an empty origin rather than a default.
	/// </summary>
	public static string frogInfoText = HelpString.Concat(new string[] {
		"Frog/XY/AR/The original Hoppy, forced to wear his gift of a hand-knitted Christmas sweater|",
		"Frog/XY/CN/I'm just a simple construction worker in the wrong place at the wrong time|",
		"Frog/XY/SC/I'm too sexy for this game|",
		"Frog/XY/TA/I do not know the meaning of the word 'quit'... no really, what does it mean|",
		"Frog/XY/LI/They say every cop has their price - mine was doughnuts|",
		"Frog/FL/PI/Magic, the cause and solution to all my woes/SHAPESHIFTS|",
		"Amicorn/XX/VI/The beauty of a unicorn with the agility of a frog|",
		"Frog/XX/LI/No-one's gonna bring me down. After all, who needs a parachute when you have a magic broom|",
		"Frog/AG/LE/Shield, armour, helm, right... COME GET SOME/EXTRA LIFE|",
		"Unknown/UN/UN/|",
		"Robot/10/CA/Can't be bargained with. Can't be reasoned with. Will not stop hopping, ever|",
		"Mutant/AG/GE/Super top secret prototype avianphibian/FLY FURTHER|",
		"Shark/NB/VI/Oh hi - have you seen the lake - race you there/Swim faster, shark proof|",
		"Frog/XY/LE/It's either time to cook or time move to a country with better public health insurance|",
		"Frog/XX/AQ/YArgh, I be a pirate indeed, and I be after yer fly booty... wait that came out wrong|",
		"Frog/XX/SG/Honestly, It fell off the back of a truck, you know you can trust me|",
		"Undead/NU/VI/Now presenting the winner of HoppyCity's Next-Top-Model Contest...|",
		"Fact/OM/OP/I am the Omega: the one end all shall meet/EXTRA LIFE|",
		"Andro/DY/CP/Come wid me if you vant to be nommed|",
		"Meme/AG/CP/It's Peanut Butter Jelly Time, Peanut Butter Jelly Time, Peanut Butter Jelly...|",
		"Ninja/XX/SC/Swift as a shadow, silent as the grave|",
		"Unknown/UN/SG/Some say that, for him, time itself goes in:/FAST FORWARD|",
		"Fly/XX/CN/Fly, fly my babies, fly to me/ATTRACTS FLIES|",
		"Anima/RO/OP/This animatron escaped after eating his fill of security guards, and pizza|",
		"Undead/AG/LB/I'm alive... I'm alive... and i'm dead again, damn these snakes|",
		"Undead/EV/AQ/Greetings, you may recognize me from my many films... NO NOT THOSE FILMS|",
		"Undead/XX/CA/I recently escaped from a teen-romance novel, in search of a more interesting plot|",
		"Dragon/XX/GE/The ultimate dragon frog with two magic powers/FIRE PROOF, FLY FURTHER|",
		"Frog/XY/CA/Hello everybody my name is Marki and we're off on an adventure|",
		"Seraph/AD/VI/I say unto you: be excellent to each other/EXTRA LIFE|",
		"Demon/IN/TA/Ah me, I'm a fallen angel with nothing left to lose, but everything left to nom|",
		"Gorgan/DX/VI/Hell hath no fury like a woman made of snakes/SNAKE PROOF|",
		"Frog/XY/SC/They say that he who has to say he's king isn't really... but I am the king, me, me me me me me|",
		"Aurum/XY/LE/We art thou Lord High King of Shiny, on a quest across the lands to find mine own Nugget of love|",
		"Frog/XY/CA/The answer lies in the art of hopping - I must nom onwards|",
		"Frog/XY/AR/If at first you don't succeed, remove all evidence that you ever tried|",
		"Unknown/UN/UN/|",
		"Unknown/UN/UN/|",
		"Unknown/XY/AR/Which came first, the chicken, the egg, or the frog dressed in a chicken suit riding a giant egg|",
		"Phobia/UN/UN/I am the one who watches without eyes, who eats with no mouth, who is standing right behind you|",
		"Unknown/UN/UN/|",
		"Unknown/UN/UN/|",
		"Unknown/UN/UN/We come in peace - see how we mimick your fly-eating practices... oo these are tasty|",
		"God/ET/PI/I am da mightiest elder god - all shall fear my tiny wrath|",
		"Undead/NU/AQ/Never, ever, EVER, set a zombie on fire. Ever/Single Fire Life|",
		"Mummy/FE/VI/I will not be told where I can and cannot hop. I am the Nile, I am the Goddess, and I am hungry|",
		"Frog/AG/TA/Often found lurking in summer camps, dark woods, and anywhere full of hidden trip hazards|",
		"Frog/IN/LE/Leave the flies, take the cannoli.~On second thought, take the flies too.|",
		"Deity/ET/OP/Video killed the radio star - and also all these flies.|",
		"Frog/XY/CA/Grand master in the ancient martial art of fly-kwon-do|",
		"Hero/NB/LE/Faster than a fly, leaps cats in a single bound/Fly even further|",
		"Merfrog/XX/PI/Part mermaid part frog with a singing voice to die for|",
		"Frog/XX/CP/I prefer my flies cold....ICE COLD|",
		"Frog/XY/SA/Flies I can handle, but not snakes, i hate snakes|",
		"Frog/BG/SC/Travels the universe in search of flies/Flies a space fighter|",
		"Frog/XY/CP/Here to steal the hearts of teenage frogs everywhere, all hail to the king|",
		"Frog/XY/LI/You call that a knife - this is a knife/Croc immunity|",
		"Element/XX/TA/I'm a party girl, in a froggy world - with a cannon - wheee|",
		"Canine/XX/GE/Flies, oh boy, my favourite - jumping, oh boy, my favourite - cats... Oooh no...|",
		"Frog/AG/VI/Thanks for rescuing me - it was dark in there... I saw things.|",
		"Frog/XX/VI/I'm off to the ball hoping to find my one true love.|",
		"Snow/XY/TA/There must of been magic in that old hat, for when placed on his head, he began to peg snowballs|",
		"Deity/ET/CP/I hope you flies have been good this year/Flying Sled|",
		"Mimick/FL/PI/The gift of joy that keeps on giving|"
	});
	
	/// <summary>
	/// The position in the comma list is the frog number. A plain number is a fly price, a number
	/// ending in G is a gem price, and M marks a mystery frog. For example, the sixth entry "4G"
	/// makes frog 5 cost 4 gems. Frog 0's price is 0, and HasPurchasedFrog treats frog 0 as always
	/// owned.
	/// </summary>
	public static string frogPricesText = HelpString.Concat(new string[] {
		"0,",
		"500,750,900,1050,4G,9900,2250,30G,M,9900,",
		"10G,9G,9500,2000,1300,9000,30G,2018,M,2001,",
		"10G,5G,6500,6000,3000,2500,50G,1450,30G,4000,",
		"M,4500,20000,8000,1200,M,M,5000,M,M,",
		"M,M,4250,7G,2750,12000,14000,M,10000,15G,",
		"13000,17000,16000,20G,7500,12G,M,15000,M,18000,",
		"2000,10000,2000"
	});
	
	/// <summary>
	/// Splitting an empty string returns one empty element. That element has no '=', so
	/// GetFrogAttrs drops it and ends up with salesAvailable false, leaving no frog on sale.
	/// </summary>
	public static string frogSalePricesText = string.Empty;
	
	/// <summary>
	/// GetFrogAttrs reads each entry one character at a time with HelpString.ToInt as up to four
	/// digits a, b, c, d, with missing digits counting as 0. It then derives offset = a minus c and
	/// parachute offset = b minus d. For example, "3002" gives offset 3 and parachute offset -2,
	/// "64" gives 6 and 4, and "5200" gives 5 and 2.
	/// </summary>
	public static string frogOffsetsText = HelpString.Concat(new string[] {
		"5200,",
		"4,3,3002,4,64,3203,6,6,0,1003,",
		"0006,2414,0,64,1,2303,5302,1001,0,3213,",
		"1,2,6405,4,2001,4202,5009,670,6523,6504,",
		"6020,24,44,5401,24,0,0,5103,3504,0,",
		"0,5013,6009,3501,4534,1,4001,601,6009,5027,",
		"6033,602,6001,6009,6001,6002,651,4002,4403,6019,",
		"4101,6112,5501"
	});
	
	/// <summary>
	/// Lists frog numbers in display order, and GetFrogAttrs gives each frog its index in this
	/// list. For example, frog 35 is sixth, so its order is 5. Frogs left out get order 0 with
	/// hasOrder false, and a repeated number keeps its first position.
	/// </summary>
	public static string frogOrdersText = "0,1,2,3,4,35,15,5,28,14,61,7,22,44,20,18,26,45,12,25,11,30,21,43,32,38,24,23,55,34,56,10,50,6,13,49,46,51,47,58,53,52,54,8,60,17,33,29,27,39,31,42,48,59,57,62,63";
	/// <summary>
	/// A frog counts as new only when this is true, newFrogsStartAtNumber lies strictly between 0
	/// and frogsTotal, and the frog number is at or above that start. With start 61, that means
	/// frogs 61, 62 and 63.
	/// </summary>
	public static bool newFrogsShown = false;
	public static int newFrogsStartAtNumber = 61;
	public static int startFlyCount = 450;
	public static int startGemCount = 3;
	
	public static bool inGameDirectPurchasesEnabled = true;
	public static int gamesBeforeFirstFrogSaleOffer = 15;
	public static int gamesBetweenFrogSaleOffersMin = 10;
	public static int gamesBetweenFrogSaleOffersMax = 30;
	private static string inGameDirectPurchaseFrogsString = "46,52,49,29,27,50";
	
	public static float drawPrizeChanceToWinGemPercent = 10f;
	public static int drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMin = 30;
	public static int drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMax = 37;
	public static int drawPrizeGemRewardAmount = 1;
	/// <summary>
	/// The five ceilings rise from 50 to 100 and pair by their number suffix with the five fly
	/// reward amounts that follow.
	/// </summary>
	public static float drawPrizeFliesRewardPercentCeiling1 = 50f;
	public static float drawPrizeFliesRewardPercentCeiling2 = 70f;
	public static float drawPrizeFliesRewardPercentCeiling3 = 85f;
	public static float drawPrizeFliesRewardPercentCeiling4 = 95f;
	public static float drawPrizeFliesRewardPercentCeiling5 = 100f;
	public static int drawPrizeFliesRewardAmount1 = 150;
	public static int drawPrizeFliesRewardAmount2 = 250;
	public static int drawPrizeFliesRewardAmount3 = 500;
	public static int drawPrizeFliesRewardAmount4 = 750;
	public static int drawPrizeFliesRewardAmount5 = 1000;
	public static bool drawPrizeWinGemOnFirstOpen = true;
	
	/// <summary>
	/// GetFreeGiftIntervalMins parses this comma list into minutes. The default has ten steps,
	/// rising from 5 to 1440.
	/// </summary>
	public static string freeGiftAfterIntervalMins = "5,15,30,60,150,300,600,840,1080,1440";
	public static bool freeGiftAlwaysShowTimeToGift = true;
	public static bool freeGiftNeverShowTimeToGift = false;
	public static int freeGiftGamesPlayedBeforeShowRangeSecs = 5;
	public static int freeGiftGamesPlayedBeforeShowRangeMins = 10;
	public static int freeGiftGamesPlayedBeforeShowRangeHours = 20;
	
	public static bool includeChartboostInWaterfall = false;
	public static bool includePlayHavenInWaterfall = false;
	public static bool includeChartboostInWaterfallGameOver = false;
	public static bool includePlayHavenInWaterfallGameOver = false;
	public static bool showAdmobBannerAds = false;
	public static bool showAdmobInterstitialAds = false;
	public static bool showAdmobBannerAdsGameOver = false;
	public static bool showAdmobInterstitialAdsGameOver = false;
	public static bool admobUseSmartBanners = true;
	public static bool everyplayEnabled = false;
	public static bool everyplayAutomatic = false;
	public static int earnFlyForAdsAmount = 100;
	public static int numberOfGamesBeforeRateAppOffer = 20;
	public static int gamesBeforeInterstitialsGameOverFirstTimeUser = 5;
	public static int gamesBeforeInterstitialsGameOver = 3;
	public static int gamesBeforeVideoAdOffer = 2;
	public static int minGamesBetweenOffers = 2;
	
	public static int addLakeChanceBeginnerMode = 3;
	public static int addLakeChanceMediumMode = 4;
	public static int forceAddLakeMax = 4;
	public static int globalForceAddLakeMaxCounter = 0;
	public static int globalForceAddLakeMax = 8;
	public static int mediumDifficultyScore = 25;
	public static int hardDifficultyScore = 50;
	public static int segmentsBeforeLandStarts = 10;
	public static int fliesBetweenLettersEasy = 4;
	public static int fliesBetweenLettersMedium = 8;
	public static int fliesBetweenLettersHard = 12;
	public static int chanceOfSecretPipeOneInX = 10;
	public static int scoreBeforeSecretPipes = 10;
	public static int scoreNeededToStartShapeshifting = 5;
	public static int scoreNeededPerShapeshift = 10;
	public static int gamesBeforeRedirectToShop = 50;
	public static int enableRateAppFlyPurchase = 0;
	public static int minutesBetweenServerRefresh = 1;
	public static int gamesBeforeShowVideoRecordButton = 4;
	public static int highQualityMemoryMinimum = 896;
	public static int lowQualityMemoryMinimum = 512;
	public static int rewardVideosWatchedForMysteryCharacter = 10;
	
	public static bool addExtraCollisionRegionToRHSOfHead = false;
	
	public static bool rewardedVideoEarnedReward = false;
	//end server params
	
	public static int deviceTotalMemory = 512;
	
	private static float timeLastAdShown = -9999f;
	
	public static int numberOfGamesPlayedThisSession = 0;
	public static int lastInterstitialGameThisSessionGameOver = 0;
	
	private static bool hasForcedShowFirstIniterstitial = false;
	
	public static string shareMessageTwitterLink = "http://tiny.cc/jlbpux";
	public static string musicCreditsURL = "http://www.8bitweapon.com/music";
	public static string shareMessageLink = "http://tiny.cc/n9apux";
	public static string googlePlayRateAppUrl = "https://play.google.com/store/apps/details?id=com.fendaro.hoppyfrog2";
	public static string amazonRateAppUrl = "amzn://apps/android?p=com.fendaro.hoppyfrog2";
	public static string leaderboardID = "YOUR_LEADERBOARD_ID";
	
	/// <summary>
	/// Remembers the frog bought most recently so PurchaseFrog can clear that frog's
	/// wasJustPurchased flag. A value of -1 means nothing has been bought this session.
	/// </summary>
	private static int lastPurchasedFrog = -1;
	public static bool doubleFlies = true;
	
	//cached play stats
	private static int? gamesPlayed;
	/// <summary>
	/// These nullable caches are filled from PlayerPrefs on first use. After that,
	/// IncrementNumberOfGamesPlayed works from the cached values and does not see values written to
	/// the same keys elsewhere.
	/// </summary>
	private static int? gamesPlayedThisVersion;
	private static bool? hasRefreshedThisVersion;
	/// <summary>
	/// Overwritten on every GetCurrentFrog call, which rereads PlayerPrefs each time.
	/// </summary>
	private static int currentFrog;
	/// <summary>
	/// GetRandomFrog creates this on first use, sized to frogsTotal.
	/// </summary>
	private static HelpMath.RandomIndex randomFrog;
	
	//REGION: BOOLEANS: regarding gameplay
	public static bool HasFlyDoubler()
	{
		// Returns true regardless of purchases or settings.
		return true;
	}
	
	//REGION: STATS
	public static void SetFinishedTurtles()
	{
		// Clears only the in-memory turtle flag; the stored turtle count under "TTC" is left
		// unchanged. The current total of games played is recorded under "LST".
		hasTurtle = false;
		int numGamesPlayed = GetNumberOfGamesPlayed();
		
		PlayerPrefs.SetInt("LST", numGamesPlayed);
	}
	
	public static void RemoveAds()
	{
		// The ads-removed state is the presence of this key, not its value. ReinstateAds therefore
		// deletes the key; storing 0 would still read as removed.
		PlayerPrefs.SetInt("ARM", 1);
	}
	
	public static void ReinstateAds()
	{
		PlayerPrefs.DeleteKey("ARM");
	}
	
	public static bool HasRemovedAds()
	{
		return PlayerPrefs.HasKey("ARM");
	}
	
	public static void SetAppliedInitFlies()
	{
		// This flag and its gem counterpart are only set, never deleted, by this class. Once
		// written they read true from then on.
		PlayerPrefs.SetInt("IFL", 1);
	}
	
	public static bool GetAppliedInitFlies()
	{
		return PlayerPrefs.HasKey("IFL");
	}
	
	public static void SetAppliedInitGems()
	{
		PlayerPrefs.SetInt("IGM", 1);
	}
	
	public static bool GetAppliedInitGems()
	{
		return PlayerPrefs.HasKey("IGM");
	}
	
	public static void SetFirstTimeInShop()
	{
		PlayerPrefs.SetInt("SHOPFIRST",1);
	}
	
	public static bool AlreadyVisitedShopFirstTime()
	{
		return PlayerPrefs.HasKey("SHOPFIRST");
	}
	
	public static void SetHasRedirectedToShopFromIngame()
	{
		PlayerPrefs.SetInt("SHOPREDIR",1);
	}
	
	public static bool HasRedirectedToShopFromIngame()
	{
		return PlayerPrefs.HasKey("SHOPREDIR");
	}
	
	public static void ShownGetToShopMessage()
	{
		PlayerPrefs.SetInt("SHOPMSG",1);
	}
	
	public static bool HasShownGetToShopMessage()
	{
		return PlayerPrefs.HasKey("SHOPMSG");
	}
	
	public static void SetIsNotFirstTimePlayer()
	{
		PlayerPrefs.SetInt("FIRST_TIME_PLAY", 1);
	}
	
	public static bool IsFirstTimePlayer()
	{
		// Key presence decides this, so the method stays true until SetIsNotFirstTimePlayer has
		// run once.
		return !PlayerPrefs.HasKey("FIRST_TIME_PLAY");
	}
	
	public static void SetHasRatedGame()
	{
		PlayerPrefs.SetInt("RATED", 1);
	}
	
	public static bool GetHasRatedGame()
	{
		return PlayerPrefs.HasKey("RATED");
	}
	
	public static void DisableParachuteTutorial()
	{
		PlayerPrefs.SetInt("HSPCT", 1);
	}
	
	public static bool HasShownParaChuteTutorial()
	{
		return PlayerPrefs.HasKey("HSPCT");
	}
	
	public static void RemoveInterstitials()
	{
		PlayerPrefs.SetInt("DINT", 1);
	}
	
	public static bool GetShowInterstitials()
	{
		return !PlayerPrefs.HasKey("DINT");
	}
	
	public static void FlagHasSeenAtleatOneCroc()
	{
		PlayerPrefs.SetInt("CRIKEY", 1);
	}
	
	public static bool HasSeenAtleatOneCroc()
	{
		return PlayerPrefs.HasKey("CRIKEY");
	}
	
	public static bool IsGiftNotificationReminderOn()
	{
		// Unlike the presence flags above, this check and the two that follow compare the stored
		// value with 1. A missing key reads as 0, and storing 0 turns the flag off again.
		return PlayerPrefs.GetInt("SGSGNRO", 0) == 1;
	}
	
	public static void DisablePromptedForGiftNotificationReminder()
	{
		PlayerPrefs.SetInt("HelpProofGNR", 1);
	}
	
	public static bool HasPromptedForGiftNotificationReminder()
	{
		return PlayerPrefs.GetInt("HelpProofGNR", 0) == 1;
	}
	
	public static void DisableRateAppInGameOffer()
	{
		PlayerPrefs.SetInt("RAIGO", 1);
	}
	
	public static bool HasRatedAppFromInGameOffer()
	{
		return PlayerPrefs.GetInt("RAIGO", 0) == 1;
	}
	
	public static void SetHasShownChopperTip()
	{
		PlayerPrefs.SetInt("CHOPPERTIP", 1);
	}
	
	public static bool GetHasShownChopperTip()
	{
		if(PlayerPrefs.HasKey("CHOPPERTIP"))
			return true;
		return false;
	}
	
	public static void SetHasShownEelTip()
	{
		PlayerPrefs.SetInt("EELTIP", 1);
	}
	
	public static bool GetHasShownEelTip()
	{
		if(PlayerPrefs.HasKey("EELTIP"))
			return true;
		return false;
	}
	
	
	public static void SetHasShownCatTip()
	{
		PlayerPrefs.SetInt("SCOTIP", 1);
	}
	
	public static bool GetHasShownCatTip()
	{
		if(PlayerPrefs.HasKey("SCOTIP"))
			return true;
		return false;
	}
	
	public static int GetTimesShownParachuteTip()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a player who has never seen the tip
		// reports 0.
		return PlayerPrefs.GetInt("PARATIP");
	}
	
	public static void ShownParachuteTip()
	{
		// Reads, increments and writes back. A missing key starts at 0, so the first call stores
		// 1.
		int timesShown = PlayerPrefs.GetInt("PARATIP");
		timesShown++;
		PlayerPrefs.SetInt("PARATIP", timesShown);
	}
	
	public static void SetTimesUsedParachuteLastGame(int timesUsed)
	{
		PlayerPrefs.SetInt("PARAUSED", timesUsed);
	}
	
	public static int GetTimesUsedParachuteLastGame()
	{
		// Returns -1 when no value has ever been stored, which keeps "never recorded" distinct
		// from a recorded 0.
		return PlayerPrefs.HasKey("PARAUSED") ? PlayerPrefs.GetInt("PARAUSED") : -1;
	}
	
	public static int GetTimesEarnedGemLetters()
	{
		return PlayerPrefs.GetInt("EARNED_GEMS",0);
	}
	
	public static int IncrementTimesEarnedGemLetters()
	{
		// Returns the new count, so the caller gets 1 after the first earn.
		int numTimes = GetTimesEarnedGemLetters();
		int numTimes1 = (numTimes+1);
		PlayerPrefs.SetInt("EARNED_GEMS", numTimes1);
		return numTimes1;
	}
	
	/// <summary>
	/// Chooses the flies-between-letters gap from how many times gem letters have been earned. At 0
	/// it returns the easy value (4 by default), and from 1 to 4 the medium value (8). From 5 on,
	/// Random.Range with integer bounds excludes the maximum, so the roll is 0 or 1 with equal
	/// odds: 1 gives medium and 0 gives hard (12).
	/// </summary>
	public static int GetFliesBetweenLetters()
	{
		int numTimesEarned = GetTimesEarnedGemLetters();
		if(numTimesEarned == 0)
		{
			//easy mode
			return fliesBetweenLettersEasy;
		}
		else if(numTimesEarned > 0 && numTimesEarned < 5)
		{
			//MEDIUM ONLY
			return fliesBetweenLettersMedium;
		}
		else
		{
			//random
			if(UnityEngine.Random.Range(0,2) >= 1)
			{
				return fliesBetweenLettersMedium;
			}
			else
			{
				return fliesBetweenLettersHard;
			}
		}
	}
	
	
	//REGION: GAMES PLAYED
	public static int GetNumberOfGamesPlayed()
	{
		return PlayerPrefs.GetInt(gamesPlayedKey, 0);
	}
	
	public static int GetNumberOfGamesPlayedThisVersion()
	{
		// Keyed by the version string itself, so each version string counts its games from 0.
		return PlayerPrefs.GetInt(version, 0);
	}
	
	/// <summary>
	/// Loads both counters only once, adds one to each, writes both and calls PlayerPrefs.Save.
	/// Saving here flushes the new totals to disk at once instead of waiting for the next save.
	/// </summary>
	public static void IncrementNumberOfGamesPlayed()
	{
		if(!gamesPlayed.HasValue)
			gamesPlayed = PlayerPrefs.GetInt(gamesPlayedKey, 0);
		if(!gamesPlayedThisVersion.HasValue)
			gamesPlayedThisVersion = PlayerPrefs.GetInt(version, 0);
		
		gamesPlayed += 1;
		gamesPlayedThisVersion += 1;
		
		PlayerPrefs.SetInt(gamesPlayedKey, gamesPlayed.Value);
		PlayerPrefs.SetInt(version, gamesPlayedThisVersion.Value);
		PlayerPrefs.Save();
	}
	
	public static bool HasNotRefreshedThisVersion()
	{
		return !HasRefreshedThisVersion();
	}
	
	/// <summary>
	/// Returns false only on the first check for a version string; that same check writes the key.
	/// For example, on a fresh install of 1.2.7 the first call logs, stores "refreshedFor1.2.7" and
	/// returns false, and every later call returns true.
	/// </summary>
	public static bool HasRefreshedThisVersion()
	{
		// A cached true is final. A cached false is checked again, and because the first check
		// wrote the key, the recheck turns it true.
		if(!hasRefreshedThisVersion.HasValue || !hasRefreshedThisVersion.Value)
		{
			string refreshKey = string.Concat(refreshedThisVersionSuffix, version);
			hasRefreshedThisVersion = PlayerPrefs.HasKey(refreshKey);
			if(!hasRefreshedThisVersion.Value)
			{
				Debug.Log("GlobalSettings: Have NOT refreshed date for this version (version number "+version+")");
				PlayerPrefs.SetInt(refreshKey, 1);
			}
		}
		return hasRefreshedThisVersion.Value;
	}
	
	public static int GamesPlayedSinceLastRateAppOffer()
	{
		return PlayerPrefs.GetInt("IGPFRAO", 0);
	}
	
	public static void IncrementGamesPlayedForRateAppOffer()
	{
		// A missing key stores 1, the same result as incrementing from 0. The two counters below
		// use the same pattern.
		if(!PlayerPrefs.HasKey("IGPFRAO"))
		{
			PlayerPrefs.SetInt("IGPFRAO", 1);
			return;
		}
		PlayerPrefs.SetInt("IGPFRAO", PlayerPrefs.GetInt("IGPFRAO") + 1);
	}
	
	public static void ClearGamesPlayedForRateAppOffer()
	{
		PlayerPrefs.SetInt("IGPFRAO", 0);
	}
	
	public static int GamesPlayedSinceLastFliesForAdOffer()
	{
		return PlayerPrefs.GetInt("IGPFFGO", 0);
	}
	
	public static void IncrementGamesPlayedFliesForAdOffer()
	{
		if(!PlayerPrefs.HasKey("IGPFFGO"))
		{
			PlayerPrefs.SetInt("IGPFFGO", 1);
			return;
		}
		PlayerPrefs.SetInt("IGPFFGO", PlayerPrefs.GetInt("IGPFFGO") + 1);
	}
	
	public static void ClearGamesPlayedFliesForAdOffer()
	{
		PlayerPrefs.SetInt("IGPFFGO", 0);
	}
	
	public static int GamesEarnFlyVideosPlayedSinceUnityAds()
	{
		// Reports 1000 while the key is missing. The first increment on a missing key stores 1,
		// not 1001, and the clear method stores 0.
		return PlayerPrefs.GetInt("GEFVPSUA", 1000);
	}
	
	public static void IncrementGamesEarnFlyVideosPlayedSinceUnityAds()
	{
		if(!PlayerPrefs.HasKey("GEFVPSUA"))
		{
			PlayerPrefs.SetInt("GEFVPSUA", 1);
			return;
		}
		PlayerPrefs.SetInt("GEFVPSUA", PlayerPrefs.GetInt("GEFVPSUA") + 1);
	}
	
	public static void ClearGamesEarnFlyVideosPlayedSinceUnityAds()
	{
		PlayerPrefs.SetInt("GEFVPSUA", 0);
	}
	
	
	//REGION: TURTLE STUFF
	public static int GetTurtleCount()
	{
		// Sets hasTurtle when the stored count is positive but never clears it here. Only
		// SubtractTurtles and SetFinishedTurtles set the flag to false.
		if(PlayerPrefs.HasKey("TTC"))
		{
			int turtleCount = PlayerPrefs.GetInt("TTC");
			if(turtleCount > 0)
			{
				hasTurtle = true;
			}
			return turtleCount;
		}
		return 0;
	}
	
	public static void AddTurtles(int amt)
	{
		// hasTurtle becomes true whatever amt is, even zero or negative, and the new total is not
		// clamped.
		int turtleCount = 0;
		if(PlayerPrefs.HasKey("TTC"))
		{
			turtleCount = PlayerPrefs.GetInt("TTC");
		}
		
		int newTotal = turtleCount + amt;
		
		PlayerPrefs.SetInt("TTC",newTotal);
		hasTurtle = true;
	}
	
	public static void SubtractTurtles(int amt)
	{
		int turtleCount = 0;
		if(PlayerPrefs.HasKey("TTC"))
		{
			turtleCount = PlayerPrefs.GetInt("TTC");
		}
		int newTotal = turtleCount - amt;
		// Clamps at zero. For example, a stored 2 minus 5 stores 0 and clears hasTurtle.
		newTotal = Mathf.Max(0,newTotal);
		
		if(newTotal == 0)
		{
			hasTurtle = false;
		}
		else
		{
			hasTurtle = true;
		}
		
		PlayerPrefs.SetInt("TTC",newTotal);
		
	}
	
	public static int GetTimesPurchasedTurtlePack()
	{
		if(PlayerPrefs.HasKey("TURTBUYS"))
		{
			return PlayerPrefs.GetInt("TURTBUYS");
		}
		
		return 0;
	}
	//END TURTLE STUFF
	
	
	public static string GetPlayCountAsParamText()
	{
		// Turns the total games played into a label. Each count up to 25 gets its own label, so 12
		// gives "Game_12". Larger counts fall into ranges: 30 gives "Game_26_to_50", 1000 gives
		// "Game_801_to_1500", and anything over 200000 gives "Game_Greater_Than_200000". A
		// negative count also passes the first test and yields a label such as "Game_-1".
		int numPlayed = GlobalSettings.GetNumberOfGamesPlayed();
		string playResult = string.Empty;
		
		if(numPlayed <= 25)
		{
			playResult = "Game_"+numPlayed;
		}
		else if(numPlayed > 25 && numPlayed <= 50)
		{
			playResult = "Game_26_to_50";
		}
		else if(numPlayed > 50 && numPlayed <= 75)
		{
			playResult = "Game_51_to_75";
		}
		else if(numPlayed > 75 && numPlayed <= 100)
		{
			playResult = "Game_76_to_100";
		}
		else if(numPlayed > 100 && numPlayed <= 150)
		{
			playResult = "Game_101_to_150";
		}
		else if(numPlayed > 150 && numPlayed <= 200)
		{
			playResult = "Game_151_to_200";
		}
		else if(numPlayed > 200 && numPlayed <= 250)
		{
			playResult = "Game_201_to_250";
		}
		else if(numPlayed > 250 && numPlayed <= 300)
		{
			playResult = "Game_251_to_300";
		}
		else if(numPlayed > 300 && numPlayed <= 500)
		{
			playResult = "Game_301_to_500";
		}
		else if(numPlayed > 500 && numPlayed <= 800)
		{
			playResult = "Game_501_to_800";
		}
		else if(numPlayed > 800 && numPlayed <= 1500)
		{
			playResult = "Game_801_to_1500";
		}
		else if(numPlayed > 1500 && numPlayed <= 2000)
		{
			playResult = "Game_1501_to_2000";
		}
		else if(numPlayed > 2000 && numPlayed <= 2500)
		{
			playResult = "Game_2001_to_2500";
		}
		else if(numPlayed > 2500 && numPlayed <= 3000)
		{
			playResult = "Game_2501_to_3000";
		}
		else if(numPlayed > 3000 && numPlayed <= 6000)
		{
			playResult = "Game_3001_to_6000";
		}
		else if(numPlayed > 6000 && numPlayed <= 12000)
		{
			playResult = "Game_6001_to_12000";
		}
		else if(numPlayed > 12000 && numPlayed <= 24000)
		{
			playResult = "Game_12001_to_24000";
		}
		else if(numPlayed > 24000 && numPlayed <= 50000)
		{
			playResult = "Game_24001_to_50000";
		}
		else if(numPlayed > 50000 && numPlayed <= 100000)
		{
			playResult = "Game_50001_to_100000";
		}
		else if(numPlayed > 100000 && numPlayed <= 200000)
		{
			playResult = "Game_100001_to_200000";
		}
		else if(numPlayed > 200000)
		{
			playResult = "Game_Greater_Than_200000";
		}
		else
		{
			playResult = "Error_Undefined";
		}
		
		return playResult;
	}
	
	
	//REGION: INTERSTITIALS
	public static void SetLastInterstitialGameOver()
	{
		// Copies numberOfGamesPlayedThisSession, which this class does not increment, into the
		// game-over marker.
		lastInterstitialGameThisSessionGameOver = numberOfGamesPlayedThisSession;
	}
	
	public static void DisableForceAdOnGameOverFirstLaunchAfterNumberOfGames()
	{
		hasForcedShowFirstIniterstitial = true;
	}
	
	/// <summary>
	/// Returns false when ads are removed or when total games played is below
	/// gamesBeforeInterstitialsGameOverFirstTimeUser. With the default of 5, games 0 to 4 return
	/// false and game 5 onward returns true. The per-session counters are not consulted.
	/// </summary>
	public static bool CheckCanShowInterstitialGameOver()
	{
		if(HasRemovedAds())
		{
			Debug.Log("Removed Ads");
			return false;
		}
		
		if(GetNumberOfGamesPlayed() < gamesBeforeInterstitialsGameOverFirstTimeUser)
		{
			Debug.Log("Not enough games played");
			return false;
		}
		
		return true;
	}
	//END INTERSTITIALS
	
	
	//REGION: PLAY STATS
	public static int GetBestScore()
	{
		// Returns 0 when no best score has been stored.
		return PlayerPrefs.GetInt("BEST_SCORE");
	}
	
	public static void SetBestScore(int theScore)
	{
		// Stores the value as given without comparing it with the previous best, so a lower score
		// passed in replaces it.
		PlayerPrefs.SetInt("BEST_SCORE", theScore);
	}
	
	
	//REGION: SETTINGS
	public static void SetMusicEnabled(bool newState)
	{
		// Each setter in this region writes PlayerPrefs and the matching static together, so both
		// stay in step.
		PlayerPrefs.SetInt("MUSIC", (newState ? 1 : 0));
		musicEnabled = newState;
	}
	
	public static bool GetMusicEnabled()
	{
		// Each getter rereads PlayerPrefs, treats a missing key as enabled (1) and refreshes the
		// static as a side effect. Any stored value other than 1 reads as disabled.
		musicEnabled = PlayerPrefs.GetInt("MUSIC", 1) == 1;
		return musicEnabled;
	}
	
	public static void SetSoundEnabled(bool newState)
	{
		PlayerPrefs.SetInt("SFX", (newState ? 1 : 0));
		soundEnabled = newState;
	}
	
	public static bool GetSoundEnabled()
	{
		soundEnabled = PlayerPrefs.GetInt("SFX", 1) == 1;
		return soundEnabled;
	}
	
	public static void SetAlertsEnabled(bool newState)
	{
		PlayerPrefs.SetInt("ALERTS", (newState ? 1 : 0));
		alertsEnabled = newState;
	}
	
	public static bool GetAlertsEnabled()
	{
		alertsEnabled = PlayerPrefs.GetInt("ALERTS", 1) == 1;
		return alertsEnabled;
	}
	
	public static void SetRecordingEnabled(bool newState)
	{
		PlayerPrefs.SetInt("RECORD", (newState ? 1 : 0));
		recordingEnabled = newState;
	}
	
	public static bool GetRecordingEnabled()
	{
		recordingEnabled = PlayerPrefs.GetInt("RECORD", 1) == 1;
		return recordingEnabled;
	}
	
	public static void SetRecordingQuality(int newQuality)
	{
		PlayerPrefs.SetInt("RECORDQ", newQuality);
		recordingQuality = newQuality;
	}
	
	public static int GetRecordingQuality()
	{
		// A missing key defaults to 2, which the high test below matches; 1 means low and 0 means
		// none. Any other stored number makes all three tests false.
		recordingQuality = PlayerPrefs.GetInt("RECORDQ", 2);
		return recordingQuality;
	}
	
	public static bool GetRecordingQualityHigh()
	{
		return GetRecordingQuality() == 2;
	}
	
	public static bool GetRecordingQualityLow()
	{
		return GetRecordingQuality() == 1;
	}
	
	public static bool GetRecordingQualityNone()
	{
		return GetRecordingQuality() == 0;
	}
	//END REGION SETTINGS
	
	public static bool GetAutoGamePlayServicesLogin()
	{
		// Value-based rather than presence-based: a missing key or a stored 0 both mean off.
		if(PlayerPrefs.GetInt("GPGSAUTO",0) == 1)
			return true;
		return false;
	}
	
	public static void SetAutoGamePlayServicesLogin(bool setAuto)
	{
		if(setAuto)
		{
			PlayerPrefs.SetInt("GPGSAUTO",1);
		}
		else
		{
			PlayerPrefs.SetInt("GPGSAUTO",0);
		}
	}
	
	/// <summary>
	/// Returns whether "ARANDPURCH" exists, and DisableAutoRestoreAndroidPurchases is the method
	/// that creates it.
	/// </summary>
	public static bool HasAutoRestoreAndroidPurchases()
	{
		return PlayerPrefs.HasKey("ARANDPURCH");
	}
	
	public static void DisableAutoRestoreAndroidPurchases()
	{
		PlayerPrefs.SetInt("ARANDPURCH",1);
	}
	
	//REWARD VIDEO recordings
	private static int? rewardVideosWatchedTotal;
	
	/// <summary>
	/// Adds one to the persisted view total on every call, then reports whether the mystery frog is
	/// now earned. With the default threshold of 10, the tenth call returns true if the frog is
	/// still unowned. Every later call also returns true until the frog becomes owned.
	/// </summary>
	public static bool HaveEarntRewardVideosMysteryCharacter(int videoRewardsCharacterNumber)
	{
		//get from prefs on startup
		if(!rewardVideosWatchedTotal.HasValue)
			rewardVideosWatchedTotal = PlayerPrefs.GetInt("RVWT",0);
		
		rewardVideosWatchedTotal += 1;
		
		PlayerPrefs.SetInt("RVWT",rewardVideosWatchedTotal.Value);
		Debug.Log("GlobalSettings Debug: Videos watched "+rewardVideosWatchedTotal.Value+" of " + rewardVideosWatchedForMysteryCharacter+ " for mystery video character unlock");
		
		// Counting happens before the ownership check, so views keep adding to the total even
		// after the frog is owned.
		if(!IsFrogOwned(videoRewardsCharacterNumber))
			if(rewardVideosWatchedTotal >= rewardVideosWatchedForMysteryCharacter)
				return true;
		
		return false;
	}
	
	
	//REGION: CURRENCY
	public static void AddFlies(int flyCount)
	{
		// The fly balance lives under a single PlayerPrefs key. A missing key means a balance of
		// 0, so the first add simply stores flyCount. No upper bound is applied.
		int currentFlies = 0;
		if(!PlayerPrefs.HasKey("SFX_VOL"))
		{
			PlayerPrefs.SetInt("SFX_VOL", flyCount);
			return;
		}
		currentFlies = PlayerPrefs.GetInt("SFX_VOL");
		currentFlies += flyCount;
		PlayerPrefs.SetInt("SFX_VOL", currentFlies);
	}
	
	public static void SubtractFlies(int flyCount)
	{
		// With no stored balance nothing is written. Otherwise the result is clamped at 0, so 300
		// minus 500 stores 0.
		int currentFlies = 0;
		if(!PlayerPrefs.HasKey("SFX_VOL"))
		{
			return;
		}
		currentFlies = PlayerPrefs.GetInt("SFX_VOL");
		currentFlies -= flyCount;
		if(currentFlies < 0)
		{
			currentFlies = 0;
		}
		PlayerPrefs.SetInt("SFX_VOL", currentFlies);
	}
	
	public static int GetFlyCount()
	{
		if(PlayerPrefs.HasKey("SFX_VOL"))
		{
			return PlayerPrefs.GetInt("SFX_VOL");
		}
		return 0;
	}
	
	public static void AddGems(int gemCount)
	{
		// Gems follow the same add and subtract rules as flies, under a separate key.
		int currentGems = 0;
		if(!PlayerPrefs.HasKey("MUSIC_VOL"))
		{
			PlayerPrefs.SetInt("MUSIC_VOL", gemCount);
			return;
		}
		currentGems = PlayerPrefs.GetInt("MUSIC_VOL");
		currentGems += gemCount;
		PlayerPrefs.SetInt("MUSIC_VOL", currentGems);
	}
	
	public static void SubtractGems(int gemCount)
	{
		int currentGems = 0;
		if(!PlayerPrefs.HasKey("MUSIC_VOL"))
		{
			return;
		}
		currentGems = PlayerPrefs.GetInt("MUSIC_VOL");
		currentGems -= gemCount;
		if(currentGems < 0)
		{
			currentGems = 0;
		}
		PlayerPrefs.SetInt("MUSIC_VOL", currentGems);
	}
	
	public static int GetGemCount()
	{
		if(PlayerPrefs.HasKey("MUSIC_VOL"))
		{
			return PlayerPrefs.GetInt("MUSIC_VOL");
		}
		return 0;
	}
	
	
	//REGION: PRIZE DRAW AND FREE GIFT
	public static void PrizeDrawIncrementNonGemWinCount()
	{
		// Counts prize draws that gave no gem. The first increment on a missing key stores 1, and
		// the reset below stores 0 rather than deleting the key.
		if(!PlayerPrefs.HasKey("EXP_PTS"))
		{
			PlayerPrefs.SetInt("EXP_PTS", 1);
			return;
		}
		int nonGemWins = PlayerPrefs.GetInt("EXP_PTS");
		nonGemWins++;
		PlayerPrefs.SetInt("EXP_PTS", nonGemWins);
	}
	
	public static void PrizeDrawResetNonGemWinCount()
	{
		PlayerPrefs.SetInt("EXP_PTS", 0);
	}
	
	public static int PrizeDrawGetNonGemWinCount()
	{
		return PlayerPrefs.HasKey("EXP_PTS") ? PlayerPrefs.GetInt("EXP_PTS") : 0;
	}
	
	public static void IncrementPrizeOpenCount()
	{
		// Follows the same store-1-when-missing rule as the counter above, but has no reset.
		if(!PlayerPrefs.HasKey("INCPRZCN"))
		{
			PlayerPrefs.SetInt("INCPRZCN", 1);
			return;
		}
		PlayerPrefs.SetInt("INCPRZCN", PlayerPrefs.GetInt("INCPRZCN") + 1);
	}
	
	public static int GetPrizeOpenCount()
	{
		return PlayerPrefs.HasKey("INCPRZCN") ? PlayerPrefs.GetInt("INCPRZCN") : 0;
	}
	
	public static void EnableFreeGift()
	{
		PlayerPrefs.SetInt("GFX_AAG", 1);
	}
	
	public static void DisableFreeGift()
	{
		PlayerPrefs.SetInt("GFX_AAG", 0);
	}
	
	public static bool HasFreeGift()
	{
		// A missing key means no gift. Otherwise only a stored 1 counts, so DisableFreeGift's 0
		// reads as false.
		if(!PlayerPrefs.HasKey("GFX_AAG"))
		{
			return false;
		}
		return PlayerPrefs.GetInt("GFX_AAG") == 1;
	}
	
	public static int[] GetFreeGiftIntervalMins()
	{
		// int.TryParse leaves 0 in any slot it cannot parse, so "5,x,30" gives [5, 0, 30] and an
		// empty string gives a single 0. The array always has one slot per comma-separated piece.
		string[] intervalsSplit = freeGiftAfterIntervalMins.Split(textSplitter);
		int[] intervals = new int[intervalsSplit.Length];
		for(int i = 0; i < intervalsSplit.Length; i++)
		{
			string intervalString = intervalsSplit[i];
			int.TryParse(intervalString, out intervals[i]);
		}
		return intervals;
	}
	

	//STATIC FROGS
	public static FrogAttrs[] frogAttrs;
	
	/// <summary>
	/// Builds one FrogAttrs per frog number. It splits the name, price, sale, offset, info and
	/// order strings and combines each frog's pieces with its stored ownership, then caches the
	/// array in frogAttrs. Missing or unparsable pieces do not stop the build; they fall back to
	/// empty strings, Unknown, 0 or Currency.Null. Each FrogAttrs also receives a has-flag for
	/// every piece, so a default can be told apart from real data.
	/// </summary>
	public static FrogAttrs[] GetFrogAttrs(bool forceRefresh = false)
	{
		// Returns the cache without reparsing unless forceRefresh is set. Strings changed after
		// the first build are not seen until a forced call.
		if(frogAttrs != null && !forceRefresh)
		{
			return frogAttrs;
		}
		
		FrogAttrs[] finalAttrs = new FrogAttrs[frogsTotal];
		// The start number must lie strictly between 0 and frogsTotal. For example, 0 or 64
		// disables new-frog marking even while newFrogsShown is true.
		bool showNewFrogs = (newFrogsShown && (newFrogsStartAtNumber > 0 && newFrogsStartAtNumber < frogsTotal));
		
		string[] namesSplit = frogNamesText.Split(textSplitter);
		string[] pricesSplit = frogPricesText.Split(textSplitter);
		string[] saleSplit = frogSalePricesText.Split(textSplitter);
		
		string[] offsetsSplit = frogOffsetsText.Split(textSplitter);
		
		string[] infoSplit = frogInfoText.Split(textSplitterAlt);
		
		string[] originSplit = null;
		string[] genderSplit = null;
		string[] zodiacSplit = null;
		string[] infoSplit1 = null;
		string[] advancementSplit = null;
		
		// Split on a string always returns at least one element, so this is true in practice and
		// the five field arrays are always allocated.
		bool infoAvailable = (infoSplit.Length > 0);
		if(infoAvailable)
		{
			originSplit = new string[frogsTotal];
			genderSplit = new string[frogsTotal];
			zodiacSplit = new string[frogsTotal];
			infoSplit1 = new string[frogsTotal];
			advancementSplit = new string[frogsTotal];
			
			// Fields missing from an entry stay null. The has-flags in the main loop use that null
			// to choose defaults.
			for(int i = 0; i < frogsTotal; i++)
			{
				if(i < infoSplit.Length)
				{
					string[] infoParts = infoSplit[i].Split(textSplitterSub);
					if(infoParts.Length > 0)
					{
						originSplit[i] = infoParts[0];
					}
					if(infoParts.Length > 1)
					{
						genderSplit[i] = infoParts[1];
					}
					if(infoParts.Length > 2)
					{
						zodiacSplit[i] = infoParts[2];
					}
					if(infoParts.Length > 3)
					{
						infoSplit1[i] = infoParts[3];
					}
					if(infoParts.Length > 4)
					{
						advancementSplit[i] = infoParts[4];
					}
				}
			}
		}
		
		string[] frogOrdersSplit = frogOrdersText.Split(textSplitter);
		bool frogOrdersAvailable = (frogOrdersSplit.Length > 0);
		// A value of -1 marks a frog that the order list never mentions.
		int[] frogPos = new int[frogsTotal];
		for(int i = 0; i < frogsTotal; i++)
			frogPos[i] = -1;
		if(frogOrdersAvailable)
		{
			// The element index becomes the order, and the frog number selects the slot. For
			// example, the string "0,1,35" gives frogPos[35] = 2.
			for(int i = 0; i < frogOrdersSplit.Length; ++i)
			{
				var frogNumStr = frogOrdersSplit[i];
				int frogNum;
				if(HelpString.ToInt(frogNumStr, out frogNum))
				{
					if(frogNum >= 0 && frogNum < frogsTotal)
					{
						// When a frog number repeats, its first position is kept and the later
						// ones are only logged.
						if(frogPos[frogNum] == -1)
						{
							frogPos[frogNum] = i;
						}
						else
						{
							Debug.Log("Error trying to order frog number "+ frogNum +" more than once.\nFrom element "+(i+1)+" of "+frogOrdersSplit.Length+" in frogOrdersString: '"+frogOrdersText);
						}
					}
					else
					{
						Debug.Log("FROG ATTRS: Skipping ordering frog number "+frogNum+" as it is (outside range of 0 to "+ lastFrogNum+")");
					}
				}
				else
				{
					Debug.Log("Error parsing element "+ (i+1)+" of "+frogOrdersSplit.Length+" in frogOrders string: '"+frogOrdersText+"'");
				}
			}
		}
		
		// This is true even for an empty sale string, because of the single empty element. It is
		// corrected below once no valid pair is found.
		bool salesAvailable = (saleSplit.Length > 0);
		intString[] saleValues = null;
		if(salesAvailable)
		{
			var validSales = new List<intString>();
			foreach(var frogSale in saleSplit)
			{
				// Entries without exactly one '=', or with a non-number before it, are skipped
				// silently.
				var pairSplit = frogSale.Split(saleTextSplitter);
				if(pairSplit.Length == 2)
				{
					var newPrice = pairSplit[1];
					
					int frogNum;
					if(HelpString.ToInt(pairSplit[0], out frogNum))
					{
						validSales.Add(new intString(frogNum, newPrice));
					}
				}
			}
			if(validSales.Count > 0)
			{
				// Only well-formed pairs reach saleValues. If none survive, salesAvailable becomes
				// false and the per-frog lookup below is skipped.
				saleValues = HelpMath.ToArray(validSales);
			}
			else
			{
				salesAvailable = false;
			}
		}
		
		for(int i = 0; i < frogsTotal; i++)
		{
			string name;
			string origin;
			Gender gender;
			Zodiac zodiac;
			string info;
			string reason;
			int order;
			int offset;
			int offsetPara;
			int price;
			Currency currency;
			int salePrice;
			Currency saleCuurency;
			
			// A frog past the end of the name list gets an empty name with thereIsAName false.
			bool thereIsAName = (i < namesSplit.Length);
			name = thereIsAName ? namesSplit[i]:"";
			
			// The length checks always pass because these arrays were sized to frogsTotal. Only
			// the null test decides the flag.
			bool hasInfo = (infoAvailable && i < originSplit.Length && originSplit[i] != null);
			bool hasGender = (infoAvailable && i < genderSplit.Length && genderSplit[i] != null);
			bool hasZodiac = (infoAvailable && i < zodiacSplit.Length && zodiacSplit[i] != null);
			bool hasInfo1 = (infoAvailable && i < infoSplit1.Length && infoSplit1[i] != null);
			bool hasAdvancement = (infoAvailable && i < advancementSplit.Length && advancementSplit[i] != null);
			
			gender = hasGender ? HelpString.ToGender(genderSplit[i]) : Gender.Unknown;
			zodiac = hasZodiac ? HelpString.ToZodiac(zodiacSplit[i]) : Zodiac.Unknown;
			origin = hasInfo ? originSplit[i] : "";
			info = hasInfo1 ? infoSplit1[i] : "";
			reason = hasAdvancement ? advancementSplit[i] : "";
			
			// Frogs the order list never mentions get order 0, the same number as the list's first
			// entry; hasOrder is what tells them apart.
			bool hasOrder = (frogOrdersAvailable && i < frogPos.Length && frogPos[i] != -1);
			order = hasOrder ? frogPos[i] : 0;
			
			bool hasPrice;
			bool priceParsed = false;
			bool foundSale;
			bool isOnSale;
			
			bool hasOffset;
			bool offsetValid;
			price = 0;
			// A frog past the end of the price list keeps price 0, gets Currency.Null and has
			// hasPrice false. priceParsed reports whether the price text itself parsed.
			if(hasPrice = i < pricesSplit.Length)
			{
				var frogPriceString = pricesSplit[i];
				priceParsed = ParseFrogPrice(frogPriceString, out price, out currency);
			}
			else
			{
				currency = Currency.Null;
			}
			
			if(salesAvailable)
			{
				string salePriceString;
				// Looks up frog i among the parsed sale pairs. foundSale marks that a pair exists,
				// and isOnSale that its price parsed; an unparsable sale price still counts as
				// found but not on sale.
				if(HelpMath.Contains(saleValues, i, out salePriceString))
				{
					foundSale = true;
					isOnSale = ParseFrogPrice(salePriceString, out salePrice, out saleCuurency);
				}
				else
				{
					foundSale = isOnSale = false;
					salePrice = -1;
					saleCuurency = Currency.Null;
				}
			}
			else
			{
				foundSale = isOnSale = false;
				salePrice = -1;
				saleCuurency = Currency.Null;
			}
			
			hasOffset = (i < offsetsSplit.Length);
			if(hasOffset)
			{
				string offsetString = offsetsSplit[i];
				
				// Only the first four characters of an entry are read; anything after them is
				// ignored.
				int pixelsLen = offsetString.Length;
				int[] total = new int[4];
				offsetValid = true;
				for(int j = 0; j < 4; j++)
				{
					// Characters past the end count as 0, so short strings are effectively padded
					// with zeros on the right.
					if(j >= pixelsLen)
					{
						total[j] = 0;
					}
					else if(!HelpString.ToInt(offsetString[j], out total[j]))
					{
						// One character that does not parse zeroes both offsets for this frog and
						// sets offsetValid false.
						offsetValid = false;
						break;
					}
				}
				if(offsetValid)
				{
					// For example, digits 6,0,2,3 give offset 6 minus 2 = 4 and parachute offset 0
					// minus 3 = -3.
					offset = total[0]-total[2];
					offsetPara = total[1]-total[3];
				}
				else
				{
					offset = offsetPara = 0;
				}
			}
			else
			{
				offsetValid = false;
				offset = offsetPara = 0;
			}
			
			// Ownership is read from PlayerPrefs through HasPurchasedFrog, so frog 0 is always
			// owned.
			bool owned = HasPurchasedFrog(i);
			
			// With the start at 61, frogs 61 to 63 are marked new and 0 to 60 are not.
			bool isNew = showNewFrogs && !(i < newFrogsStartAtNumber);
			
			// The constructor takes the values first and then one has-flag per piece, so the
			// argument order here must match FrogAttrs exactly.
			finalAttrs[i] = new FrogAttrs(i, name, origin, gender, zodiac, info, reason, order, offset, offsetPara, price, currency, salePrice, saleCuurency, owned, isNew,
			                              thereIsAName, hasInfo, hasGender, hasZodiac, hasInfo1, hasAdvancement, hasOrder, hasOffset, offsetValid, hasPrice, priceParsed, foundSale, isOnSale);
		}
		
		// The new entries are built only from the strings and PlayerPrefs. Nothing is copied from
		// the previous array, so values set in memory on old entries, such as wasJustPurchased, do
		// not carry over.
		frogAttrs = finalAttrs;
		return finalAttrs;
	}
	
	//STATIC> special mode offsets
	private static int[] frogOffsets;
	
	/// <summary>
	/// Built once from frogAttrs and then returned as is. A later forced GetFrogAttrs does not
	/// rebuild this copy.
	/// </summary>
	public static int[] GetFrogOffsets()
	{
		if(frogOffsets != null)
		{
			return frogOffsets;
		}
		
		int[] pixelOffsets = new int[frogsTotal];
		
		// Builds the frog cache first if nothing has built it yet; GetFrogAttrs assigns frogAttrs
		// itself, so the loop below can read it.
		if(frogAttrs == null)
		{
			GetFrogAttrs();
		}
		
		for(int i = 0; i < frogsTotal; i++)
		{
			pixelOffsets[i] = frogAttrs[i].offset;
		}
		
		frogOffsets = pixelOffsets;
		
		return pixelOffsets;
	}
	
	/// <summary>
	/// Converts the current frog's offset into world units. For example, an offset of 3 with
	/// pixelSize 0.5 gives 1.5. The call to GetFrogOffsets ensures the cache exists before it is
	/// indexed.
	/// </summary>
	public static float GetCurrentFrogOffset(float pixelSize)
	{
		GetFrogOffsets();
		float finalOffset = frogOffsets[GetCurrentFrog()];
		return finalOffset * pixelSize;
	}
	
	//STATIC> special mode offsets
	private static int[] frogParaOffsets;
	
	/// <summary>
	/// Works like GetFrogOffsets but for parachute offsets, with its own cache that is also built
	/// only once.
	/// </summary>
	public static int[] GetFrogParaOffsets()
	{
		if(frogParaOffsets != null)
		{
			return frogParaOffsets;
		}
		
		int[] pixelOffsets = new int[frogsTotal];
		
		if(frogAttrs == null)
		{
			GetFrogAttrs();
		}
		
		for(int i = 0; i < frogsTotal; i++)
		{
			pixelOffsets[i] = frogAttrs[i].offsetPara;
		}
		
		frogParaOffsets = pixelOffsets;
		
		return pixelOffsets;
	}

	//Parse string into proper stucts
	private static bool ParseFrogPrice(string priceString, out int price, out Currency currency)
	{
		// Maps price text to an amount and currency. "500" gives 500 flies, "4G" gives 4 gems, and
		// "M" gives a mystery price of 0 that counts as parsed. Text that fails ToInt reports
		// false but keeps the currency chosen from its symbol.
		bool priceParsed = false;
		price = 0;
		// Mystery is tested first and matches an M anywhere in the text, so it wins over a
		// trailing G.
		if(priceString.Contains(mysteryPriceSymbol))
		{
			priceString = string.Empty;
			currency = Currency.Mystery;
			priceParsed = true;
		}
		else if(priceString.EndsWith(gemPriceSymbol))
		{
			// ClipEnd with the symbol's length drops the trailing G, so "30G" is parsed as 30.
			priceString = priceString.ClipEnd(gemPriceSymbol.Length);
			currency = Currency.Gems;
		}
		else
		{
			currency = Currency.Flies;
		}
		
		if(!priceParsed)
		{
			priceParsed = priceString.ToInt(out price);
		}
		
		return priceParsed;
	}
	
	
	//REGION: FROG OWNERSHIP
	private static string GetFrogKey(int number)
	{
		// Keys look like "CPF12" for frog 12. A stored key means owned, whatever value it holds.
		string tempKey = hoppyCityPurchasedIndex;
		return HelpString.Concat(tempKey ,number);
	}
	
	private static string GetCurrentFrogKey()
	{
		return hoppyCityCurrentIndex;
	}
	
	public static bool HasPurchasedFrog(int frogNumber)
	{
		// Frog 0 counts as owned even without a stored key.
		return frogNumber == 0 || PlayerPrefs.HasKey(GetFrogKey(frogNumber));
	}
	
	/// <summary>
	/// Deducts the frog's price in its currency, unlocks it and moves the just-purchased flag to
	/// it. Affordability is not checked here; CanAffordFrog provides that test, and the subtract
	/// methods clamp balances at 0.
	/// </summary>
	public static void PurchaseFrog(int frogNumber)
	{
		if(frogAttrs == null)
		{
			Debug.LogWarning("FrogAttrs IS NULL in GlobalSettings.PurchaseFrog()");
			frogAttrs = GetFrogAttrs();
		}
		
		// A mystery frog falls to the fly branch; its parsed price is 0.
		if(frogAttrs[frogNumber].isGemPrice)
		{
			SubtractGems(frogAttrs[frogNumber].price);
		}
		else
		{
			SubtractFlies(frogAttrs[frogNumber].price);
		}
		
		UnlockFrog(frogNumber);
		
		// The new frog is flagged first, then the previously bought frog's flag is cleared. At
		// most one entry keeps the flag at a time.
		frogAttrs[frogNumber].wasJustPurchased = true;
		if(lastPurchasedFrog != -1)
		{
			frogAttrs[lastPurchasedFrog].wasJustPurchased = false;
		}
		lastPurchasedFrog = frogNumber;
	}
	
	/// <summary>
	/// Expects frogAttrs to be built already, because it indexes the cache without the null check
	/// that UnlockMysteryFrog performs. The key is written only if it is absent.
	/// </summary>
	public static void UnlockFrog(int frogNumber)
	{
		string frogKey = GetFrogKey(frogNumber);
		if(!PlayerPrefs.HasKey(frogKey))
		{
			PlayerPrefs.SetInt(frogKey, 1);
		}
		frogAttrs[frogNumber].isOwned = true;
	}
	
	/// <summary>
	/// The achievement call comes before the ownership check, so it fires even for a frog that is
	/// already owned.
	/// </summary>
	public static void UnlockMysteryFrog(int frogNumber)
	{
		AchievementManager.UnlockSecretFrogAchievementByFrogNumber(frogNumber);
		
		if(frogAttrs == null)
		{
			Debug.LogWarning("FrogAttrs IS NULL in GlobalSettings.UnlockMysteryFrog()");
			frogAttrs = GetFrogAttrs();
		}
		
		// An owned frog returns here without touching PlayerPrefs.
		if(frogAttrs[frogNumber].isOwned)
		{
			return;
		}
		
		string frogKey = GetFrogKey(frogNumber);
		if(!PlayerPrefs.HasKey(frogKey))
		{
			PlayerPrefs.SetInt(frogKey, 1);
		}
		frogAttrs[frogNumber].isOwned = true;
	}
	
	/// <summary>
	/// In the editor this returns true for every frog. Otherwise it needs frogAttrs to be built,
	/// since it indexes the cache directly.
	/// </summary>
	public static bool CanAffordFrog(int frogNumber)
	{
		if(Application.isEditor)
		{
			return true;
		}
		
		// Mystery frogs cannot be bought with currency, so they are never affordable outside the
		// editor.
		if(frogAttrs[frogNumber].isMystery)
		{
			return false;
		}
		
		int price = frogAttrs[frogNumber].price;
		bool isGemPrice = frogAttrs[frogNumber].isGemPrice;
		bool canAfford;
		if(isGemPrice)
		{
			canAfford = GetGemCount() >= price;
		}
		else
		{
			canAfford = GetFlyCount() >= price;
		}
		return canAfford;
	}
	
	/// <summary>
	/// Builds the cache if needed, then reads ownership from memory, which reflects UnlockFrog and
	/// UnlockMysteryFrog calls made this session.
	/// </summary>
	public static bool IsFrogOwned(int frogNumber)
	{
		if(frogAttrs == null)
		{
			GetFrogAttrs();
		}
		
		// A number at or past the cache length reports not owned.
		if(frogNumber < frogAttrs.Length)
		{
			return frogAttrs[frogNumber].isOwned;
		}
		return false;
	}
	
	public static bool IsFrogUnowned(int frogNumber)
	{
		return !IsFrogOwned(frogNumber);
	}
	
	/// <summary>
	/// Returns true as soon as any unowned frog is affordable.
	/// </summary>
	public static bool CanAffordNewFrog()
	{
		// Relies on FrogButtonManager.RefreshFrogData to have frogAttrs filled before the loop
		// reads it.
		if(!FrogButtonManager.frogDataHasLoadedPreviously)
		{
			FrogButtonManager.RefreshFrogData();
		}
		
		for(int i = 0; i < frogAttrs.Length; i++)
		{
			if(!frogAttrs[i].isOwned && CanAffordFrog(i))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Stores the number as given without a range check. GetCurrentFrog and every lookup that uses
	/// it will index with that value.
	/// </summary>
	public static void SetCurrentFrog(int frogNumber)
	{
		string currentKey = GetCurrentFrogKey();
		PlayerPrefs.SetInt(currentKey, frogNumber);
	}
	
	/// <summary>
	/// Reads PlayerPrefs on every call and falls back to frog 0 when no choice has been stored.
	/// </summary>
	public static int GetCurrentFrog()
	{
		string currentKey = GetCurrentFrogKey();
		if(!PlayerPrefs.HasKey(currentKey))
		{
			currentFrog = 0;
		}
		else
		{
			currentFrog = PlayerPrefs.GetInt(currentKey);
		}
		return currentFrog;
	}
	
	public static string GetFrogName()
	{
		return GetFrogName(GetCurrentFrog());
	}
	
	public static string GetFrogName(int frogNumber)
	{
		return GetFrogAttrs()[frogNumber].name;
	}
	
	/// <summary>
	/// Draws from the shared RandomIndex, skipping poly-proof frogs. With 14 of 64 frogs listed as
	/// poly-proof, a draw is usually found early.
	/// </summary>
	public static int GetRandomFrog()
	{
		if(randomFrog == null)
		{
			randomFrog = new HelpMath.RandomIndex(frogsTotal);
		}
		
		bool foundFrog = false;
		int frogNum = 0;
		// At most 20 draws are made, so the loop always ends even if every draw lands on a
		// poly-proof frog.
		for(int i = 0; i < 20; i++)
		{
			frogNum = randomFrog.GetNext();
			if(!IsPolyProofFrog(frogNum))
			{
				foundFrog = true;
				break;
			}
		}
		
		// After 20 poly-proof draws, the result of ForceTo(0) is returned instead.
		if(!foundFrog)
		{
			frogNum = randomFrog.ForceTo(0);
		}
		return frogNum;
	}
	
	
	//STATIC> string constants for mystery character frogs
	public static intString[] unlockMysteryFrogText = new intString[] 
	{
		new intString(0,"Congratulations"),
		new intString(31, "For finding the green snake"),
		new intString(38,"For playing shark-chicken"),
		new intString(39, "Deep in the wood"),
		new intString(42,"From the stars above"),
		new intString(48,"For watching lotsa vids"),
		new intString(57,"For finding the party"),
		new intString(59,"From the jaws of that croc"),
	};
	
	/// <summary>
	/// Builds the two-line unlock message. For example, frog 31 gives "For finding the green
	/// snake", a newline, then "you unlocked". A frog without an entry uses entry 0's
	/// "Congratulations".
	/// </summary>
	public static string GetMysteryFrogUnlockedText(int frogNumber)
	{
		string unlockOrigin;
		if(!HelpMath.Contains(unlockMysteryFrogText, frogNumber, out unlockOrigin))
		{
			unlockOrigin = unlockMysteryFrogText[0].valueString;
		}
		return unlockOrigin + '\n' + unlockMysteryFrogTextEnd;
	}
	


#region FROG ATTRIBUTES
	//REGION: FROG ATTRIBUTES!
	//immunities
	private static HelpMath.IntPair[] snakeProofFrogs = new HelpMath.IntPair[]{
		new HelpMath.IntPair(31, 0),
	};
	/// <summary>
	/// In the immunity tables the second number is a resistance level that GetFrogImmunity reads: 0
	/// means full immunity, and any other value means immunity that is not full. For example, frog
	/// 27 is fully fire proof while frog 44 is only fire resistant.
	/// </summary>
	private static HelpMath.IntPair[] fishProofFrogs = new HelpMath.IntPair[]{
		new HelpMath.IntPair(12, 0),
	};
	private static HelpMath.IntPair[] crocProofFrogs = new HelpMath.IntPair[]{
		new HelpMath.IntPair(56, 0),
	};
	private static HelpMath.IntPair[] fireResistantFrogs = new HelpMath.IntPair[]{
		new HelpMath.IntPair(44, 1),
	};
	private static HelpMath.IntPair[] fireProofFrogs = new HelpMath.IntPair[]{
		new HelpMath.IntPair(27, 0),
	};
	/// <summary>
	/// These frogs report AttackType.All, and with resistance 1 they are not fully immune.
	/// </summary>
	private static HelpMath.IntPair[] allResistantFrogs = new HelpMath.IntPair[]{
		new HelpMath.IntPair(8, 1),
		new HelpMath.IntPair(17, 1),
		new HelpMath.IntPair(29, 1),
	};
	
	//foolish spells
	private static int[] speedingFrogs = new int[] {
		21,
	};
	private static int[] magneticFrogs = new int[]{
		22,
	};
	
	//others
	private static int[] polymorphFrogs = new int[]{
		5,
	};
	
	private static int[] bigHeadFrogs = new int[]{
		27,
		43,
		44,
		50,
		51,
		58,
		60,
		59,
		48,
		45,
		34,
		31,
		29,
		26,
		17,
		16,
		12,
	};
	
	//evil catches
	private static HelpMath.FlintPair[] slowCatchFrogs = new HelpMath.FlintPair[]{
		new HelpMath.FlintPair(57,0.3f),
		new HelpMath.FlintPair(54,0.2f),
		new HelpMath.FlintPair(61,0.2f),
		new HelpMath.FlintPair(62,0.3f),
	};

	//fling
	private static FrogFlightData[] flyingFrogs = new FrogFlightData[]{
		new FrogFlightData(11, null),
		new FrogFlightData(27, null),
		new FrogFlightData(50, 2f),
		new FrogFlightData(54, 2.3f),
		new FrogFlightData(62, 3.5f),
	};
	
	/// <summary>
	/// DoesFrogFlap copies the duration and three flags from the matching entry. A frog not listed
	/// gets duration 0 with every flag false.
	/// </summary>
	private static FrogFlapData[] flappingFrogs = new FrogFlapData[]{
		new FrogFlapData(11, 0.1f, false, false, false),
		new FrogFlapData(27, 0.1f, false, false, false),
		new FrogFlapData(42, 0.075f, true, true, false),
		new FrogFlapData(43, 0.2f, false, false, false),
		new FrogFlapData(49, 0.05f, true, true, false),
		new FrogFlapData(50, 0.1f, true, true, false),
		new FrogFlapData(51, 0.5f, true, true, false),
		new FrogFlapData(53, 0.05f, true, true, false),
		new FrogFlapData(54, 0.4f, true, true, true),
		new FrogFlapData(57, 0.25f, true, true, false),
		new FrogFlapData(58, 0.1f, false, true, false),
		new FrogFlapData(60, 0.1f, true, true, false),
		new FrogFlapData(62, 0.075f, true, true, false),
		new FrogFlapData(63, 0.05f, true, true, false),
	};
	
	/// <summary>
	/// A null multiplier still counts as swimming; DoesFrogSwim returns true and passes the null
	/// on.
	/// </summary>
	private static FrogSwimData[] swimmingFrogs = new FrogSwimData[]{
		new FrogSwimData(12, 1.2f, true),
		new FrogSwimData(43, 1.1f, false),
		new FrogSwimData(51, 1.2f, true),
		new FrogSwimData(54, null, true),
		new FrogSwimData(57, null, true),
		new FrogSwimData(58, null, true),
		new FrogSwimData(59, 1.2f, true),
		new FrogSwimData(63, null, true),
	};
	
	/// <summary>
	/// GetRandomFrog skips any frog listed here.
	/// </summary>
	private static int[] polyProofFrogs = new int[]{
		5,
		9,
		19,
		21,
		33,
		36,
		37,
		39,
		40,
		41,
		42,
		48,
		57,
		59,
	};
	
	private static int[] parachuteTransitionFrogs = new int[]{
		54,
	};
	private static int[] holdParacatchFrogs = new int[]{
		53,
		54,
	};

	//Transistion
	private static int[] jumpingFrameAfterFlapFrogs = new int[]{ //show jumping frame
		42,
		53,
		62,
		63,
	};
	private static int[] sittingFrameAfterFlapFrogs = new int[] { //show sitting frame
		49,
	};

	//SOUND
	private static int[] chainsawCatchFrogs = new int[]{46};
	/// <summary>
	/// Empty arrays still hold their slot in allAltCatchSoundFrogs, which keeps the later sound
	/// numbers fixed. For example, cannon stays at index 3. The same holds for the empty paracatch
	/// arrays below.
	/// </summary>
	private static int[] gunCatchFrogs = new int[0];
	private static int[] machinegunCatchFrogs = new int[]{47};
	private static int[] cannonCatchFrogs = new int[]{57};
	private static int[] electricCatchFrogs = new int[]{48};
	private static int[] hiyaCatchFrogs = new int[]{49};
	private static int[] songCatchFrogs = new int[]{51};
	private static int[] yipCatchFrogs = new int[]{58};
	private static int[] laserCatchFrogs = new int[]{50};
	private static int[] laserSwordCatchFrogs = new int[0];
	private static int[] laserBlastCatchFrogs = new int[]{54};
	private static int[] fireCatchFrogs = new int[]{27};
	private static int[] stabCatchFrogs = new int[]{56, 59};
	private static int[] whipCatchFrogs = new int[]{53, 63};
	
	//ALL ALT CATCH
	private static int[][] allAltCatchSoundFrogs = new int[][]{
		chainsawCatchFrogs,
		gunCatchFrogs,
		machinegunCatchFrogs,
		cannonCatchFrogs,
		electricCatchFrogs,
		hiyaCatchFrogs,
		songCatchFrogs,
		yipCatchFrogs,
		laserCatchFrogs,
		laserSwordCatchFrogs,
		laserBlastCatchFrogs,
		fireCatchFrogs,
		stabCatchFrogs,
		whipCatchFrogs,
	};
	
	//PARACATCH
	private static int[] chainsawParacatchFrogs = new int[0];
	private static int[] gunParacatchFrogs = new int[]{53};
	private static int[] machinegunParacatchFrogs = new int[0];
	private static int[] cannonParacatchFrogs = new int[0];
	private static int[] electricParacatchFrogs = new int[0];
	private static int[] hiyaParacatchFrogs = new int[0];
	private static int[] songParacatchFrogs = new int[0];
	private static int[] yipParacatchFrogs = new int[0];
	private static int[] laserParacatchFrogs = new int[0];
	private static int[] laserSwordParacatchFrogs = new int[0];
	private static int[] laserBlastParacatchFrogs = new int[]{54};
	private static int[] fireParacatchFrogs = new int[0];
	private static int[] stabParacatchFrogs = new int[0];
	private static int[] whipParacatchFrogs = new int[]{63};
	
	//ALL ALT PARACATCH
	private static int[][] allAltParacatchSoundFrogs = new int[][]{
		chainsawParacatchFrogs,
		gunParacatchFrogs,
		machinegunParacatchFrogs,
		cannonParacatchFrogs,
		electricParacatchFrogs,
		hiyaParacatchFrogs,
		songParacatchFrogs,
		yipParacatchFrogs,
		laserParacatchFrogs,
		laserSwordParacatchFrogs,
		laserBlastParacatchFrogs,
		fireParacatchFrogs,
		stabParacatchFrogs,
		whipParacatchFrogs,
	};
	
	//FLAP SOUNDS
	private static int[] smallWingFlapFrogs = new int[]{11, 27};
	private static int[] midWingFlapFrogs = new int[]{53, 63};
	private static int[] bigWingFlapFrogs = new int[]{43};
	private static int[] bicycleFlapFrogs = new int[]{49};
	private static int[] hoverFlapFrogs = new int[]{42};
	private static int[] thrusterFlapFrogs = new int[]{54};
	
	//ALL ALT, for simple sound choose
	private static int[][] allAltFlapSoundFrogs = new int[][]{
		smallWingFlapFrogs,
		midWingFlapFrogs,
		bigWingFlapFrogs,
		bicycleFlapFrogs,
		hoverFlapFrogs,
		thrusterFlapFrogs,
	};
	
	//ALL ALT DEATH
	private static int[] yaaaDeathSoundFrogs = new int[]{49};
	
	/// <summary>
	/// The grouped arrays reference the arrays declared above them. Static field initializers run
	/// in textual order, so each group must come after its members, or it would hold nulls.
	/// </summary>
	private static int[][] allAltDeathSoundFrogs = new int[][]{
		yaaaDeathSoundFrogs,
	};
	//end sounds
	
	//NumberOfPartstoExplode
	private static int[] explode4Parts = new int[]{
		8,
		17,
		27,
		44,
		53,
	};
	/// <summary>
	/// GetFrogExplodePartsData checks this table before the four-part one. A frog listed in both
	/// would therefore end up with 4.
	/// </summary>
	private static int[] explode2Parts = new int[]{
		29,
	};
	
	//alt frame extra
	private static int[] altFramesStandard = new int[]{
		8,
		29,
		44,
	};
	
	/// <summary>
	/// Each pair maps a frog to another frog's frame number. For example, frog 17 uses frame "16".
	/// </summary>
	private static HelpMath.IntPair[] altFramesSwitch = new HelpMath.IntPair[] {new HelpMath.IntPair(17,16)};
	
	private static FrogFlamabilityData[] flamableFrogs = new FrogFlamabilityData[]{
		new FrogFlamabilityData(27, 1f, 0.15f, 0.5f),
		new FrogFlamabilityData(44, 2f, 0f, 0.3f),
	};
	
	private static FrogFlameColors[] altFlameColors = new FrogFlameColors[] {
		new FrogFlameColors(5,114,0,255,	0,181,255,	85,93,254),
		new FrogFlameColors(6,255,255,255,	253,114,255,	255,23,220),
		new FrogFlameColors(10,255,255,255,	185,133,255,	109,1,255),
		new FrogFlameColors(29,254,254,221,	255,230,114,	254,201,85),
		new FrogFlameColors(30,11,0,0,		229,0,52,	137,0,31),
		new FrogFlameColors(33,255,231,57,	255,153,43,	255,187,0),
		new FrogFlameColors(39,0,11,0,		0,229,0,	0,137,0),
		new FrogFlameColors(42,255,252,144,	241,255,0,	108,241,103),
		new FrogFlameColors(43,75,0,92,		224,82,255,	252,6,255),
		new FrogFlameColors(44,255,228,79,	255,172,82,	255,83,6),
		new FrogFlameColors(45,255,255,218,	77,240,255,	6,203,255),
		new FrogFlameColors(48,255,255,0,	255,255,255,	255,255,0),
		new FrogFlameColors(52,255,255,218,	77,240,255,	6,203,255),
		new FrogFlameColors(61,255,255,218,	77,240,255,	6,203,255),
	};
	
	//tongue
	private static frogTongueData[] scoreFrogAltTongueData = new frogTongueData[] {
		new frogTongueData(0, 7.955f),
		new frogTongueData(2, 188,114,159, 130,61,103, 8.062f, true),
		new frogTongueData(3, 8.021f),
		new frogTongueData(4, 8.027f),
		new frogTongueData(5, 255,97,19, 228,70,0, 8.027f, true),
		new frogTongueData(6, 8.038f),
		new frogTongueData(7, 254,112,146, 255,1,61, 8.004018f, true),
		new frogTongueData(10, 125,136,143, 105,115,121, 8.06f, true),
		new frogTongueData(11, 8.044f),
		new frogTongueData(12, false),
		new frogTongueData(13, false),
		new frogTongueData(14, 167,101,31, 125,77,21, 8.033f, true),
		new frogTongueData(15, 7.992f),
		new frogTongueData(16, 220,210,199, 203,179,133, 8.004018f, true),
		new frogTongueData(17, 121,116,124, 78,73,99, 8.004018f, true),
		new frogTongueData(18, 7.974f),
		new frogTongueData(20, false),
		new frogTongueData(22, false),
		new frogTongueData(23, 180,0,0, 54,9,1, 8.001f, true),
		new frogTongueData(24, false),
		new frogTongueData(25, 234,0,17, 188,0,18, 131,56,48, 8.07f, true),
		new frogTongueData(26, 243,89,115, 241,53,89, 8.016f, true),
		new frogTongueData(27, false),
		new frogTongueData(29, false),
		new frogTongueData(30, 210,30,68, 189,25,64, 82,0,45, 8.024f, true),
		new frogTongueData(31, 7.993f),
		new frogTongueData(32, 8.062f),
		new frogTongueData(33, 8.027f),
		new frogTongueData(34, 7.981f),
		new frogTongueData(39, false),
		new frogTongueData(42, 255,63,241, 180,0,148, 8.147f, true),
		new frogTongueData(43, 78,175,12, 11,75,56, 7.875f, true),
		new frogTongueData(44, false),
		new frogTongueData(45, 128,56,66, 96,0,9, 63,63,32, 7.994f, true),
		new frogTongueData(46, 202,116,104, 191,82,71, 100,33,20, 8.004018f, true),
		new frogTongueData(48, false),
		new frogTongueData(49, 255,107,33, 239,74,0, 91,53,76, 7.888f, true),
		new frogTongueData(50, false),
		new frogTongueData(51, false),
		new frogTongueData(52, false),
		new frogTongueData(53, false),
		new frogTongueData(54, false),
		new frogTongueData(55, 7.888f),
		new frogTongueData(56, 7.922f),
		new frogTongueData(57, 239,79,147, 218,53,130, 117,0,64, 7.95f, true),
		new frogTongueData(58, false),
		new frogTongueData(59, 255,107,33, 239,74,0, 91,53,76, 7.888f, true),
		new frogTongueData(60, 7.915f),
		new frogTongueData(61, false),
		new frogTongueData(62, false),
		new frogTongueData(63, false),
	};
	
	/// <summary>
	/// Adding an entry here is what makes SetFrogMaterialOn swap in the RGB material and set its
	/// three channel colors for that frog.
	/// </summary>
	private static FrogColorShiftData[] colorShiftFrogs = new FrogColorShiftData[0]{};
	//REGION END: FROG ATTRIBUTES!
	
	
	//REGION: FROG ABILITIES
	public static bool DoesFrogSpeed(int queryFrogNum)
	{
		return HelpMath.Contains(speedingFrogs, queryFrogNum);
	}
	
	public static bool DoesFrogMagnetize(int queryFrogNum)
	{
		return HelpMath.Contains(magneticFrogs, queryFrogNum);
	}
	
	public static bool DoesFrogPolymorph(int queryFrogNum)
	{
		return HelpMath.Contains(polymorphFrogs, queryFrogNum);
	}
	
	public static bool DoesFrogParachuteTransition(int queryFrogNum)
	{
		return HelpMath.Contains(parachuteTransitionFrogs, queryFrogNum);
	}
	
	public static bool DoesFrogHoldParacatch(int queryFrogNum)
	{
		return HelpMath.Contains(holdParacatchFrogs, queryFrogNum);
	}
	
	public static bool DoesFrogShowJumpingFrameAfterFlap(int queryFrogNum)
	{
		return HelpMath.Contains(jumpingFrameAfterFlapFrogs, queryFrogNum);
	}
	
	public static bool DoesFrogShowSittingFrameAfterFlap(int queryFrogNum)
	{
		return HelpMath.Contains(sittingFrameAfterFlapFrogs, queryFrogNum);
	}
	
	/// <summary>
	/// Returns true for every frog number; the argument is not consulted.
	/// </summary>
	public static bool DoesFrogNeedExtraHeadCollision(int queryFrogNum)
	{
		return true;
	}
	
	public static bool DoesFrogFly(int queryFrogNum)
	{
		float? flightForce;
		return DoesFrogFly(queryFrogNum, out flightForce);
	}
	
	/// <summary>
	/// Scans flyingFrogs for the first matching entry. For frogs 11 and 27 the force comes back
	/// null while the method still returns true, so callers must handle a flying frog with no set
	/// force.
	/// </summary>
	public static bool DoesFrogFly(int frogNumber, out float? flightForce)
	{
		bool found = false;
		flightForce = null;
		foreach(FrogFlightData flightData in flyingFrogs)
		{
			if(flightData.FrogNumber == frogNumber)
			{
				flightForce = flightData.FlyingForce;
				found = true;
				break;
			}
		}
		return found;
	}
	
	public static bool DoesFrogFlap(int queryFrogNum)
	{
		float flapTime;
		bool instantFlapping;
		bool hasFlapFrame;
		bool flapFirst;
		return DoesFrogFlap(queryFrogNum, out flapTime, out instantFlapping, out hasFlapFrame, out flapFirst);
	}
	
	/// <summary>
	/// Outputs are reset to zero and false first, so a frog not found always returns defined
	/// defaults.
	/// </summary>
	public static bool DoesFrogFlap(int frogNumber, out float flapTime, out bool instantFlapping, out bool hasFlapFrame, out bool flapFirst)
	{
		bool found = false;
		flapTime = 0f;
		instantFlapping = false;
		hasFlapFrame = false;
		flapFirst = false;
		foreach(FrogFlapData flapData in flappingFrogs)
		{
			if(flapData.FrogNumber == frogNumber)
			{
				flapTime = flapData.FlapDuration;
				instantFlapping = flapData.InstantFlapping;
				hasFlapFrame = flapData.HasAltFlapFrame;
				flapFirst = flapData.UseFlapFrameFirst;
				found = true;
				break;
			}
		}
		return found;
	}
	
	public static bool DoesFrogSwim(int queryFrogNum)
	{
		float? swimForceMultiplier;
		bool hasSwimFrame;
		return DoesFrogSwim(queryFrogNum, out swimForceMultiplier, out hasSwimFrame);
	}
	
	/// <summary>
	/// The first matching entry wins. A frog not listed gets a null multiplier and no swim frame.
	/// </summary>
	public static bool DoesFrogSwim(int frogNumber, out float? swimForceMultiplier, out bool hasSwimFrame)
	{
		bool found = false;
		swimForceMultiplier = null;
		hasSwimFrame = false;
		foreach(FrogSwimData swimData in swimmingFrogs)
		{
			if(swimData.FrogNumber == frogNumber)
			{
				swimForceMultiplier = swimData.SwimForceMultiplier;
				hasSwimFrame = swimData.HasAltSwimFrame;
				found = true;
				break;
			}
		}
		return found;
	}
	
	public static bool IsPolyProofFrog(int frogNum)
	{
		return HelpMath.Contains(polyProofFrogs, frogNum);
	}
	
	/// <summary>
	/// The checks run in a fixed order: snake, then fire (proof before resistant), then fish, croc
	/// and all. A frog listed in several tables takes the first match, along with that table's
	/// resistance.
	/// </summary>
	public static Immunity GetFrogImmunity(int queryFrogNum)
	{
		AttackType immuneTo;
		int resistance;
		if(HelpMath.Contains(snakeProofFrogs, queryFrogNum, out resistance))
		{
			immuneTo = AttackType.Snake;
		}
		else if(HelpMath.Contains(fireProofFrogs, queryFrogNum, out resistance) || HelpMath.Contains(fireResistantFrogs, queryFrogNum, out resistance))
		{
			immuneTo = AttackType.Fire;
		}
		else if(HelpMath.Contains(fishProofFrogs, queryFrogNum, out resistance))
		{
			immuneTo = AttackType.Fish;
		}
		else if(HelpMath.Contains(crocProofFrogs, queryFrogNum, out resistance))
		{
			immuneTo = AttackType.Croc;
		}
		else if(HelpMath.Contains(allResistantFrogs, queryFrogNum, out resistance))
		{
			immuneTo = AttackType.All;
		}
		else
		{
			immuneTo = AttackType.None;
		}
		
		// Full immunity needs a match and resistance 0. For example, frog 27 gives Fire and fully
		// immune, frog 44 gives Fire but not fully immune, and an unlisted frog gives None and
		// false.
		bool fullyImmune = immuneTo != AttackType.None && resistance == 0;
		return new Immunity(immuneTo, fullyImmune);
	}
	
	
	/// <summary>
	/// The four sitting overloads differ only in taking a Transform or a Renderer and in whether
	/// the frog defaults to the current one. A Transform must carry a Renderer, or the material
	/// calls throw.
	/// </summary>
	public static void SetSittingFrogMaterialOn(Transform sittingFrogTransform, Material sittingFrogRgbMaterial)
	{
		SetFrogMaterialOn(sittingFrogTransform.GetComponent<Renderer>(), sittingFrogRgbMaterial, GetCurrentFrog(), true);
	}
	
	public static void SetSittingFrogMaterialOn(Renderer sittingFrogRenderer, Material sittingFrogRgbMaterial)
	{
		SetFrogMaterialOn(sittingFrogRenderer, sittingFrogRgbMaterial, GetCurrentFrog(), true);
	}
	
	public static void SetSittingFrogMaterialOn(Transform sittingFrogTransform, Material sittingFrogRgbMaterial, int frogNumberToShow)
	{
		SetFrogMaterialOn(sittingFrogTransform.GetComponent<Renderer>(), sittingFrogRgbMaterial, frogNumberToShow, true);
	}
	
	public static void SetSittingFrogMaterialOn(Renderer sittingFrogRenderer, Material sittingFrogRgbMaterial, int frogNumberToShow)
	{
		SetFrogMaterialOn(sittingFrogRenderer, sittingFrogRgbMaterial, frogNumberToShow, true);
	}
	
	public static void SetParachutingFrogMaterialOn(Transform sittingFrogTransform, Material parachutingFrogRgbMaterial)
	{
		SetFrogMaterialOn(sittingFrogTransform.GetComponent<Renderer>(), parachutingFrogRgbMaterial, GetCurrentFrog(), false);
	}
	
	public static void SetParachutingFrogMaterialOn(Renderer sittingFrogRenderer, Material parachutingFrogRgbMaterial)
	{
		SetFrogMaterialOn(sittingFrogRenderer, parachutingFrogRgbMaterial, GetCurrentFrog(), false);
	}
	
	public static void SetParachutingFrogMaterialOn(Transform sittingFrogTransform, Material parachutingFrogRgbMaterial, int frogNumberToShow)
	{
		SetFrogMaterialOn(sittingFrogTransform.GetComponent<Renderer>(), parachutingFrogRgbMaterial, frogNumberToShow, false);
	}
	
	public static void SetParachutingFrogMaterialOn(Renderer sittingFrogRenderer, Material parachutingFrogRgbMaterial, int frogNumberToShow)
	{
		SetFrogMaterialOn(sittingFrogRenderer, parachutingFrogRgbMaterial, frogNumberToShow, false);
	}
	
	/// <summary>
	/// Applies the frog's sitting or parachute texture to the renderer. Only a frog listed in
	/// colorShiftFrogs first gets the RGB material with its three channel colors.
	/// </summary>
	private static void SetFrogMaterialOn(Renderer frogRenderer, Material frogRgbMaterial, int frogNumberToShow, bool useSittingFrame)
	{
		FrogColorShiftData? colorShiftData;
		// The material is replaced before its colors are set, so the colors land on the renderer's
		// instance of the new material.
		if(FrogCanColorShift(frogNumberToShow, out colorShiftData))
		{
			frogRenderer.material = frogRgbMaterial;
			
			Color[] frameColors = colorShiftData.Value.GetColors(true);
			
			frogRenderer.material.SetColor("_ColorR",frameColors[0]);
			frogRenderer.material.SetColor("_ColorG",frameColors[1]);
			frogRenderer.material.SetColor("_ColorB",frameColors[2]);
		}
		
		// The frame name and frog number form the resource path, for example "FROG_STAND_12" or
		// "FROG_PARACHUTE_5".
		string frameName = useSittingFrame ? "FROG_STAND" : "FROG_PARACHUTE";
		
		frogRenderer.material.mainTexture = GetFrogFrame(frameName,frogNumberToShow);
	}
#endregion //FROG ATTRIBUTES
	
	
	//REGION: FROG BODY RELATED EFFECTS
	public static Texture2D GetFrogFrame(string frameName)
	{
		return GetFrogFrame(frameName, GetCurrentFrog().ToString());
	}
	
	public static Texture2D GetFrogFrame(string frameName, int frogNumber)
	{
		return GetFrogFrame(frameName, frogNumber.ToString());
	}
	
	/// <summary>
	/// Resources.Load returns null when no texture exists at "frameName_frameIndex", so a missing
	/// frame leaves the material without a texture.
	/// </summary>
	public static Texture2D GetFrogFrame(string frameName, string frameIndex)
	{
		return (Texture2D)Resources.Load(frameName + "_" + frameIndex,typeof(Texture2D));
	}
	
	//STATIC frog related attributes
	public static string GetCurrentFrogAlt()
	{
		return GetCurrentFrogAlt(GetCurrentFrog());
	}
	
	/// <summary>
	/// Frogs in altFramesStandard get their own number plus "A", so 8 gives "8A". Switched frogs
	/// get the mapped number, so 17 gives "16", and any other frog gives null.
	/// </summary>
	public static string GetCurrentFrogAlt(int queryFrogNum)
	{
		if(HelpMath.Contains(altFramesStandard, queryFrogNum))
		{
			return queryFrogNum.ToString()+"A";
		}
		
		int altNum;
		if(HelpMath.Contains(altFramesSwitch, queryFrogNum, out altNum))
		{
			return altNum.ToString();
		}
		
		return null;
	}
	
	public static intString GetFrogExplodePartsData()
	{
		return GetFrogExplodePartsData(GetCurrentFrog());
	}
	
	/// <summary>
	/// Returns 2 for frog 29, 4 for frogs 8, 17, 27, 44 and 53, and 0 for every other frog.
	/// </summary>
	public static intString GetFrogExplodePartsData(int queryFrogNum)
	{
		int queryTotalParts = 0;
		if(HelpMath.Contains(explode2Parts, queryFrogNum))
		{
			queryTotalParts = 2;
		}
		if(HelpMath.Contains(explode4Parts, queryFrogNum))
		{
			queryTotalParts = 4;
		}
		return new intString(queryFrogNum.ToString(), queryTotalParts);
	}
	
	public static bool FrogIsFlamable(out float onFireDuration, out Vector2 flamesOffset)
	{
		return FrogIsFlamable(GetCurrentFrog(), out onFireDuration, out flamesOffset);
	}
	
	/// <summary>
	/// The first matching entry wins. An unlisted frog gets duration 0 and a zero offset with
	/// false.
	/// </summary>
	public static bool FrogIsFlamable(int frogNumber, out float onFireDuration, out Vector2 flamesOffset)
	{
		for(int i = 0; i < flamableFrogs.Length; i++)
		{
			if(frogNumber == flamableFrogs[i].FrogNumber)
			{
				onFireDuration = flamableFrogs[i].OnFireDuration;
				flamesOffset = flamableFrogs[i].FlamesOffset;
				return true;
			}
		}
		
		onFireDuration = 0f;
		flamesOffset = Vector2.zero;
		return false;
	}
	
	public static bool FrogHasAltFlameColors(out Color flameColorInner, out Color flameColorOuter, out Color flameColorOutline, out Color burntColor)
	{
		return FrogHasAltFlameColors(GetCurrentFrog(), out flameColorInner, out flameColorOuter, out flameColorOutline, out burntColor);
	}
	
	/// <summary>
	/// An unlisted frog gets the FrogFlameColors defaults, so the out values are usable even when
	/// the method returns false.
	/// </summary>
	public static bool FrogHasAltFlameColors(int frogNumber, out Color flameColorInner, out Color flameColorOuter, out Color flameColorOutline, out Color burntColor)
	{
		for(int i = 0; i < altFlameColors.Length; i++)
		{
			if(frogNumber == altFlameColors[i].FrogNumber)
			{
				flameColorInner = altFlameColors[i].InnerColor;
				flameColorOuter = altFlameColors[i].OuterColor;
				flameColorOutline = altFlameColors[i].OutlineColor;
				burntColor = altFlameColors[i].BurntColor;
				return true;
			}
		}
		
		flameColorInner = FrogFlameColors.DefaultInnerColor;
		flameColorOuter = FrogFlameColors.DefaultOuterColor;
		flameColorOutline = FrogFlameColors.DefaultOutlineColor;
		burntColor = FrogFlameColors.DefaultBurntColor;
		return false;
	}
	
	public static bool FrogHasAltTongue(out Color tongueColorUpper, out Color tongueColorLower, out Color lipColor, out float bodyHeight, out bool showTongue)
	{
		return FrogHasAltTongue(GetCurrentFrog(), out tongueColorUpper, out tongueColorLower, out lipColor, out bodyHeight, out showTongue);
	}
	
	/// <summary>
	/// An unlisted frog gets body height 0, white colors and a visible tongue. Entries built with
	/// only false still count as found, so those frogs return true.
	/// </summary>
	public static bool FrogHasAltTongue(int frogNumber, out Color tongueColorUpper, out Color tongueColorLower, out Color lipColor, out float bodyHeight, out bool showTongue)
	{
		for(int i = 0; i < scoreFrogAltTongueData.Length; i++)
		{
			if(frogNumber == scoreFrogAltTongueData[i].FrogNumber)
			{
				bodyHeight = scoreFrogAltTongueData[i].BodyHeight;
				tongueColorUpper = scoreFrogAltTongueData[i].TongueColorUpper;
				tongueColorLower = scoreFrogAltTongueData[i].TongueColorLower;
				lipColor = scoreFrogAltTongueData[i].LipColor;
				showTongue = scoreFrogAltTongueData[i].ShowTongue;
				return true;
			}
		}
		
		bodyHeight = 0f;
		tongueColorUpper = tongueColorLower = lipColor = Color.white;
		showTongue = true;
		return false;
	}
	
	public static bool FrogHasAltCatchFlyTime(out float catchTime)
	{
		return FrogHasAltCatchFlyTime(GetCurrentFrog(), out catchTime);
	}
	
	/// <summary>
	/// An unlisted frog gets -1 as the catch time, which no listed frog uses; listed frogs have
	/// times such as 0.3 for frog 57.
	/// </summary>
	public static bool FrogHasAltCatchFlyTime(int frogNumber, out float catchTime)
	{
		for(int i = 0; i < slowCatchFrogs.Length; i++)
		{
			if(frogNumber == slowCatchFrogs[i].intValue)
			{
				catchTime = slowCatchFrogs[i].floatValue;
				return true;
			}
		}
		
		catchTime = -1f;
		return false;
	}
	
	public static bool FrogHasAltCatchFlySound(out int soundNumber)
	{
		return FrogHasAltCatchFlySound(GetCurrentFrog(), out soundNumber);
	}
	
	public static bool FrogHasAltParacatchFlySound(out int soundNumber)
	{
		return FrogHasAltParacatchFlySound(GetCurrentFrog(), out soundNumber);
	}
	
	public static bool FrogHasAltDeathSound(out int soundNumber)
	{
		return FrogHasAltDeathSound(GetCurrentFrog(), out soundNumber);
	}
	
	public static bool FrogHasAltFlapSound(out int soundNumber)
	{
		return FrogHasAltFlapSound(GetCurrentFrog(), out soundNumber);
	}
	
	/// <summary>
	/// The sound number is the index of the group that holds the frog. For example, frog 57 is in
	/// cannonCatchFrogs at index 3, so it gets 3, and frog 49's flap sound is 3 (bicycle).
	/// </summary>
	public static bool FrogHasAltCatchFlySound(int frogNumber, out int soundNumber)
	{
		return TryFindIn(allAltCatchSoundFrogs, frogNumber, out soundNumber);
	}
	
	public static bool FrogHasAltParacatchFlySound(int frogNumber, out int soundNumber)
	{
		return TryFindIn(allAltParacatchSoundFrogs, frogNumber, out soundNumber);
	}
	
	public static bool FrogHasAltDeathSound(int frogNumber, out int soundNumber)
	{
		return TryFindIn(allAltDeathSoundFrogs, frogNumber, out soundNumber);
	}
	
	public static bool FrogHasAltFlapSound(int frogNumber, out int soundNumber)
	{
		return TryFindIn(allAltFlapSoundFrogs, frogNumber, out soundNumber);
	}
	
	/// <summary>
	/// Returns the index of the group containing queryNumber, or -1 with false.
	/// </summary>
	private static bool TryFindIn(int[][] queryArrays, int queryNumber, out int numberOfArrayFoundIn)
	{
		bool foundArray = false;
		numberOfArrayFoundIn = -1;
		for(int i = 0; i < queryArrays.Length; i++)
		{
			for(int j = 0; j < queryArrays[i].Length; j++)
			{
				if(queryNumber == queryArrays[i][j])
				{
					numberOfArrayFoundIn = i;
					foundArray = true;
					// The break leaves only the inner loop, so scanning continues through later
					// groups; a number present in several groups would end with the last group's
					// index.
					break;
				}
			}
		}
		return foundArray;
	}

	public static bool FrogCanColorShift(out FrogColorShiftData? frogColorShiftData)
	{
		return FrogCanColorShift(GetCurrentFrog(), out frogColorShiftData);
	}
	
	/// <summary>
	/// Returns the first matching entry. Otherwise it returns a null value with false, which
	/// SetFrogMaterialOn takes to mean the material is left unchanged.
	/// </summary>
	public static bool FrogCanColorShift(int frogNumber, out FrogColorShiftData? frogColorShiftData)
	{
		for(int i = 0; i < colorShiftFrogs.Length; i++)
		{
			if(frogNumber == colorShiftFrogs[i].FrogNumber)
			{
				frogColorShiftData = colorShiftFrogs[i];
				return true;
			}
		}
		frogColorShiftData = null;
		return false;
	}
}
