/*
 * Runs the pooled-object and per-frame side of gameplay: parachute open and close, the cop car,
 * the mystery UFO, the tutorial tip and the game-over screen. Each Init method clones a master
 * object into every slot of a fixed array, parking most clones 9999 units to the left of their
 * master. The matching Add method then reuses those slots in round-robin order through its own
 * counter, which wraps to zero at the array length. OnChuteOpen and OnChuteClose share chuteOpen,
 * chuteTimer and gravityForce, and both read hitDeadlyObject. The game-over handler sets a share
 * flag that a later frame uses with CropTextureToNew and CombineTextures to build the share image.
 */
using UnityEngine;
using System;

public partial class GamePlay : MonoBehaviour {		
	/// <summary>
	/// Swaps between two tutorial frames. Smoothed frame time builds up in the counter, and each
	/// time it passes parachuteAnimationDelay the toggle flips and the counter resets. With a delay
	/// of 0.5 the visible frame changes about twice a second.
	/// </summary>
	void AnimateParachuteTutorialTip()
	{
		parachuteAnimationDelayCounter += Time.smoothDeltaTime;
		if(parachuteAnimationDelayCounter > parachuteAnimationDelay)
		{
			animateParachuteToggle = !animateParachuteToggle;
			parachuteAnimationDelayCounter = 0f;
			// Both frames are hidden first, so afterwards only the frame the toggle picks is
			// visible, whichever one was showing before.
			Helpers.HideItem(parachuteTutorialFrame1);
			Helpers.HideItem(parachuteTutorialFrame2);
			if(animateParachuteToggle)
			{
				Helpers.ShowItem(parachuteTutorialFrame2);
			}
			else
			{
				Helpers.ShowItem(parachuteTutorialFrame1);
			}
		}
	}

    /// <summary>
    /// Replaces miniLetters with one clone of miniLetterMaster per character of currentWordArray.
    /// Each clone is parented to the main camera and laid out in a row starting at the master's
    /// local position. The master is shown while the clones are made and hidden again at the end.
    /// </summary>
    void CreateMiniLettersForCurrentWord()
    {
	    Helpers.ShowItem(miniLetterMaster.transform);
	    int wordLength = currentWordArray.Length;
	    miniLetters = new Letter[wordLength];
	    float gap = 0.5f;
	    for (int c = 0; c < wordLength; c++)
	    {
		    miniLetters[c] = Instantiate(miniLetterMaster);
		    miniLetters[c].transform.parent = mainCamera.transform;
		    miniLetters[c].InitLetter(new Vector3(0,0,0), currentWordArray[c], false);
		    // Each letter sits gap * index to the right of the master's local x. For a four-letter
		    // word the offsets are 0, 0.5, 1.0 and 1.5, with y and z copied from the master.
		    miniLetters[c].transform.localPosition = new Vector3(miniLetterMaster.transform.localPosition.x + (gap * c), miniLetterMaster.transform.localPosition.y, miniLetterMaster.transform.localPosition.z);
	    }
	    Helpers.HideItem(miniLetterMaster.transform);
    }

    /// <summary>
    /// Checks for a cop attack first, then chooses the car speed. A disabled car is paused. While
    /// waiting for game over, or after a deadly hit, the speed is left as it was.
    /// </summary>
    void UpdateCopCar()
    {
		    CheckForCopAttack();
		    if(copCarDisabled)
		    {
			    copCarScriptObject.SetCopCarSpeed(CopCar.CopCarSpeed.SPEED_PAUSED);
			    return;
		    }
		    if(waitingForGameOver)
		    {
			    return;
		    }
		    if(hitDeadlyObject)
		    {
			    return;
		    }
		    // Distance is tested before score, so a car far behind the player speeds up whatever
		    // the score. For example, a gap of 9 gives SPEED_FAST and a gap of 7 gives SPEED_MED.
		    // A gap of 5 gives SPEED_SLOW only when currentScore is above mediumDifficultyScore,
		    // otherwise SPEED_SLOWEST.
		    if((playerFrog.transform.position.x - copCarScriptObject.transform.position.x) > 8)
		    {
			    copCarScriptObject.SetCopCarSpeed(CopCar.CopCarSpeed.SPEED_FAST);
		    }
		    else if((playerFrog.transform.position.x - copCarScriptObject.transform.position.x) > 6)
		    {
			    copCarScriptObject.SetCopCarSpeed(CopCar.CopCarSpeed.SPEED_MED);
		    }
		    else if(currentScore > GlobalSettings.mediumDifficultyScore)
		    {
			    copCarScriptObject.SetCopCarSpeed(CopCar.CopCarSpeed.SPEED_SLOW);
		    }
		    else
		    {
			    copCarScriptObject.SetCopCarSpeed(CopCar.CopCarSpeed.SPEED_SLOWEST);
		    }
    }

    /// <summary>
    /// Advances the UFO animation one frame on each tick of its frame timer, then moves the trigger
    /// group through HelpUnity.SpeedX with 1.5. The frames are hidden on a tick of the shown timer,
    /// and only once the trigger's x is less than the player's.
    /// </summary>
    void UpdateMysteryUfo()
    {
if(mysteryUfoFrameTimer.tick)
{
mysteryUfoFrames.ShowNext();
}


HelpUnity.SpeedX(mysteryUfoGroupTrigger, 1.5f, true);
if(mysteryUfoGroupTrigger.position.x < playerPosition.x)
{
if(mysteryUfoShownTimer.tick)
{
mysteryUfoFrames.Hide();
}
}
    }

    /// <summary>
    /// Flickers the notification buttons every frame. On a left mouse press it tests the buttons in
    /// a fixed order, and only the first hit acts. A frame without a press can instead run the
    /// share step, once a capture has finished after share was clicked.
    /// </summary>
    void UpdateGameOver()
    {
	    FlickerNotificationButtonsAfterDelay();
	    if (Input.GetMouseButtonDown(0))
	    {
		    if (Helpers.CheckButtonHits(gameOverShareSnapButton))
		    {
			    // Share only raises clickedShare here; the image work happens on a later frame in
			    // the finishedCapture branch below.
			    OnButtonDown(gameOverShareSnapButton, true);
			    clickedShare = true;
		    }
		    else if (Helpers.CheckButtonHits(gameOverShopButton))
		    {
			    OnButtonDown(gameOverShopButton, true);
			    ToScene(GamePlay.Scenes.SHOP);
		    }
		    else if ((Helpers.CheckButtonHits(freeGiftButtonFrame1) || Helpers.CheckButtonHits(freeGiftButtonFrame2)))
		    {
			    if (GlobalSettings.soundEnabled)
			    {
				    soundClick.GetComponent<AudioSource>().Play();
			    }
			    ToScene(GamePlay.Scenes.SPIN_BONUS);
		    }
		    else if ((Helpers.CheckButtonHit(earnFliesForAdButtonFrame1) || Helpers.CheckButtonHit(earnFliesForAdButtonFrame2)))
		    {
			    if (GlobalSettings.soundEnabled)
			    {
				    soundClick.GetComponent<AudioSource>().Play();
			    }
			    // Starts an IronSource rewarded video; this branch changes no game state itself.
			    IronSource.Agent.showRewardedVideo();
		    }
		    else if ((Helpers.CheckButtonHits(rateAppButtonFrame1) || Helpers.CheckButtonHits(rateAppButtonFrame2)))
		    {
			    if (GlobalSettings.soundEnabled)
			    {
				    soundClick.GetComponent<AudioSource>().Play();
			    }
			    // The in-game rate offer is disabled before the link opens. Both button frames are
			    // then hidden and the notification flag cleared, so the rate button is no longer
			    // treated as shown.
			    GlobalSettings.DisableRateAppInGameOffer();
			    Application.OpenURL(GlobalSettings.shareMessageLink);
			    Helpers.HideItem(rateAppButtonFrame1);
			    Helpers.HideItem(rateAppButtonFrame2);
			    notificationRateAppButtonShown = false;
		    }
		    else if (Helpers.CheckButtonHits(gameOverMenuButton))
		    {
			    OnButtonDown(gameOverMenuButton, true);
			    ToScene(GamePlay.Scenes.MAIN_MENU);
		    }
		    else if (Helpers.CheckButtonHits(gameOverLeaderboardButtonAndroid))
		    {
			    Debug.Log("HITTING ANDROID LEADERBOARD BUTTON HERE");
			    OnButtonDown(gameOverLeaderboardButtonAndroid, true);						
			    // A player not yet signed in to Google Play Games is sent through Authenticate
			    // with onPlayerAuthenticated as the callback; a signed-in player sees the
			    // leaderboard UI at once.
			    if(!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
			    {
				    GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(onPlayerAuthenticated);			
			    }
			    else
			    {
				    GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
			    }
		    }
		    else if (Helpers.CheckButtonHits(gameOverOkButton))
		    {
			    OnButtonDown(gameOverOkButton, true);
			    // OK normally reloads gameplay. Once the games-played count reaches
			    // gamesBeforeRedirectToShop, the first OK from a player never redirected and never
			    // in the shop records the redirect and opens the shop instead. Every later OK goes
			    // back to INGAME.
			    if(GlobalSettings.GetNumberOfGamesPlayed() >= GlobalSettings.gamesBeforeRedirectToShop)
			    {
				    if(!GlobalSettings.HasRedirectedToShopFromIngame() && !GlobalSettings.AlreadyVisitedShopFirstTime())
				    {
					    GlobalSettings.SetHasRedirectedToShopFromIngame();
					    ToScene(GamePlay.Scenes.SHOP);
				    }
				    else
				    {
					    Debug.Log ("Loading ingame here 2");
					    ToScene(GamePlay.Scenes.INGAME);
				    }
			    }
			    else
			    {
				    Debug.Log ("Loading ingame here 1");
				    ToScene(GamePlay.Scenes.INGAME);
			    }
		    }
	    }
	    else if (finishedCapture && clickedShare)
	    {
		    Debug.Log ("FINISHED CAPTURE");
		    try
		    {
			    string twitterURL = "OMG! I just scored " + currentScore + " points on #hoppyfrog2 -> " + GlobalSettings.shareMessageTwitterLink + " Beat that!";
			    // Clearing clickedShare stops this branch from running again on the following
			    // frames for the same click.
			    clickedShare = false;

			    string overlayPath = "HOPPY_CITY_OVERLAY";
			    // Screens 960 pixels tall or less load the small overlay resource instead of the
			    // full one.
			    if(Screen.height <= 960)
			    {
				    overlayPath = "HOPPY_CITY_OVERLAY_SMALL";
			    }
			    Texture2D overlay = (Texture2D)Resources.Load(overlayPath, typeof(Texture2D));			
			    // CombineTextures alpha-blends the overlay onto the captured screen texture near
			    // its top-left corner.
			    Texture2D combinedTexture = CombineTextures(this.texCaptureScreen, overlay);
		    } 
		    catch (UnityException e)
		    {
			    Prime31.EtceteraAndroid.showAlert( "OOPS", "Something went wrong! " + e.Message , "OK" );
		    }
		    catch (Exception e)
		    {

		    }
	    }
    }

    /// <summary>
    /// Works out a cropWidth by cropHeight rectangle centred on the given point and keeps it inside
    /// the screen. It then copies those pixels into a new RGBA32 texture with no mipmaps.
    /// </summary>
    Texture2D CropTextureToNew(int cropWidth, int cropHeight, int centerXPos, int centerYPos, Texture2D originalTexture)
    {		
	    // Halving uses integer division. For example, a 200x100 crop centred at (50, 400) starts
	    // at x -50, which the next lines clamp to 0, and at y 350.
	    int startXPos = centerXPos - (cropWidth / 2);
	    int startYPos = centerYPos - (cropHeight / 2);
	    startXPos = Mathf.Max(startXPos, 0);
	    startYPos = Mathf.Max(startYPos, 0);
	    try{
		    // A rectangle that would run past the top or right screen edge is pulled back to end
		    // one pixel inside. With Screen.width 640, cropWidth 200 and startX 500, startX
		    // becomes 640 - 200 - 1 = 439.
		    if((startYPos + cropHeight) > Screen.height)
		    {
			    startYPos = Screen.height - cropHeight - 1;
		    }
		    if((startXPos + cropWidth) > Screen.width)
		    {
			    startXPos = Screen.width - cropWidth - 1;
		    }
	    }catch(Exception e) {}

	    Color[] pix = texCaptureScreen.GetPixels(startXPos, startYPos, cropWidth, cropHeight);
	    Texture2D smallTexture = new Texture2D(cropWidth, cropHeight, TextureFormat.RGBA32, false);
	    smallTexture.SetPixels(pix);
	    // Apply uploads the SetPixels changes; without it the new texture would not show the
	    // copied pixels when drawn.
	    smallTexture.Apply();

	    return smallTexture;
    }

    /// <summary>
    /// Returns a new RGBA32 texture: the background copied whole, with the overlay alpha-blended at
    /// 20 pixels from the left and 20 from the top. Texture y grows upward, so for a 1080-high
    /// background and a 200-high overlay the overlay's bottom row lands at y 860.
    /// </summary>
    Texture2D CombineTextures(Texture2D background, Texture2D overlay)
    {
	    //Make a new texture the same size as the "background" texture
	    Texture2D combinedTexture = new Texture2D(background.width , background.height, TextureFormat.RGBA32, false);
	    float leftBorder = 20f;
	    int y = background.height - overlay.height - (int)leftBorder;
	    Vector2 start = new Vector2(leftBorder, y); //the x and y positions of the "overlay" texture on the "background" texture

	    //render background texture and overlay texture to new texture
	    combinedTexture.SetPixels(background.GetPixels());
	    for (int width = 0; width < overlay.width; width++)
	    {
		    for (int height = 0; height < overlay.height; height++)
		    {
			    // The overlay colour is weighted by its alpha and the existing pixel by one minus
			    // that alpha, and their sum is written back. Alpha 1 replaces the pixel, alpha 0
			    // leaves it unchanged, and a white overlay at alpha 0.25 over black gives 0.25
			    // grey.
			    Color pix = overlay.GetPixel(width, height) * overlay.GetPixel(width, height).a;
			    Color pixel = combinedTexture.GetPixel(width + (int)start.x, height + (int)start.y) * (1 - overlay.GetPixel(width, height).a);
			    combinedTexture.SetPixel(width + (int)start.x, height + (int)start.y, pixel + pix);
		    }
	    }

	    combinedTexture.Apply();

	    return combinedTexture;
    }

    /// <summary>
    /// Does nothing after a deadly hit. Otherwise it counts the activation and decides whether to
    /// show a parachute frame. It then resets chuteTimer, marks the chute open and switches gravity
    /// to chuteGravityForce. chuteOpen is read before it is set, so the branch below sees whether
    /// the chute was already open.
    /// </summary>
    void OnChuteOpen()
    {
	    if(hitDeadlyObject)
	    {
		    return;
	    }
	    activatedParachuteCount++;
	    bool performedFlap = false;
	    // In flappy mode every press restarts the flap cycle from flapOnStart and always shows the
	    // parachute frame.
	    if(flappyMode)
	    {
		    flapOn = flapOnStart;
		    firstFlap = true;
		    flappyTimer = 0;
		    performedFlap = true;
	    }
	    else if(!chuteOpen)
	    {
		    performedFlap = true;
	    }
	    else if(thePlayerScript.GetFrame() == PlayerScript.PlayerAnimation.FRAME_NORMAL)
	    {
		    performedFlap = true;
	    }
	    if(performedFlap)
	    {
		    // Characters with a start frame show FRAME_PARASTART, with the flap sound in flappy
		    // mode; the rest go straight to FRAME_PARACHUTE.
		    if(hasParachuteStartFrame)
		    {
			    thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_PARASTART);
			    if(flappyMode)
			    {
				    thePlayerScript.PlaySound(PlayerScript.PlayerAnimation.FRAME_FLAP);
			    }
		    }
		    else
		    {
			    thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_PARACHUTE);
		    }
	    }
	    chuteTimer = 0;
	    chuteOpen = true;
	    gravityForce = chuteGravityForce;
    }

    /// <summary>
    /// Resets the chute timer and its elapsed flag and marks the chute closed. Unlike OnChuteOpen
    /// it also runs after a deadly hit, where it keeps the player on currentDeathFrame rather than
    /// the normal frame.
    /// </summary>
    void OnChuteClose()
    {
	    chuteTimer = 0;
	    chuteTimerElapsed = false;
	    chuteOpen = false;
	    if(hitDeadlyObject)
	    {
		    thePlayerScript.SetFrame(currentDeathFrame);
	    }
	    else
	    {
		    thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_NORMAL);
		    if(flappyMode)
		    {
			    thePlayerScript.StopSound(PlayerScript.PlayerAnimation.FRAME_FLAP);
		    }
	    }
	    // Gravity returns to the fixed 22 whenever the chute closes, undoing chuteGravityForce
	    // from OnChuteOpen.
	    gravityForce = 22f;
    }	

    /// <summary>
    /// True only when the player is more than offscreenScrollBuffer ahead of the first ground slice
    /// on x. With a buffer of 20, a player at 130 and a slice at 105 the gap is 25, giving true; a
    /// gap of exactly 20 gives false.
    /// </summary>
    bool CheckReadyToCreateNewTerrain()
    {
	    if((playerFrog.position.x - firstGroundSlice.position.x) > offscreenScrollBuffer)
	    {
		    return true;
	    }
	    return false;
    }

    /// <summary>
    /// Fills every slot of chopperBuffer with a clone parked 9999 units left of the master, with
    /// its y, z and rotation kept. The array length fixes the pool size. AddChopper later moves and
    /// initialises these slots.
    /// </summary>
    void InitChoppers()
    {
	    Vector3 choppPos = chopperMaster.transform.position;
	    for(int c = 0; c < chopperBuffer.Length; c++)
	    {
		    chopperBuffer[c] = Instantiate(chopperMaster, new Vector3(choppPos.x - 9999f, choppPos.y, choppPos.z), chopperMaster.transform.rotation);
	    }
    }

    /// <summary>
    /// Builds the steam and pipe pools the same way, tagging each clone with its index as "S0",
    /// "S1" and so on for steam and "P0", "P1" and so on for pipes.
    /// </summary>
    void InitSteam()
    {
	    Vector3 steamPos = steamMaster.transform.position;
	    for(int c = 0; c < steamBuffer.Length; c++)
	    {
		    steamBuffer[c] = Instantiate(steamMaster, new Vector3(steamPos.x - 9999f, steamPos.y, steamPos.z), steamMaster.transform.rotation);
		    steamBuffer[c].steamID = "S" + c;
	    }
	    Vector3 steamPipePos = steamPipeMaster.transform.position;
	    for(int c = 0; c < steamPipeBuffer.Length; c++)
	    {
		    steamPipeBuffer[c] = Instantiate(steamPipeMaster, new Vector3(steamPipePos.x - 9999f, steamPipePos.y, steamPipePos.z), steamPipeMaster.transform.rotation);
		    steamPipeBuffer[c].pipeID = "P" + c;
	    }
    }

    /// <summary>
    /// Boost pool, filled with parked clones like the chopper pool.
    /// </summary>
    void InitBoosts()
    {
	    Vector3 boostPos = boostMaster.transform.position;
	    for(int c = 0; c < boostBuffer.Length; c++)
	    {
		    boostBuffer[c] = Instantiate(boostMaster, new Vector3(boostPos.x - 9999f, boostPos.y, boostPos.z), boostMaster.transform.rotation);
	    }
    }

    /// <summary>
    /// Fire pool; AddFire only repositions these clones and calls no init on them.
    /// </summary>
    void InitFires()
    {
	    Vector3 firePos = fireMaster.transform.position;
	    for(int c = 0; c < fireBuffer.Length; c++)
	    {
		    fireBuffer[c] = Instantiate(fireMaster, new Vector3(firePos.x - 9999f, firePos.y, firePos.z), fireMaster.transform.rotation);
	    }
    }

    void InitParkSharks()
    {
	    Vector3 parkSharkPos = parkSharkMaster.transform.position;
	    for(int c = 0; c < parkSharkBuffer.Length; c++)
	    {
		    parkSharkBuffer[c] = Instantiate(parkSharkMaster, new Vector3(parkSharkPos.x - 9999f, parkSharkPos.y, parkSharkPos.z), parkSharkMaster.transform.rotation);
	    }
    }

    void InitCrocs()
    {
	    Vector3 crocPos = crocMaster.transform.position;
	    for(int c = 0; c < crocBuffer.Length; c++)
	    {
		    crocBuffer[c] = Instantiate(crocMaster, new Vector3(crocPos.x - 9999f, crocPos.y, crocPos.z), crocMaster.transform.rotation);
	    }
    }

    void InitCats()
    {
	    Vector3 catPos = catMaster.transform.position;
	    for(int c = 0; c < catBuffer.Length; c++)
	    {
		    catBuffer[c] = Instantiate(catMaster, new Vector3(catPos.x - 9999f, catPos.y, catPos.z), catMaster.transform.rotation);
	    }
    }

    void InitSpiders()
    {
	    Vector3 spiderPos = spiderMaster.transform.position;
	    for(int c = 0; c < spiderBuffer.Length; c++)
	    {
		    spiderBuffer[c] = Instantiate(spiderMaster, new Vector3(spiderPos.x - 9999f, spiderPos.y, spiderPos.z), spiderMaster.transform.rotation);
	    }
    }

    void InitSquids()
    {
	    Vector3 squidPos = squidMaster.transform.position;
	    for(int c = 0; c < squidBuffer.Length; c++)
	    {
		    squidBuffer[c] = Instantiate(squidMaster, new Vector3(squidPos.x - 9999f, squidPos.y, squidPos.z), squidMaster.transform.rotation);
	    }
    }

    /// <summary>
    /// Letter pool, filled with parked clones of letterMaster.
    /// </summary>
    void InitLetters()
    {
	    Vector3 letterPos = letterMaster.transform.position;
	    for(int c = 0; c < letterBuffer.Length; c++)
	    {
		    letterBuffer[c] = Instantiate(letterMaster, new Vector3(letterPos.x - 9999f, letterPos.y, letterPos.z), letterMaster.transform.rotation);
	    }
    }

    void InitSnakes()
    {
	    Vector3 snakePos = snakeMaster.transform.position;
	    for(int c = 0; c < snakeBuffer.Length; c++)
	    {
		    snakeBuffer[c] = Instantiate(snakeMaster, new Vector3(snakePos.x - 9999f, snakePos.y, snakePos.z), snakeMaster.transform.rotation);
	    }
    }

    void InitCrabs()
    {
	    Vector3 crabPos = crabMaster.transform.position;
	    for(int c = 0; c < crabBuffer.Length; c++)
	    {
		    crabBuffer[c] = Instantiate(crabMaster, new Vector3(crabPos.x - 9999f, crabPos.y, crabPos.z), crabMaster.transform.rotation);
	    }
    }

    /// <summary>
    /// Fly pool, which AddFly cycles through and which most other Add methods draw on.
    /// </summary>
    void InitFlies()
    {
	    Vector3 flyPos = flyMaster.transform.position;
	    for(int c = 0; c < flyBuffer.Length; c++)
	    {
		    flyBuffer[c] = Instantiate(flyMaster, new Vector3(flyPos.x - 9999f, flyPos.y, flyPos.z), flyMaster.transform.rotation);
	    }
    }

    void InitRafters()
    {
	    Vector3 rafterPos = rafterMaster.transform.position;
	    for(int c = 0; c < rafterPool.Length; c++)
	    {
		    rafterPool[c] = Instantiate(rafterMaster, new Vector3(rafterPos.x - 9999f, rafterPos.y, rafterPos.z), rafterMaster.transform.rotation);
	    }
    }

    void InitGround()
    {
	    Vector3 groundPos = groundCityFenceMaster.transform.position;
	    for(int c = 0; c < groundSliceBuffer.Length; c++)
	    {
		    groundSliceBuffer[c] = Instantiate(groundCityFenceMaster, new Vector3(groundPos.x - 9999f, groundPos.y, groundPos.z), groundCityFenceMaster.transform.rotation);
	    }
    }

    /// <summary>
    /// Fills three short-building pools, middle, LHS and RHS, each from its own master and each
    /// parked 9999 units left.
    /// </summary>
    void InitShortBuildings()
    {
	    Vector3 shortBuildingPos = shortBuildingSliceMaster.transform.position;
	    for(int c = 0; c < shortBuildingPool.Length; c++)
	    {
		    shortBuildingPool[c] = Instantiate(shortBuildingSliceMaster, new Vector3(shortBuildingPos.x - 9999f, shortBuildingPos.y, shortBuildingPos.z), shortBuildingSliceMaster.transform.rotation);
	    }
	    shortBuildingPos = shortBuildingSliceMasterLHS.transform.position;
	    for(int c = 0; c < shortBuildingPoolLHS.Length; c++)
	    {
		    shortBuildingPoolLHS[c] = Instantiate(shortBuildingSliceMasterLHS, new Vector3(shortBuildingPos.x - 9999f, shortBuildingPos.y, shortBuildingPos.z), shortBuildingSliceMasterLHS.transform.rotation);
	    }
	    shortBuildingPos = shortBuildingSliceMasterRHS.transform.position;
	    for(int c = 0; c < shortBuildingPoolRHS.Length; c++)
	    {
		    shortBuildingPoolRHS[c] = Instantiate(shortBuildingSliceMasterRHS, new Vector3(shortBuildingPos.x - 9999f, shortBuildingPos.y, shortBuildingPos.z), shortBuildingSliceMasterRHS.transform.rotation);
	    }
    }

    /// <summary>
    /// Only the middle building pool is parked 9999 units left. The LHS and RHS clones are created
    /// at their masters' own positions.
    /// </summary>
    void InitBuildings()
    {
	    Vector3 buildingPos = groundBuildingSliceMaster.transform.position;
	    for(int c = 0; c < groundPool.Length; c++)
	    {
		    groundPool[c] = Instantiate(groundBuildingSliceMaster, new Vector3(buildingPos.x - 9999f, buildingPos.y, buildingPos.z), groundBuildingSliceMaster.transform.rotation);
	    }
	    buildingPos = groundBuildingSliceMasterLHS.transform.position;	
	    for(int c = 0; c < groundPoolLHS.Length; c++)
	    {
		    groundPoolLHS[c] = Instantiate(groundBuildingSliceMasterLHS, new Vector3(buildingPos.x, buildingPos.y, buildingPos.z), groundBuildingSliceMasterLHS.transform.rotation);
	    }
	    buildingPos = groundBuildingSliceMasterRHS.transform.position;
	    for(int c = 0; c < groundPoolRHS.Length; c++)
	    {
		    groundPoolRHS[c] = Instantiate(groundBuildingSliceMasterRHS, new Vector3(buildingPos.x, buildingPos.y, buildingPos.z), groundBuildingSliceMasterRHS.transform.rotation);
	    }
    }

    /// <summary>
    /// Same layout as InitBuildings for park ground: the middle pieces are parked and the side
    /// pieces are placed at their masters.
    /// </summary>
    void InitParkGround()
    {
	    Vector3 buildingPos = parkGroundSliceMaster.transform.position;
	    for(int c = 0; c < parkGroundPool.Length; c++)
	    {
		    parkGroundPool[c] = Instantiate(parkGroundSliceMaster, new Vector3(buildingPos.x - 9999f, buildingPos.y, buildingPos.z), parkGroundSliceMaster.transform.rotation);
	    }
	    buildingPos = parkGroundSliceMasterLHS.transform.position;
	    for(int c = 0; c < parkGroundPoolLHS.Length; c++)
	    {
		    parkGroundPoolLHS[c] = Instantiate(parkGroundSliceMasterLHS, new Vector3(buildingPos.x, buildingPos.y, buildingPos.z), parkGroundSliceMasterLHS.transform.rotation);
	    }
	    buildingPos = parkGroundSliceMasterRHS.transform.position;
	    for(int c = 0; c < parkGroundPoolRHS.Length; c++)
	    {
		    parkGroundPoolRHS[c] = Instantiate(parkGroundSliceMasterRHS, new Vector3(buildingPos.x, buildingPos.y, buildingPos.z), parkGroundSliceMasterRHS.transform.rotation);
	    }
    }

    /// <summary>
    /// Same layout again for lake ground.
    /// </summary>
    void InitLakeGround()
    {
	    Vector3 buildingPos = lakeGroundSliceMaster.transform.position;
	    for(int c = 0; c < lakeGroundPool.Length; c++)
	    {
		    lakeGroundPool[c] = Instantiate(lakeGroundSliceMaster, new Vector3(buildingPos.x - 9999f, buildingPos.y, buildingPos.z), lakeGroundSliceMaster.transform.rotation);
	    }
	    buildingPos = lakeGroundSliceMasterLHS.transform.position;
	    for(int c = 0; c < lakeGroundPoolLHS.Length; c++)
	    {
		    lakeGroundPoolLHS[c] = Instantiate(lakeGroundSliceMasterLHS, new Vector3(buildingPos.x, buildingPos.y, buildingPos.z), lakeGroundSliceMasterLHS.transform.rotation);
	    }
	    buildingPos = lakeGroundSliceMasterRHS.transform.position;
	    for(int c = 0; c < lakeGroundPoolRHS.Length; c++)
	    {
		    lakeGroundPoolRHS[c] = Instantiate(lakeGroundSliceMasterRHS, new Vector3(buildingPos.x, buildingPos.y, buildingPos.z), lakeGroundSliceMasterRHS.transform.rotation);
	    }
    }

    /// <summary>
    /// Round-robin reuse: the slot at addEelCount is moved and initialised with the current score,
    /// then the index advances. With three eels the fourth call reuses slot 0, whatever that eel is
    /// doing.
    /// </summary>
    void AddEel(Vector3 eelPos)
    {
	    eelBuffer[addEelCount].transform.position = eelPos;
	    eelBuffer[addEelCount].InitEel(eelPos, currentScore);
	    addEelCount++;
	    if(addEelCount >= eelBuffer.Length)
	    {
		    addEelCount = 0;
	    }
    }

    void AddChopper(Vector3 chopperPos)
    {
	    chopperBuffer[addChopperCount].transform.position = chopperPos;
	    chopperBuffer[addChopperCount].InitChopper(chopperPos, currentScore);
	    addChopperCount++;
	    if(addChopperCount >= chopperBuffer.Length)
	    {
		    addChopperCount = 0;
	    }
    }

    /// <summary>
    /// Moves the next fire slot into place and, unless includeFly is false, adds a fly one unit
    /// above it.
    /// </summary>
    void AddFire(Vector3 firePos, bool includeFly = true)
    {
	    fireBuffer[addFireCount].transform.position = firePos;
	    addFireCount++;
	    if(addFireCount >= fireBuffer.Length)
	    {
		    addFireCount = 0;
	    }
	    if(includeFly)
	    {
		    Vector3 flyPos = new Vector3(firePos.x, firePos.y + 1f, firePos.z);
		    AddFly(flyPos);
	    }
    }


    void AddFly(Vector3 flyPos)
    {
	    AddFly(flyPos, null);
    }

    /// <summary>
    /// The fly is detached before its world position is set, so flyPos is always a world position.
    /// Assigning a parent afterwards keeps that world position, and the fly then moves with the
    /// parent.
    /// </summary>
    void AddFly(Vector3 flyPos, Transform parentObject)
    {
	    if(flyBuffer[addFlyCount].transform.parent != null)
	    {
		    flyBuffer[addFlyCount].transform.parent = null;
	    }
	    flyBuffer[addFlyCount].transform.parent = null;
	    flyBuffer[addFlyCount].transform.position = flyPos;
	    if(parentObject != null)
	    {
		    flyBuffer[addFlyCount].transform.parent = parentObject;
	    }
	    addFlyCount++;
	    if(addFlyCount >= flyBuffer.Length)
	    {
		    addFlyCount = 0;
	    }
    }

    /// <summary>
    /// Places the next cat and a fly above it: 2.5 units up after an up-down platform, otherwise
    /// 1.7. An easy letter goes one unit to the right at the 1.7 height.
    /// </summary>
    void AddCat(Vector3 catPos)
    {
	    catBuffer[addCatCount].transform.position = catPos;
	    catBuffer[addCatCount].InitCat(catPos, currentScore);
	    addCatCount++;
	    if(addCatCount >= catBuffer.Length)
	    {
		    addCatCount = 0;
	    }
	    if(lastWasUpDownPlatform)
	    {
		    Vector3 flyPos = new Vector3(catPos.x, catPos.y + 2.5f, catPos.z);
		    AddFly(flyPos);
	    }
	    else
	    {
		    Vector3 flyPos = new Vector3(catPos.x, catPos.y + 1.7f, catPos.z);
		    AddFly(flyPos);
	    }
	    AddNextLetter(new Vector3(catPos.x + 1f, catPos.y + 1.7f, catPos.z), LetterDifficulty.LETTER_EASY);
    }

    /// <summary>
    /// The very first croc only sets the persistent seen flag and shows no scuba. Later crocs ask
    /// the chance object at scubaNumber whether to show scuba, and showingScubaInCroc records the
    /// choice for the most recent croc.
    /// </summary>
    void AddCroc(Vector3 crocPos)
    {
	    crocBuffer[addCrocCount].transform.position = crocPos;
	    crocBuffer[addCrocCount].Initialize(crocPos, currentScore);
	    if(GlobalSettings.HasSeenAtleatOneCroc())
	    {
		    if(mysteryFrogTriggerShowChances[scubaNumber].ShouldBeShownNow())
		    {
			    crocBuffer[addCrocCount].ShowScubaInMouth();
			    showingScubaInCroc = true;
		    }
		    else
		    {
			    crocBuffer[addCrocCount].HideScubaInMouth();
			    showingScubaInCroc = false;
		    }
	    }
	    else
	    {
		    GlobalSettings.FlagHasSeenAtleatOneCroc();
		    showingScubaInCroc = false;
	    }
	    addCrocCount++;
	    if(addCrocCount >= crocBuffer.Length)
	    {
		    addCrocCount = 0;
	    }
    }

    /// <summary>
    /// Like AddEel, but the shark is also given thePlayerScript when initialised.
    /// </summary>
    void AddParkShark(Vector3 sharkPos)
    {
	    parkSharkBuffer[addParkSharkCount].transform.position = sharkPos;
	    parkSharkBuffer[addParkSharkCount].Initialize(thePlayerScript, sharkPos, currentScore);
	    addParkSharkCount++;
	    if(addParkSharkCount >= parkSharkBuffer.Length)
	    {
		    addParkSharkCount = 0;
	    }
    }

    /// <summary>
    /// Counts every call, even below scoreBeforeSecretPipes, so the count can already be past
    /// chanceOfSecretPipeOneInX when that score is reached. With X = 5 and 12 earlier calls, the
    /// next call returns true and resets the count to 0. After that, every fifth call returns true.
    /// </summary>
    bool GetIsAddingSecretPipe()
    {		
	    normalPipeCounter++;
	    if(currentScore < GlobalSettings.scoreBeforeSecretPipes)
	    {
		    return false;
	    }
	    if(normalPipeCounter >= GlobalSettings.chanceOfSecretPipeOneInX)
	    {
		    normalPipeCounter = 0;
		    return true;
	    }
	    return false;
    }


    /// <summary>
    /// The call right after a secret pipe is skipped entirely and clears the flag, so it places no
    /// pipe, steam or fly. Otherwise a pipe is placed 0.3 lower on z, and a normal pipe also gets
    /// steam 2.4 below, linked to that pipe. Both indices advance even for a secret pipe, so that
    /// call uses no steam slot. A fly is always added one unit right and one unit up.
    /// </summary>
    void AddSteam(Vector3 steamPos)
    {
	    if(lastSteamAddedWasSecret)
	    {
		    lastSteamAddedWasSecret = false;
		    return;
	    }
	    bool isAddingSecretPipe =  GetIsAddingSecretPipe();
	    steamPipeBuffer[addSteamPipeCount].InitSteamPipe(new Vector3(steamPos.x, steamPos.y, steamPos.z - 0.3f), currentScore, isAddingSecretPipe);
	    if(!isAddingSecretPipe)
	    {
		    steamBuffer[addSteamCount].transform.position = steamPos;
		    steamBuffer[addSteamCount].InitSteam(new Vector3(steamPos.x, steamPos.y - 2.4f, steamPos.z), currentScore, steamPipeBuffer[addSteamPipeCount]);	
	    }
	    else
	    {
		    lastSteamAddedWasSecret = true;
	    }
	    addSteamCount++;
	    addSteamPipeCount++;
	    if(addSteamCount >= steamBuffer.Length)
	    {
		    addSteamCount = 0;
	    }
	    if(addSteamPipeCount >= steamPipeBuffer.Length)
	    {
		    addSteamPipeCount = 0;
	    }

	    Vector3 flyPos = new Vector3(steamPos.x + 1f, steamPos.y + 1f, steamPos.z);
	    AddFly(flyPos);
    }

    void AddSpider(Vector3 spiderPos)
    {
	    // Random.Range with integer bounds 0 and 2 returns 0 or 1, so half the spiders try a hard
	    // letter above them first. If AddNextLetter returns false, an easy letter is placed one
	    // unit below instead; the other half get the easy letter directly.
	    if(UnityEngine.Random.Range(0, 2) == 1)
	    {
		    if(!AddNextLetter(new Vector3(spiderPos.x, spiderPos.y + 0.65f, spiderPos.z - 0.1f), LetterDifficulty.LETTER_HARD))
		    {
			    AddNextLetter(new Vector3(spiderPos.x, spiderPos.y - 1f, spiderPos.z - 0.1f), LetterDifficulty.LETTER_EASY);
		    }
	    }
	    else
	    {
		    AddNextLetter(new Vector3(spiderPos.x, spiderPos.y - 1f, spiderPos.z - 0.1f), LetterDifficulty.LETTER_EASY);
	    }
	    // The letter is placed before the spider is moved and initialised, then the spider slot
	    // advances and wraps like the other pools.
	    spiderBuffer[addSpiderCount].transform.position = spiderPos;
	    spiderBuffer[addSpiderCount].InitSpider(spiderPos, currentScore);
	    addSpiderCount++;
	    if(addSpiderCount >= spiderBuffer.Length)
	    {
		    addSpiderCount = 0;
	    }

	    Vector3 flyPos = new Vector3(spiderPos.x + 1f, spiderPos.y, spiderPos.z);
	    AddFly(flyPos);
    }
}
