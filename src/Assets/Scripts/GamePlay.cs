/*
 * Sets up one play session when the scene starts and holds the helpers that setup and the popups
 * use. Start resets time, audio and score, builds the popup sequences and mystery-frog data,
 * applies the chosen frog's abilities through SetPlayerAbilities, allocates the object pools,
 * places the HUD, picks day or night backgrounds from the device clock, runs the Init routines and
 * the first terrain generation, then picks at most one tip popup and maybe a sale popup. ShowPopup
 * and HidePopup share currentPopup and pauseMusicMode, pausing music and the cop car while a popup
 * is open and resuming them on close. PolymorphFrog reuses SetPlayerAbilities with the polymorph
 * step skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GamePlay : MonoBehaviour {

	/// <summary>
	/// The order of steps matters: thePlayerScript is fetched before SetPlayerAbilities calls into
	/// it, the pools are allocated before the Init calls fill them, and initialized is set only
	/// once setup is done.
	/// </summary>
	private void Start () {
		ServerConfigs.Refresh();

		gameOverShareSnapButton.gameObject.SetActive (false);

		Application.targetFrameRate = targetFrameRate;
		
		ArrangeEndGameButtonsBasedOnDevice();
		
		VideoSharingManager.Reset();
		
		// Both are reset to 1 for the new session; SetPlayerAbilities further down sets timeScale
		// again, to 1.5 for a frog that speeds.
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		
		GlobalSettings.playerDead = false;
		
		currentFrogNum = GlobalSettings.GetCurrentFrog ();

		//Limit the time here because Android devices reporting long starts of frames and stopping game = flap held down and player shoots up into the clouds
		Time.maximumDeltaTime = 0.05f;

		// These zeros are placeholders; bestScore is reloaded from GlobalSettings below and pushed
		// into bestScoreString.value.
		bestScore = 0;
		currentScore = 0;
		bestScoreString = new stringedInt( bestScore, "0" );
		currentScoreString = new stringedInt( currentScore, "0" );

		AdHelper.Initialise();
		AdHelper.LoadInterstisial();		
		
		// Fetched and initialized here because SetPlayerAbilities, called later in Start, calls
		// several methods on thePlayerScript.
		thePlayerScript = playerFrog.GetComponent<PlayerScript>();
		thePlayerScript.Initialize();
		playerFrogStatic = playerFrog;
		
		Helpers.HideItem( popupGroup );
		Helpers.HideItem( gameOverButtonsGroup );
		Helpers.HideItem( popupIapLoadingScreen );

		
		// The order inside each sequence fixes the index ShowPopup passes: buttons 0 OK and 1 Buy,
		// backgrounds 0 normal, 1 pause and 2 sale.
		popupButtons = new sequence( true
							,popupButtonOk
							,popupButtonBuy );
		popupBackground = new sequence( popupBackgroundNormal
							,popupBackgroundPauseMenu
							,popupBackgroundSale );
		// ShowPopup selects 1 for secret character, 2 for paused and 3 for the sale offer, whose
		// frog name goes into popupTitleText.
		popupTitle = new sequence( popupTitleHowTo //must match HOW_TO
							,popupTitleSecret //must match SECRET_CHARACTER
							,popupTitlePaused //must match PAUSED
							,popupTitleText
							);
		// ShowPopup selects image 0 for parachute, 1 for chopper, 2 for cat and 3 for the mystery
		// podium, and -1 hides them all.
		popupImage = new sequence( true
							,popupImageParachute //must match PARACHUTE
							,popupImageChopper //must match CHOPPER
							,popupImageCat //must match CAT
							,popupImagePodium ); //must match MYSTERY
		currentPopup = Popup.None;
		
		// The Vector2 is used as a pair of y values: x keeps the buy button's current local y and
		// y keeps popupButtonBuyNoSavingPos.
		popupButtonBuyPositions = new Vector2( popupButtonBuy.transform.localPosition.y, popupButtonBuyNoSavingPos );
		
		mysteryUfoFrames = new sequence( true
							,mysteryUfoFrameTransforms);
		
		// Maps each trigger Transform to a frog number; Dictionary.Add throws if two trigger
		// fields hold the same Transform.
		mysteryFrogTriggers = new Dictionary<Transform, int>();
		mysteryFrogTriggers.Add( mysterySkinnyTrigger, skinnyNumber );
		mysteryFrogTriggers.Add( mysteryUfoGroupTrigger, xenoNumber );
		mysteryFrogTriggers.Add( mysteryPartyTrigger, partyNumber );
		
		// This dictionary is not created here, so it must already exist, and Add throws if a frog
		// number is already a key; only the xeno entry gets a score value in its second argument.
		mysteryFrogTriggerShowChances.Add( skinnyNumber, new MysteryData( skinnyNumber
		                                 									,0
		                                 									,0
		                                 									,0.1f
		                                 									,true
		                                 									,false ) );
		mysteryFrogTriggerShowChances.Add( xenoNumber, new MysteryData( xenoNumber
		                                 								,scoreNeededToSeeXeno
		                                 								,0
		                                 								,0.25f
		                                 								,true
		                                 								,false ) );
		mysteryFrogTriggerShowChances.Add( scubaNumber, new MysteryData( scubaNumber
		                                 								,0
		                                 								,0
		                                 								,0.2f
		                                 								,false
		                                 								,false ) );
		mysteryFrogTriggerShowChances.Add( partyNumber, new MysteryData( partyNumber
		                                 								,0
		                                 								,0
		                                 								,0.1f
		                                 								,true
		                                 								,false ) );
		
		
		// gameOverButtonsPosDefault is captured so HidePopup can move the game-over buttons back
		// after a pause popup.
		hasShownParachuteTutorial = GlobalSettings.HasShownParaChuteTutorial();
		Helpers.HideItem(parachuteTutorialFrame1);
		Helpers.HideItem(parachuteTutorialFrame2);
		gameOverButtonsPosDefault = gameOverButtonsGroup.localPosition;
		
		splashParticles = waterSplashEmitter.GetComponent<ParticleSystem>();
		
		SetPlayerAbilities();

		scoreTextMesh = scoreText.GetComponent<TextMesh>();
		scoreTextShadowMesh = scoreTextShadow.GetComponent<TextMesh>();
		bestScoreTextMesh = bestScoreText.GetComponent<TextMesh>();
		bestScoreTextShadowMesh = bestScoreTextShadow.GetComponent<TextMesh>();
		scoreTextMesh.text = string.Empty;	//Start them empty until the timing is right to show the score
		scoreTextShadowMesh.text = string.Empty;
		bestScoreTextMesh.text = string.Empty;
		bestScoreTextShadowMesh.text = string.Empty;
		
		Helpers.HideItem(freeGiftButtonFrame1);
		Helpers.HideItem(freeGiftButtonFrame2);
		Helpers.HideItem(timeToFreeGiftNotificationText.transform);
		Helpers.HideItem(freeGiftInfoLabel);
		Helpers.HideItem(earnFliesForAdButtonFrame1);
		Helpers.HideItem(earnFliesForAdButtonFrame2);
		Helpers.HideItem(rateAppButtonFrame1);
		Helpers.HideItem(rateAppButtonFrame2);
		Helpers.HideItem(fliesEarnedInfoLabel);
		Helpers.HideItem(fliesEarnedText.transform);
		
		
		
		//Select world and show/hide specific ground and obstacles to match stage
		soundMusic = soundMusicCity;
		waterLevel = waterLevelCity;
		Helpers.ShowItem( groundCityFenceMaster );
		Helpers.ShowItem( groundBuildingSliceMaster.transform );
		Helpers.ShowItem( groundBuildingSliceMasterLHS.transform );
		Helpers.ShowItem( groundBuildingSliceMasterRHS.transform );
		Helpers.ShowItem( startPlatformCity );
		// startPlayerPosX is read after the fixed placement, so it always equals that x.
		playerFrog.transform.position = new Vector3(3.02531f, 2.05f, -0.1f);
		startPlayerPosX = playerFrog.position.x;
		
		
		Helpers.HideItem(chopperMaster.transform);
		
		
		//Get the current gift situation
		GiftRewardScheduler.CheckForGift();
		// The gift counter advances only while no free gift is waiting, but the flies-for-ad
		// counter advances every game until RewardForWatchingVideo clears it.
		if( ! GlobalSettings.HasFreeGift() ) {
			GiftRewardScheduler.IncrementGamesPlayedBetweenGiftScheduleShow();
		}
		GlobalSettings.IncrementGamesPlayedFliesForAdOffer();
		
		gravityForce = 22;
		
		bestScore = GlobalSettings.GetBestScore();
		bestScoreString.value = bestScore;
		
		ground1SliceWidth = groundCityFenceMaster.transform.localScale.x;
		
		moveVelocity.x = 4.0f;

		// groundSliceBuffer gets this size, and segmentNextLand below subtracts its length.
		int poolSize = 5;
		
		chopperBuffer = new Chopper[4];
		eelBuffer = new Eel[4];
		spearBuffer = new Spear[6];
		boostBuffer = new Boost[3];
		steamBuffer = new Steam[12];
		steamPipeBuffer = new SteamPipe[12];
		fireBuffer = new Fire[6];
		catBuffer = new Cat[4];
		crocBuffer = new Croc[4];
		parkSharkBuffer = new ParkShark[4];
		
		snakeBuffer = new Snake[4];
		crabBuffer = new Crab[8];
		letterBuffer = new Letter[8];
		spiderBuffer = new Spider[8];
		squidBuffer = new Squid[8];
		
		platformBuffer = new Platform[poolSize];
		cloudPool = new Cloud[poolSize];
		rafterPool = new Rafter[poolSize];
		flyBuffer = new Fly[50];
		groundSliceBuffer = new Transform[poolSize];
		groundPool = new Ground[5];
		groundPoolLHS = new Ground[3];
		groundPoolRHS = new Ground[3];
		
		parkGroundPool = new ParkGround[5];
		parkGroundPoolLHS = new ParkGround[3];
		parkGroundPoolRHS = new ParkGround[3];
		
		lakeGroundPool = new LakeGround[5];
		lakeGroundPoolLHS = new LakeGround[3];
		lakeGroundPoolRHS = new LakeGround[3];
		
		shortBuildingPool = new Ground[5];
		shortBuildingPoolLHS = new Ground[5];
		shortBuildingPoolRHS = new Ground[5];
		
		// With segmentsBeforeLandStarts at 12, land starts 12 - 5 = 7 segments on; with 3 the
		// result -2 is clamped to 0.
		segmentNextLand = GlobalSettings.segmentsBeforeLandStarts - groundSliceBuffer.Length;
		if( segmentNextLand < 0 ) {
			segmentNextLand = 0;
		}
		
		mainCamera = Camera.main;
		// The camera is lifted 0.2 here, and normalCameraYPos later records the lifted height.
		mainCamera.transform.position = new Vector3( mainCamera.transform.position.x
		                                   	 			,mainCamera.transform.position.y + 0.2f
		                                   	 			,mainCamera.transform.position.z );
		
		// topMargin is 0, so the y offsets below are the literal values.
		float topMargin = 0;
		
		Helpers.HideItem(gameOverParent);
		

		// Each HUD element is placed at an offset from a screen corner through the main camera, so
		// its spot follows the screen size.
		Helpers.SetTransformRelativeToCorner( Helpers.GUICorner.CORNER_TOP_LEFT, 0.5f, topMargin + 0.83f, pauseButton, mainCamera );
		Helpers.SetTransformRelativeToCorner( Helpers.GUICorner.CORNER_TOP_LEFT, 1.0f, topMargin + 0.5f, gemIcon, mainCamera );
		Helpers.SetTransformRelativeToCorner( Helpers.GUICorner.CORNER_TOP_LEFT, 0.5f, topMargin + 1.4f, gemIconSmall, mainCamera );
		
		Helpers.SetTransformRelativeToCorner( Helpers.GUICorner.CORNER_TOP_RIGHT, 0.9f, topMargin + 0.2f, scoreText.transform, mainCamera );
		Helpers.SetTransformRelativeToCorner( Helpers.GUICorner.CORNER_TOP_RIGHT, 0.5f, topMargin + 0.5f, flyScoreIcon.transform, mainCamera );
		Helpers.SetTransformRelativeToCorner( Helpers.GUICorner.CORNER_TOP_RIGHT, 0.4f, topMargin + 1.1f, bestScoreText.transform, mainCamera );
		Helpers.SetTransformRelativeToCorner( Helpers.GUICorner.CORNER_TOP_LEFT, 1.4f, topMargin + 0.5f, miniLetterMaster.transform, mainCamera );
		
		Helpers.SetTransformRelativeToCorner( Helpers.GUICorner.CORNER_BOTTOM_RIGHT, 0.5f, 0.5f, recordButtonUp, mainCamera );
		Helpers.SetTransformRelativeToCorner( Helpers.GUICorner.CORNER_BOTTOM_RIGHT, 0.5f, 0.5f, recordButtonDown, mainCamera );
		Helpers.HideItem( recordButtonUp );
		Helpers.HideItem( recordButtonDown );
		
		// The record button shows only when all four checks pass; otherwise both of its states
		// stay hidden.
		if( Helpers.HasInternetConnection()
		   && GlobalSettings.GetNumberOfGamesPlayed() > 3
		   && GlobalSettings.GetRecordingEnabled()
		   && VideoSharingManager.RecordingIsCurrentlyEnabled ) {
			Helpers.ShowItem( recordButtonUp );
		}
		Helpers.HideItem( gemIcon );
		Helpers.HideItem( gemIconSmall );
		
		copCarScriptObject = copCarGameObject.GetComponent<CopCar>();
		
		
		// SetNightMode runs before StartTheParty, so partyAnimator already has the backplane width
		// when a party begins.
		isCurrentlyNight = IsNight();
		if( isCurrentlyNight ) {
			SetNightMode( true );
		} else {
			SetNightMode( false );
		}
		
		
		if( mysteryFrogTriggerShowChances[partyNumber].ShouldBeShownNow() ) {
			StartTheParty();
		}
		
		
		// These Init calls fill the buffers allocated above, so they must follow those
		// allocations.
		InitFlies();
		InitRafters();
		InitGround();
		InitBuildings();
		InitParkGround();
		InitLakeGround();
		
		InitWords();
		InitSnakes();
		InitCrabs();
		InitSpiders();
		InitSquids();
		InitLetters();
		InitBoosts();
		InitChoppers();
		InitSteam();
		
		InitFires();
		InitCats();
		InitCrocs();
		InitParkSharks();

		InitShortBuildings();

		// The master objects are disabled and hidden only after every Init call has run.
		catMaster.DisableCat();
		crocMaster.Disable();
		parkSharkMaster.Disable();

		//Init terrain sections
		CreateNextTerrainSections(true);
		
		// Fills the text meshes emptied earlier with the current score and the loaded best score.
		RefreshScoreText();
		
		Helpers.HideItem(chopperMaster.transform);
		Helpers.HideItem(fireMaster.transform);
		Helpers.HideItem(flyMaster.transform);
		Helpers.HideItem(rafterMaster.transform);
		Helpers.HideItem(catMaster.transform);
		Helpers.HideItem(crocMaster.gameObject.transform);
		Helpers.HideItem(parkSharkMaster.transform);
		Helpers.HideItem(steamPipeMaster.transform);
		
		// Reads only characters 0, 2 and 4, so it fits a version string of the form d.d.d: "5.6.3"
		// gives 5*100 + 6*10 + 3 = 563.
		char[] getUnityVersion = Application.unityVersion.ToCharArray();
		unityVersion = ( (getUnityVersion[0] - '0') * 100 ) + ((getUnityVersion[2] - '0') * 10) + (getUnityVersion[4] - '0');
		
		// tempAllowVideoSharing is always false, so the share button is moved to x 0 whenever
		// recordedVideo is false.
		bool tempAllowVideoSharing = false;
		
		if( !tempAllowVideoSharing && !recordedVideo ) {
			HelpUnity.SetX(gameOverShareSnapButton, 0);
		}

		// Only one branch runs per start: chopper death, else cat death, else the parachute check;
		// each death flag is cleared once read.
		if( GlobalSettings.diedByChopperLastGame ) {
			GlobalSettings.diedByChopperLastGame = false;
			// The tip flag is stored before the popup opens, so the chopper tip shows only once.
			if( GlobalSettings.GetHasShownChopperTip() == false ) {
				GlobalSettings.SetHasShownChopperTip();
				
				ShowPopup( Popup.Chopper );
				
				Helpers.RegisterAppEventWithParameters(
								   "CHOPPER_TIP"
								   ,"NULL_PARAM"
								   ,"NULL_VALUE"
								   ,GetGameParams() );
			}
		} else if( GlobalSettings.diedByCatLastGame ) {
			GlobalSettings.diedByCatLastGame = false;
			if( GlobalSettings.GetHasShownCatTip() == false ) {
				GlobalSettings.SetHasShownCatTip();

				ShowPopup( Popup.Cat );
				
				Helpers.RegisterAppEventWithParameters(
								   "CAT_TIP"
								   ,"NULL_PARAM"
								   ,"NULL_VALUE"
								   ,GetGameParams() );
			}
		} else {

			// The parachute tip needs no parachute use last game, a stored tip count of at most 2
			// and a best score below 20.
			if( GlobalSettings.GetTimesUsedParachuteLastGame() == 0 &&
			    GlobalSettings.GetTimesShownParachuteTip() <= 2 &&
			    GlobalSettings.GetBestScore() < 20 ) {
				GlobalSettings.ShownParachuteTip();
			
				ShowPopup( Popup.Parachute );
			
				Helpers.RegisterAppEventWithParameters(
									   "PARACHUTE_TIP"
									   ,"TIMES_SHOWN"
									   ,""+GlobalSettings.GetTimesShownParachuteTip()
									   ,GetGameParams() );
			}
		}

		//If we're not already showing a popup, try to show frog sale popup
		if( !showingPopup && FrogSaleOfferManager.ShouldShowSalePopup() ) {
			// The sale popup is tried only when no tip popup is already up.
			ShowPopup( Popup.Sale );
		}

		//Maybe refresh Iap purchases
		if( FrogSaleOfferManager.ShouldRefreshPricesNow() ) {
			TryRefreshSaleFrogPrices();
		}

		// Music is held back while a popup is up; HidePopup starts it when the popup closes during
		// play.
		if( GlobalSettings.musicEnabled && !showingPopup ) {
			soundMusic.GetComponent<AudioSource>().Play();
		}
		
		// Both pan-down heights are offsets from the camera height after the 0.2 lift.
		normalCameraYPos = mainCamera.transform.position.y;
		panDownCameraYPos = normalCameraYPos - panDownCameraYOffset;
		panDownLakeCameraYPos = normalCameraYPos - panDownLakeCameraYOffset;
		
		initialized = true;
		
		// Players whose best score reaches mediumDifficultyScore skip short-building mode; others
		// start the run with buildingsInARowCounter at 1.
		if( GlobalSettings.GetBestScore() >= GlobalSettings.mediumDifficultyScore ) {
			shortBuildingMode = false;
		} else {
			buildingsInARowCounter = 1;
		}
	}
	
	//Helper function for Start.  Sets frog variables based on current frog number.
	private void SetPlayerAbilities() {
		// Uses the stored chosen frog and always runs the polymorph step, unlike the call from
		// PolymorphFrog.
		SetPlayerAbilities( GlobalSettings.GetCurrentFrog(), false );
	}
	
	//Helper function for Start, PolyMorphFrog.  Sets frog variables based on current frog number.
	private void SetPlayerAbilities( int currentFrogNum
	                               ,bool skipPolymorphCheck ) {

		// The parameter hides the field of the same name, so every lookup here uses the argument;
		// the field itself changes only in PolymorphFrog.
		float? floatParam;
		// A flying frog uses its own chute gravity when one is given, otherwise
		// flyingChuteGravityForce; any other frog gets 5.
		if( GlobalSettings.DoesFrogFly( currentFrogNum, out floatParam ) ) {
			if( floatParam != null ) {
				chuteGravityForce = (float)floatParam;
			} else {
				chuteGravityForce = flyingChuteGravityForce;
			}
		} else {
			chuteGravityForce = 5f;
		}
		
		if( GlobalSettings.DoesFrogMagnetize( currentFrogNum ) ) {
			flyMagnetMode = true;
		} else {
			flyMagnetMode = false;
		}
		
		// PolymorphFrog passes true so polyMode and the player's poly mode stay on while the frog
		// changes shape.
		if( !skipPolymorphCheck ) {
			if( GlobalSettings.DoesFrogPolymorph( currentFrogNum ) ) {
				polyMode = true;
				thePlayerScript.EnablePolyMode();
			} else {
				polyMode = false;
				thePlayerScript.DisablePolyMode();
			}
		}
		
		// This is a global flag, so it reflects whichever frog was applied last.
		if( GlobalSettings.DoesFrogNeedExtraHeadCollision( currentFrogNum ) ) {
			GlobalSettings.addExtraCollisionRegionToRHSOfHead = true;
		} else {
			GlobalSettings.addExtraCollisionRegionToRHSOfHead = false;
		}
		
		float flapForceDuration = 0;
		bool hasFlapFrameTemp = false;
		bool instantFlappingTemp = false;
		bool flapOnStartTemp = false;
		int? soundNumberParam = null;
		// A flapping frog copies its flap duration and frame flags; for any other frog flapTime
		// falls back to 0.1 and the flap flags are cleared.
		if( GlobalSettings.DoesFrogFlap( currentFrogNum
		                        		,out flapForceDuration
		                             	,out instantFlappingTemp
		                             	,out hasFlapFrameTemp
		                                ,out flapOnStartTemp ) ) {
			flappyMode = true;
			flapTime = flapForceDuration;
			instantFlapping = instantFlappingTemp;
			hasFlapFrame = hasFlapFrameTemp;
			flapOnStart = flapOnStartTemp;
			int soundTemp;
			if( GlobalSettings.FrogHasAltFlapSound( currentFrogNum, out soundTemp ) ) {
				soundNumberParam = soundTemp;
			}
		} else {
			flappyMode = false;
			flapTime = 0.1f;
			instantFlapping = false;
			hasFlapFrame = false;
		}
		// soundNumberParam stays null unless the frog has an alternate flap sound.
		thePlayerScript.SetSoundNumber( PlayerScript.PlayerAnimation.FRAME_FLAP
		                               ,soundNumberParam );
		
		float? swimKickForceMultiplierParam;
		bool hasSwimFrameTemp;
		// A swim multiplier missing or absent falls back to 1, which leaves the kick force
		// unchanged.
		if( GlobalSettings.DoesFrogSwim( currentFrogNum
		                         			,out swimKickForceMultiplierParam
		                         			,out hasSwimFrameTemp ) ) {
			hasSwimFrame = hasSwimFrameTemp;
			if( swimKickForceMultiplierParam != null ) {
				swimKickForceMultiplier = (float)swimKickForceMultiplierParam;
			} else {
				swimKickForceMultiplier = 1;
			}
		} else {
			hasSwimFrame = false;
			swimKickForceMultiplier = 1;
		}
		
		hasParachuteStartFrame = GlobalSettings.DoesFrogParachuteTransition( currentFrogNum );
		
		bool holdParachute = GlobalSettings.DoesFrogHoldParacatch( currentFrogNum );
		thePlayerScript.SetHoldParacatch( holdParachute );
		
		jumpingFrameAfterFlap = GlobalSettings.DoesFrogShowJumpingFrameAfterFlap( currentFrogNum );
		sittingFrameAfterFlap = GlobalSettings.DoesFrogShowSittingFrameAfterFlap( currentFrogNum );

		// Called after the flap, swim and parachute-start flags are all set, since it takes all
		// three.
		thePlayerScript.FlagLostFrames( hasFlapFrame
                					   ,hasSwimFrame
                					    ,hasParachuteStartFrame );
		
		float musicSpeedAndTimeScale = 1;
		// A speed frog runs at 1.5: Time.timeScale and the city music pitch move together so the
		// music keeps pace with the game.
		if( GlobalSettings.DoesFrogSpeed( currentFrogNum ) ) {
			musicSpeedAndTimeScale = 1.5f;
			soundMusicCity.GetComponent<AudioSource>().pitch = musicSpeedAndTimeScale;
			Time.timeScale = musicSpeedAndTimeScale;
		} else {
			musicSpeedAndTimeScale = 1.0f;
			soundMusicCity.GetComponent<AudioSource>().pitch = musicSpeedAndTimeScale;
			Time.timeScale = musicSpeedAndTimeScale;
		}
		
		Immunity immunity = GlobalSettings.GetFrogImmunity( currentFrogNum );
		if( immunity.type != AttackType.None ) {
			thePlayerScript.SetImmunity( immunity );
		} else {
			thePlayerScript.SetNoImmunity();
		}
		
		float catchFlyTimeMultiplier;
		// When the frog has no alternate catch time, PlayerScript.defaultCatchFlyTime is used.
		if( !GlobalSettings.FrogHasAltCatchFlyTime( currentFrogNum, out catchFlyTimeMultiplier ) ) {
			catchFlyTimeMultiplier = PlayerScript.defaultCatchFlyTime;
		}
		thePlayerScript.SetCatchFlyTime( catchFlyTimeMultiplier );
		
		// Catch and death sounds are passed offset by one, so 0 means the default sound and
		// alternate sound 0 becomes 1.
		int sound = 0;
		int audioParam;
		if( GlobalSettings.FrogHasAltCatchFlySound( currentFrogNum, out audioParam ) ) {
			sound = audioParam + 1;
		}
		thePlayerScript.SetSoundNumber( PlayerScript.PlayerAnimation.FRAME_CATCH_FLY, sound );
		
		// The paracatch sound uses null rather than 0 for no alternate, with the same offset by
		// one.
		int? alternateSound = null;
		if( GlobalSettings.FrogHasAltParacatchFlySound( currentFrogNum, out audioParam ) ) {
			alternateSound = audioParam + 1;
		}
		thePlayerScript.SetAlternateSoundNumber( PlayerScript.PlayerAnimation.FRAME_CATCH_FLY, alternateSound );
		
		sound = 0;
		if( GlobalSettings.FrogHasAltDeathSound( currentFrogNum, out audioParam ) ) {
			sound = audioParam + 1;
		}
		thePlayerScript.SetSoundNumber( PlayerScript.PlayerAnimation.FRAME_DEAD, sound );
		
		FrogColorShiftData? colorShiftSettings;
		// Color shifting is only switched on here; nothing in this method switches it off.
		if( GlobalSettings.FrogCanColorShift( currentFrogNum, out colorShiftSettings ) ) {
			thePlayerScript.EnableColorShifting( colorShiftSettings.Value );
		}
	}
	
	private void PolymorphFrog() {
		int newFrog;
		
		// Alternates between a random frog and the chosen frog: with a start score of 10 and 5 per
		// shift, score 20 gives 10 % 10 = 0, a random frog, and score 15 gives 5, the chosen frog;
		// scoreNeededPerShapeshift must not be 0.
		int tempScore = currentScore - GlobalSettings.scoreNeededToStartShapeshifting;
		if( tempScore % ( 2 * GlobalSettings.scoreNeededPerShapeshift ) == 0 ) {
			newFrog = GlobalSettings.GetRandomFrog();
		} else {
			newFrog = GlobalSettings.GetCurrentFrog();
		}
		
		thePlayerScript.PolyShiftTo( newFrog );
		
		// The polymorph step is skipped so poly mode stays on for the new shape.
		SetPlayerAbilities( newFrog, true );
		
		// Set last so the field matches the abilities just applied.
		currentFrogNum = newFrog;
	}
	
	private void ShowPopup( Popup popupToShow ) {
		// Popups that need no frog number pass 0.
		ShowPopup( popupToShow, 0 );
	}
	
	private void ShowPopup( Popup popupToShow
	                       ,int popupNumber ) {
		//Main variables
		int popupBackgroundToShow = 0;
		// -1 means hide: no image here, and below no podium frog and no buttons.
		int popupImageToShow = -1;
		int savedPopupTitleToShow = 0;
		int popupToButtonsToShow = 0;
		int showPopupXButtonAndFrog = -1;

		bool showPopupSalesPrice = false;
		string topPopupText = null;
		string bottomPopupText = null;
		string specialAbilityPopupText = null;

		// Cleared for every popup; only the sale case fills the price and saving again.
		ClearSalePopupPriceAndSaving();

		switch( popupToShow ) {
		case Popup.Parachute:
			topPopupText = popupTextParachute;
			popupImageToShow = 0;
			break;
		case Popup.Chopper:
			topPopupText = popupTextChopper;
			popupImageToShow = 1;
			break;
		case Popup.Cat:
			topPopupText = popupTextCat;
			popupImageToShow = 2;
			break;
		// An owned frog returns before anything is shown or unlocked, so no state changes.
		case Popup.Mystery:
			//Don't show a pop up if you already own this frog
			if( GlobalSettings.IsFrogOwned( popupNumber ) ) {
				return;
			}

			// The frog is unlocked before the popup appears, so it stays unlocked even if the
			// popup is never seen.
			GlobalSettings.UnlockMysteryFrog( popupNumber );
			savedPopupTitleToShow = 1; //Secret Frog
			popupImageToShow = 3; //Podium with empty style
			topPopupText = GlobalSettings.GetFrogName( popupNumber );
			bottomPopupText = GlobalSettings.GetMysteryFrogUnlockedText( popupNumber );
			showPopupXButtonAndFrog = popupNumber;
			pauseMusicMode = true;
			break;
		// Pause stops in-game sounds, uses the larger background and shows no buttons.
		case Popup.Pause:
			DisableAllInGameSounds();
			
			popupBackgroundToShow = 1; //Add what is necessary to make the background bigger
			savedPopupTitleToShow = 2; //Paused
			popupToButtonsToShow = -1; //none

			pauseMusicMode = true;
			break;
		// The sale popup fills its price now and registers a callback so a later price refresh can
		// rewrite it.
		case Popup.Sale:
			FrogSaleOfferManager.FrogOnOfferNow saleOffer = FrogSaleOfferManager.GetFrogOfferData();

			popupBackgroundToShow = 2; //Add what is necessary to make the background bigger
			savedPopupTitleToShow = 3; //Special Offer
			popupToButtonsToShow = 1; //For sale
			showPopupXButtonAndFrog = saleOffer.Number;
			topPopupText = saleOffer.Name;

			if( saleOffer.HasAbility ) {
				specialAbilityPopupText = "SPECIAL ABILITY:\n" + saleOffer.Ability;
			} else {
				specialAbilityPopupText = saleOffer.Description;
			}

			showPopupSalesPrice = true;

			pauseMusicMode = true;

			string iapFormattedPrice = saleOffer.GetIapFormattedPrice();
			string iapPriceAndSalesPercentage = saleOffer.SavingString;
			SetSalePopupPriceAndSaving( iapFormattedPrice, iapPriceAndSalesPercentage );
			FrogSaleOfferManager.SetRefreshPricesCallback( SetSalePopupPriceAndSaving );
			break;
		// An unknown popup is logged and returns before popupGroup is shown.
		default:
			Debug.LogError( HelpProof.ErrorUnhandled( popupToShow
			                                         ,"popupToShow"
			                                         ,"ShowPopup ()" ) );
			return;
		}
		
		Helpers.ShowItem( popupGroup );
		
		popupBackground.Show(popupBackgroundToShow);
		popupTitle.Show(savedPopupTitleToShow);
		//Frog name is the title in secret character and sale offer popups
		if( savedPopupTitleToShow == 3 ) { //Sale offer popup
			popupTitleText.text = topPopupText;
			popupTextLarge.text = null;
		} else {
			popupTitleText.text = null;
			popupTextLarge.text = topPopupText;
		}
		popupTextMystery.text = bottomPopupText;
		popupTextDescription.text = specialAbilityPopupText;
		// -1 hides all images; any other value shows that one index.
		if( popupImageToShow == -1 ) {
			popupImage.Hide();
		} else {
			popupImage.Show(popupImageToShow);
		}
		
		// Only mystery and sale popups set a frog number, so only they show the podium frog in its
		// sitting material.
		if( showPopupXButtonAndFrog == -1 ) {
			Helpers.HideItem( popupImagePodiumFrog.transform );
		} else {
			GlobalSettings.SetSittingFrogMaterialOn( popupImagePodiumFrog
			                                        ,sittingFrogRgbMaterial
			                                        ,showPopupXButtonAndFrog );
			Helpers.ShowItem( popupImagePodiumFrog.transform );
		}

		if( popupToButtonsToShow == -1 ) {
			popupButtons.Hide();
		} else {
			popupButtons.Show(popupToButtonsToShow);
		}
		// The X button shows only when a sale price is shown, which only the sale popup sets.
		if( showPopupSalesPrice ) {
			Helpers.ShowItem( popupButtonX );
		} else {
			Helpers.HideItem( popupButtonX );
		}
		
		currentPopup = popupToShow;
		
		// Music pauses only for popups that set pauseMusicMode; the tip popups leave it playing.
		if( pauseMusicMode && soundMusic.GetComponent<AudioSource>().isPlaying ) {
			soundMusic.GetComponent<AudioSource>().Pause();
		}
		
		// The cop car is paused only during play, not on the game-over screen.
		if( gameOverMode == false ) {
			copCarScriptObject.Pause();
		}
	}
	
	private void HidePopup() {
		Helpers.HideItem( popupGroup );
		
		// Ends up false either way, so the next popup starts without the flag.
		if( pauseMusicMode ) {
			pauseMusicMode = false;
		}
		
		// Closing the pause popup restores the shop button and the game-over button layout,
		// putting the buttons back at the position saved in Start.
		if( currentPopup == Popup.Pause ) {
			Helpers.ShowItem( gameOverShopButtonGroup );
			Helpers.HideItem( gameOverButtonsGroup );
			HelpUnity.SetXY( gameOverButtonsGroup, gameOverButtonsPosDefault, true );
			Helpers.ShowItem( gameOverLeaderboardButtonAndroid );
		}
		
		currentPopup = Popup.None;
		
		if( GlobalSettings.soundEnabled ) {
			soundClick.GetComponent<AudioSource>().Play();
		}
		
		// During play the cop car resumes, and music starts if enabled and silent, which also
		// starts it after a tip popup opened in Start.
		if( gameOverMode == false ) {
			copCarScriptObject.Resume();
			if( GlobalSettings.musicEnabled && !soundMusic.GetComponent<AudioSource>().isPlaying ) {
				soundMusic.GetComponent<AudioSource>().Play();
			}
		}
	}
	
	private void RefreshScoreText() {
		// The shadow mesh and the main mesh always get the same text.
		string textToPut = currentScoreString.valueString;
		scoreTextShadowMesh.text = textToPut;
		scoreTextMesh.text = textToPut;
		
		textToPut = "BEST: " + bestScoreString.valueString;
		bestScoreTextShadowMesh.text = textToPut;
		bestScoreTextMesh.text = textToPut;
	}
	
	private bool IsNight() {
		// True for hours 20 to 23 and 0 to 4, so 04:59 still counts as night and 05:00 is the
		// first day hour.
		if( System.DateTime.Now.Hour >= 20 || System.DateTime.Now.Hour <= 4 ) { //NIGHT: 20:00 - 04:00
			return true;
		} else { //DAY: 04:00-20:00
			return false;
		}
	}
	
	private void ShowHideBackgroundAndForegroundsBasedOnDevice() {
		// Hides all four city layers; SetNightMode then uses only the Android backgrounds.
		Helpers.HideItem( foregroundCityDay );
		Helpers.HideItem( foregroundCityNight );
		Helpers.HideItem( backgroundCityDay );
		Helpers.HideItem( backgroundCityNight );
	}
	
	private void SetNightMode( bool nightMode ) {
		ShowHideBackgroundAndForegroundsBasedOnDevice();

		// The unused Android background is hidden and the used one becomes slot 0.
		if( nightMode ) {
			Helpers.HideItem( backgroundCityDayAndroid );
			currentBackground[0] = backgroundCityNightAndroid;
		} else {
			Helpers.HideItem( backgroundCityNightAndroid );
			currentBackground[0] = backgroundCityDayAndroid;
		}
		
		//Create duplicates of the background
		for( int i = 0; i < 2; i++ ) {
			// Slot 0 is the scene object and slot 1 a new copy of it; the arrays need at least two
			// entries.
			if( i > 0 ) {
				currentBackground[i] = HelpUnity.InstantiateObject( currentBackground[0] );
			}
			currentBackgroundAnimator[i] = currentBackground[i].GetComponent<BackgroundAnimator>();

			// Copies are laid side by side: with backplaneWidth 20 they start at x 0 and x 20, and
			// both columns of the start table keep that x.
			float positionS = backplaneWidth * i;
			HelpUnity.SetX( currentBackground[i], positionS);
			currentBackplaneStartingPosition[i, 0] = positionS;
			currentBackplaneStartingPosition[i, 1] = positionS;
		}
		partyAnimator.SetBackplaneWidth( backplaneWidth );
	}
	
	private void StartTheParty() {
		Debug.Log("GAMEPLAY DEBUG: Starting a party!");
		partyAnimator.StartTheParty();
	}
	
	private void StopTheParty() {
		Debug.Log("GAMEPLAY DEBUG: Stopping a party!");
		partyAnimator.StopTheParty();
	}
	
	private void CreateNextTerrainSections() {
		// Start passes true for the first sections; every other caller uses false.
		CreateNextTerrainSections( false );
	}

	private void RewardForWatchingVideo() {
		// Clears the ad-offer counter that Start increments every game.
		GlobalSettings.AddFlies( GlobalSettings.earnFlyForAdsAmount );
		GlobalSettings.ClearGamesPlayedFliesForAdOffer();
		
		if( GlobalSettings.soundEnabled ) {
			soundPurchased.GetComponent<AudioSource>().Play();
		}
		
		Helpers.HideItem( earnFliesForAdButtonFrame1 );
		Helpers.HideItem( earnFliesForAdButtonFrame2 );
		Helpers.ShowItem( fliesEarnedInfoLabel );
		Helpers.ShowItem( fliesEarnedText.transform );
		Helpers.HideItem( earnFliesForAdButtonFrame1 );
		Helpers.HideItem( earnFliesForAdButtonFrame2 );
		fliesEarnedText.GetComponent<TextMesh>().text = string.Format( "{0} FLIES EARNED", GlobalSettings.earnFlyForAdsAmount );
		
		// Leaves only the flies-earned notice marked as shown and hides the free gift button.
		notificationEarnFliesButtonShown = false;
		notificationFliesEarnedButtonShown = true;
		notificationFreeGiftButtonShown = false;
		
		Helpers.HideItem( freeGiftButtonFrame2 );
		Helpers.HideItem( freeGiftButtonFrame1 );
		
		//If there is a mystery frog left to earn, show popup
		if( GlobalSettings.HaveEarntRewardVideosMysteryCharacter( teleNumber ) ) {
			ShowPopup( Popup.Mystery
			          ,teleNumber );
		} else {
			//Else just show particle explosion
			ParticleSystem partSys = flyJackpotExplosionParticles.GetComponent<ParticleSystem>();
			partSys.Play();
		}
	}

	IEnumerator QuickCaptureScreen() {
		// Waits for the end of the frame so the capture holds the fully drawn frame.
		yield return new WaitForEndOfFrame();
		texCaptureScreen = ScreenCapture.Capture();
		capturedOnceAlready = true;

		finishedCapture = true;
		// The crop is a square one fifth of the screen height: a 1080 pixel screen gives 216 by
		// 216, taken at the frog's death position in screen pixels.
		croppedCaptureWidth = Screen.height / 5;
		croppedCaptureHeight = croppedCaptureWidth;
		Texture2D croppedCapture = CropTextureToNew( croppedCaptureWidth
		                                            ,croppedCaptureHeight
		                                            ,(int)frogDeathScreenPos.x
		                                            ,(int)frogDeathScreenPos.y
		                                             ,texCaptureScreen );
		// The crop becomes the main texture of capturedScreenTransform's material.
		capturedScreenTransform.GetComponent<Renderer>().material.SetTexture("_MainTex",croppedCapture);
	}

	IEnumerator CaptureScreen() {
		yield return new WaitForEndOfFrame();
		texCaptureScreen = ScreenCapture.Capture();
		capturedOnceAlready = true;
		finishedCapture = true;

		// The banner is tried only after the capture and its flags are set.
		TryShowBanner();
	}
}
