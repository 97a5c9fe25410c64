/*
 * Builds the scrolling ground and runs the game's per-frame loop. CreateNextTerrainSections lays
 * ground slices out left to right, recycles the leftmost one, and chooses park, building, lake or
 * platform pieces from shared mode flags and counters. Update drives everything else in a fixed
 * order: player update, popups and pauses, hazards, game-over handling, tap input, the parachute
 * tutorial, movement, collisions, terrain, parachute animation, platforms, camera and cop car.
 * Shared flags such as jumping, falling, chuteOpen, waitingForGameOver and gameOverMode connect
 * the methods. Several early returns in Update stop every later step on that frame.
 */
using System.Linq;
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public partial class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Places slices starting at lastSliceXPos and moves xPos one ground1SliceWidth per slice. It
    /// stores the final xPos back in lastSliceXPos, so the next call continues where this one
    /// ended. The first run places every slice in groundSliceBuffer and seeds platforms. Each later
    /// call moves one slice and rotates the buffer, so index 0 stays the leftmost slice.
    /// </summary>
    private void CreateNextTerrainSections(bool firstRun)
    {
        float xPos = lastSliceXPos;
        float yGroundPos = groundCityFenceMaster.transform.position.y;
        float zGroundPos = groundCityFenceMaster.transform.position.z;

        // build the initial ground
        if (firstRun)
        {
            // xPos is advanced before any object is added, so an object added for slice i sits at
            // that slice's right edge. Example with width 2 starting at 0: slice 1 is placed at 2
            // and its platform at 4.
            for (int i = 0; i < groundSliceBuffer.Length; i++)
            {
                groundSliceBuffer[i].position = new Vector3(xPos, yGroundPos, zGroundPos);
                xPos += ground1SliceWidth;

                // add chopper and platform in first two screens for new people
                if (!GlobalSettings.HasShownParaChuteTutorial())
                {
                    if (i == 1) // NO PLATFORM ON LEFT, TOO EASY TO SWIM AWAY FROM
                    {
                        AddMovingPlatform(new Vector3(xPos, 0.6f, rafterMaster.transform.position.z), Platform.PlatformType.PLATFORM_NONE);
                    }
                    else if (i == 2)
                    {
                        AddChopper(new Vector3(xPos, waterLevel + 1.0f, chopperMaster.transform.position.z));
                    }
                    else if (i == 3)
                    {
                        AddMovingPlatform(new Vector3(xPos, 0.6f, rafterMaster.transform.position.z), Platform.PlatformType.PLATFORM_NONE);
                    }
                    else if (i > 1)
                    {
                        AddRandomMovingPlatform(new Vector3(xPos, GetRandomPlatformYPos(),
                            rafterMaster.transform.position.z));
                    }
                }
                else
                {
                    // Once the tutorial has been seen, every slice after the first gets a random
                    // platform at a height from GetRandomPlatformYPos.
                    if (i == 1)
                    {
                        AddRandomMovingPlatform(new Vector3(xPos, GetRandomPlatformYPos(),
                                rafterMaster.transform.position.z));
                    }
                    else if (i > 1)
                    {
                        AddRandomMovingPlatform(new Vector3(xPos, GetRandomPlatformYPos(),
                                rafterMaster.transform.position.z));
                    }
                }
            }
        }
        else
        {
            // move the first building into position
            if (hideGroundYPosNextSlice)
            {
                groundSliceBuffer[0].position = new Vector3(xPos, groundSliceBuffer[0].position.y, zGroundPos);
                hideGroundYPosNextSlice = false;
            }
            else
            {
                groundSliceBuffer[0].position = new Vector3(xPos, yGroundPos, zGroundPos);
            }
            xPos += ground1SliceWidth;

            // shift left
            Transform tempGround = groundSliceBuffer[0];
            for (int i = 1; i < groundSliceBuffer.Length; i++)
            {
                groundSliceBuffer[i - 1] = groundSliceBuffer[i];
            }
            groundSliceBuffer[groundSliceBuffer.Length - 1] = tempGround;

            // finished a building, so we need a new one
            if (segmentsAdded == segmentNextLand)
            {
                // check if we're playing the lake
                if (lakeMode)
                {
                    parkMode = false;
                    lastWasUpDownPlatform = false;
                }
                else if (Random.Range(0, 10) >= 5 && !shortBuildingMode)
                {
                    if (parksInARowCounter < 2) // fits into the park requirement
                    {
                        parksInARowCounter++;
                        parkMode = true;
                    }
                    else
                    {
                        parksInARowCounter = 0;
                        buildingsInARowCounter++;
                        parkMode = false;
                    }
                }
                else
                {
                    // On the other roll, a park is forced once buildingsInARowCounter reaches 2.
                    // Below that, parkMode keeps its previous value.
                    if (buildingsInARowCounter >= 2)
                    {
                        buildingsInARowCounter = 0;
                        parksInARowCounter++;
                        parkMode = true;
                    }
                }

                // reset our counters
                currentGroundSegment = 0;
                addingGroundSection = true;

                // choose how long the buildings will be
                if (parkMode && !addedParkOnceBefore)
                {
                    groundSegmentsLength = 7;
                }
                else
                {
                    if (currentScore < 12)
                    {
                        groundSegmentsLength = Random.Range(7, 9);
                    }
                    else if (currentScore < 20)
                    {
                        groundSegmentsLength = Random.Range(8, 11);
                    }
                    else if (currentScore < 50)
                    {
                        groundSegmentsLength = Random.Range(10, 13);
                    }
                    else if (currentScore < 100)
                    {
                        groundSegmentsLength = Random.Range(10, 15);
                    }
                    else if (currentScore < 150)
                    {
                        groundSegmentsLength = Random.Range(10, 22);
                    }
                    else
                    {
                        groundSegmentsLength = Random.Range(12, 24);
                    }
                }

                // The lake section is four segments longer, so a rolled 9 becomes 13.
                if (lakeMode)
                    groundSegmentsLength += 4;
            }

            // Re-shows the first child of the slice now at index 0. The park and lake paths below
            // may hide it again in this same call.
            Helpers.ShowItem(groundSliceBuffer[0].GetChild(0));

            // building sequence
            // if we just landed from a drop platform, we need sliced above us
            // or the previous slice was a chopper, we would hit it as we land
            if (addingGroundSection && currentGroundSegment < groundSegmentsLength
                && !lastWasDropPlatform && !lastWasChopper && lastWasUpDownPlatform)
            {
                // Park pieces hide the first child of slice 0 before adding park ground. Short
                // buildings and normal buildings take their height and depth from their master
                // objects.
                if (parkMode)
                {
                    Helpers.HideItem(groundSliceBuffer[0].GetChild(0));

                    AddParkGround(new Vector3(xPos, parkGroundSliceMaster.transform.position.y,
                        parkGroundSliceMaster.transform.position.z), true);
                }
                else if (shortBuildingMode)
                {
                    AddShortBuilding(new Vector3(xPos, shortBuildingSliceMaster.transform.position.y,
                        shortBuildingSliceMaster.transform.position.z), true);
                }
                else
                {
                    AddBuilding(new Vector3(xPos, groundBuildingSliceMaster.transform.position.y,
                        groundBuildingSliceMaster.transform.position.z), true);
                }
            }
            // lake
            else if (lakeMode)
            {
                // On the lake path the moved slice's first child is hidden. From the second lake
                // segment on, the slice is also dropped 9999 units so it leaves the play area.
                Helpers.HideItem(tempGround.GetChild(0));
                lastWasParkBoost = false;

                if (currentGroundSegment > 0)
                {
                    tempGround.position = new Vector3(tempGround.position.x, tempGround.position.y - 9999,
                        tempGround.position.z);
                }

                // hide the ground to expose the lake pipe hole
                if (currentGroundSegment == groundSegmentsLength - 1)
                {
                    Helpers.HideItem(groundSliceBuffer[0].GetChild(0));
                    hideGroundYPosNextSlice = true;
                }

                AddLakeGround(new Vector3(xPos, lakeGroundSliceMaster.transform.position.y,
                    lakeGroundSliceMaster.transform.position.z));
            }
            else
            {
                // The default path adds one random platform at the new right edge.
                lastSteamAddedWasSecret = false;
                AddRandomMovingPlatform(new Vector3(xPos, GetRandomPlatformYPos(), rafterMaster.transform.position.z));
            }
            
            segmentsAdded++;
        }

        // firstGroundSlice records the current leftmost slice after the rotation.
        lastSliceXPos = xPos;
        firstGroundSlice = groundSliceBuffer[0].transform;
    }

    /// <summary>
    /// Below GlobalSettings.mediumDifficultyScore, falling platforms use a narrow band: integer
    /// Random.Range(4, 7) gives 4, 5 or 6, so heights of 0.4, 0.5 or 0.6. At or above that score,
    /// the full range from GetRandomPlatformYPos is used.
    /// </summary>
    private float GetRandomFallingPlatformYPos()
    {
        if (currentScore < GlobalSettings.mediumDifficultyScore)
        {
            float randomYPos = Random.Range(4, 7);
            return randomYPos / 10.0f;
        }

        return GetRandomPlatformYPos();
    }

    /// <summary>
    /// Integer Random.Range(0, 10) yields 0 to 9, so heights run from 0.0 to 0.9 in steps of 0.1.
    /// </summary>
    private float GetRandomPlatformYPos()
    {
        float randomYPos = Random.Range(0, 10);
        return randomYPos / 10.0f;
    }

    /// <summary>
    /// Returns true only on the call that starts an attack. That needs the frog outside a building,
    /// the cop car not yet attacking, and the car's x at or past the frog's x. Starting the attack
    /// also grounds every chopper. While the attack runs, calls return false.
    /// </summary>
    public bool CheckForCopAttack()
    {
        if (insideBuilding)
            return false;

        if (!copCarScriptObject.GetIsAttacking())
        {
            if (copCarScriptObject.transform.position.x >= playerFrog.transform.position.x)
            {
                copCarScriptObject.StartAttack();

                // trigger the cop attack
                GroundAllChoppers();

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// tipFlashTimer adds smoothed frame time. Each time it passes tipFlashDelay, the finger
    /// toggles and the delay switches between the on and off durations. Every hide counts one
    /// flash. Once tipFlashCount exceeds tipFlashMaxCount, the whole tip is hidden instead. With a
    /// maximum of 3, the fourth due hide calls HideTip.
    /// </summary>
    private void UpdateTip()
    {
        tipFlashTimer += Time.smoothDeltaTime;

        if (tipFlashTimer >= tipFlashDelay)
        {
            tipFlashTimer = 0.0f;


            if (tipFlashOn)
            {
                tipFlashCount++;
                if (tipFlashCount > tipFlashMaxCount)
                {
                    HideTip();

                    return;
                }

                Helpers.HideItem(popupTipFinger);

                tipFlashDelay = tipFlashDelayOff;
            }
            else
            {
                Helpers.ShowItem(popupTipFinger);

                tipFlashDelay = tipFlashDelayOn;
            }

            tipFlashOn = !tipFlashOn;
        }
    }

    /// <summary>
    /// Clearing tipVisible stops Update calling UpdateTip and lets Jump skip hiding the tip.
    /// </summary>
    private void HideTip()
    {
        Helpers.HideItem(popupTip);

        Helpers.HideItem(popupTipFinger);

        tipVisible = false;
    }

    /// <summary>
    /// Kicks are rate-limited: nothing happens until swimKickTimer reaches swimKickDelay, then the
    /// timer restarts. x works out to three quarters of y. With swimKickForceMultiplier 1.5, y is 6
    /// and x is 4.5.
    /// </summary>
    private void SwimKick()
    {
        if (swimKickTimer < swimKickDelay)
            return;

        swimKickTimer = 0.0f;

        jumping = true;
        falling = false;

        moveVelocity.y = 4.0f * swimKickForceMultiplier;
        moveVelocity.x = 4.0f * swimKickForceMultiplier / 4.0f * 3.0f;

        GlobalSettings.PlaySFX(soundSwimKick);

        // The swim frame is used only when the frog has one.
        PlayerScript.PlayerAnimation frame = (hasSwimFrame)
                ? PlayerScript.PlayerAnimation.FRAME_SWIM
                : PlayerScript.PlayerAnimation.FRAME_NORMAL;
        thePlayerScript.SetFrame(frame);
    }

    /// <summary>
    /// Handles a tap on land; it is ignored while the frog is entering or leaving a pipe. The first
    /// tap starts the cop car only if the parachute tutorial was already shown. Any platforms the
    /// frog is locked to are released. A tap while jumping or falling opens the parachute;
    /// otherwise a jump starts with upward speed 7.
    /// </summary>
    private void Jump()
    {
        if (suckingUpExitPipe || fallingDownEntryPipe)
            return;

        Helpers.HideItem(recordButtonUp);

        // A stopped frog gets forward speed 4, so every jump moves right.
        if (moveVelocity.x == 0)
            moveVelocity.x = 4.0f;

        if (tipVisible)
        {
            HideTip();
        }

        if (firstJump)
        {
            if (GlobalSettings.HasShownParaChuteTutorial())
                copCarScriptObject.StartCopCar();

            firstJump = false;
        }

        bool unlockedFromPlatform = false;
        // The loop does not stop at the first match, so every platform that reports being locked
        // is released.
        if (lockedToMovingPlatform)
        {
            // find the platform
            for (int i = 0; i < platformBuffer.Length; i++)
            {
                if (platformBuffer[i] != null && platformBuffer[i].GetLockedToPlatform())
                {
                    platformBuffer[i].SetLockedToPlatform(false, playerFrog);
                    unlockedFromPlatform = true;
                    lockedToMovingPlatform = false;
                }
            }
        }

        if (jumping && !unlockedFromPlatform)
        {
            OnChuteOpen();

            return;
        }

        if (falling || jumping)
        {
            OnChuteOpen();

            return;
        }

        jumping = true;

        moveVelocity.y = 7.0f;

        if (GlobalSettings.soundEnabled)
        {
            soundJump.GetComponent<AudioSource>().Play();
        }

        thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_JUMP, true);
    }

    /// <summary>
    /// Starts the downward phase: it clears the boost and pipe-exit jump markers, sets falling and
    /// clears jumping. In lake water with the player alive, it also shows the jump frame and sets
    /// horizontal speed 2.
    /// </summary>
    private void OnFallStart()
    {
        jumpTriggeredByBoost = false;
        jumpTriggeredByPipeExit = false;

        falling = true;

        if (playerInLakeWater && playerInLakeWater && !GlobalSettings.playerDead)
        {
            thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_JUMP);
            moveVelocity.x = 2.0f;
        }

        jumping = false;
    }

    /// <summary>
    /// Ends the run. It stops recording, dresses the game-over frog for the current skin, hides the
    /// in-game score display and shows the game-over buttons. It saves the best score, records
    /// stats and flies, and reports the leaderboard score and achievements. It then switches to
    /// gameOverMode and may show an interstitial.
    /// </summary>
    private void ShowGameOver()
    {
        if (VideoSharingManager.IsRecording)
            VideoSharingManager.StopRecording();

        GlobalSettings.SetSittingFrogMaterialOn(gameOverScoreFrog, sittingFrogRgbMaterial);
        GlobalSettings.SetSittingFrogMaterialOn(gameOverShopButtonFrog, sittingFrogRgbMaterial);

        // The shop button frog is moved down by half the current frog's offset for frogPixelSize.
        float frogOffset = GlobalSettings.GetCurrentFrogOffset(frogPixelSize);
        HelpUnity.MoveY(gameOverShopButtonFrog, frogOffset * -0.5f);

        // check if using the alt. green frog
        float tongueFrameOffset;
        Color newTongueColorR;
        Color newTongueColorG;
        Color newTongueColorB;
        bool replaceTongueColor;
        // Frogs with an alternate tongue move the score frog by tongueFrameOffset, then either
        // recolour the tongue's three channels or hide it. Colour-shifting frogs instead copy the
        // frog's R and G channel colours onto the tongue.
        if (GlobalSettings.FrogHasAltTongue(out newTongueColorR, out newTongueColorG, out newTongueColorB, out tongueFrameOffset, out replaceTongueColor))
        {
            HelpUnity.SetY(gameOverScoreFrog, tongueFrameOffset, true);

            if (replaceTongueColor)
            {
                gameOverScoreFrogTongue.GetComponent<Renderer>().material.SetColor("_ColorR", newTongueColorR);
                gameOverScoreFrogTongue.GetComponent<Renderer>().material.SetColor("_ColorG", newTongueColorG);
                gameOverScoreFrogTongue.GetComponent<Renderer>().material.SetColor("_ColorB", newTongueColorB);
            }
            else
            {
                Helpers.HideItem(gameOverScoreFrogTongue);
            }
        }
        else if (thePlayerScript.CanColorShift())
        {
            gameOverScoreFrogTongue.GetComponent<Renderer>().material.SetColor("_ColorR", gameOverScoreFrog.GetComponent<Renderer>().material.GetColor("_ColorR"));
            gameOverScoreFrogTongue.GetComponent<Renderer>().material.SetColor("_ColorG", gameOverScoreFrog.GetComponent<Renderer>().material.GetColor("_ColorG"));
        }

        DisableAllInGameSounds();

        captureOverlay.Begin(0f);

        if (VideoSharingManager.VideoIsReady)
            VideoSharingManager.ShareRecording();

        Helpers.HideItem(scoreText.transform);
        Helpers.HideItem(flyScoreIcon.transform);
        Helpers.HideItem(bestScoreText.transform);

        Helpers.ShowItem(gameOverButtonsGroup);

        GiftRewardScheduler.CheckForGift();

        int savedBestScore = GlobalSettings.GetBestScore();
        // The stored best score is written only when this session's bestScore beats it.
        if (bestScore > savedBestScore)
        {
            GlobalSettings.SetBestScore(bestScore);
        }

        // update how many times we've played
        GlobalSettings.numberOfGamesPlayedThisSession++;

        // update analytics for parachutes
        GlobalSettings.SetTimesUsedParachuteLastGame(activatedParachuteCount);

        // add the flies to our total
        GlobalSettings.AddFlies(currentScore);

        // set the score and best score
        gameOverScore3DText.GetComponent<TextMesh>().text = "" + currentScore;
        // The shadow text mesh gets the same string so both layers match.
        gameOverScore3DTextShadow.GetComponent<TextMesh>().text = "" + currentScore;

        // newBestScore picks the "NEW BEST" label over the plain "BEST" one.
        if (newBestScore)
        {
            gameOverBestScore3DText.GetComponent<TextMesh>().text = "NEW BEST: " + bestScore;
            gameOverBestScore3DTextShadow.GetComponent<TextMesh>().text = "NEW BEST: " + bestScore;
        }
        else
        {
            gameOverBestScore3DText.GetComponent<TextMesh>().text = "BEST: " + bestScore;
            gameOverBestScore3DTextShadow.GetComponent<TextMesh>().text = "BEST: " + bestScore;
        }

        // The best score goes to the leaderboard only when the Play Games session is signed in;
        // onSubmittedScore receives the result.
        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(bestScore, GlobalSettings.leaderboardID, onSubmittedScore);
        }

        AchievementManager.UnlockScoreBasedAchievement(bestScore);
        AchievementManager.CheckAndUnlock1000GamesPlayed();
        AchievementManager.ReportQueuedAchievements();

        // Clearing waitingForGameOver stops Update's restart timer from calling this again.
        // gameOverMode sends later frames to UpdateGameOver.
        waitingForGameOver = false;
        gameOverMode = true;

        Helpers.ShowItem(gameOverParent);

        // update how many games we've played (used for triggering in-house ads)
        GlobalSettings.IncrementNumberOfGamesPlayed();
        GlobalSettings.IncrementGamesPlayedForRateAppOffer();

        if (GlobalSettings.CanAffordNewFrog())
        {
            Helpers.ShowItem(shopCounterEndgameMenu);
        }
        else
        {
            Helpers.HideItem(shopCounterEndgameMenu);
        }

        ShowNotificationButtons();

        var playCountText = GlobalSettings.GetPlayCountAsParamText();

        Helpers.RegisterAppEventWithParameters("GAME_OVER", 
                                    "CAUSE_DEATH", deathCause, 
                                    GetGameParamsWithFlyAndGemCounts());

        // Both branches ask CheckCanShowInterstitialGameOver; the first-time branch clears the
        // first-time flag before asking. The ad appears only when interstitials are enabled and
        // that check passed.
        bool firstTimePlayer = GlobalSettings.IsFirstTimePlayer();
        bool shouldShowInterstitial = false;
        if (firstTimePlayer)
        {
            GlobalSettings.SetIsNotFirstTimePlayer();
            shouldShowInterstitial = GlobalSettings.CheckCanShowInterstitialGameOver();
        }
        else
        {
            shouldShowInterstitial = GlobalSettings.CheckCanShowInterstitialGameOver();
        }

        // show an ad, maybe
        if (GlobalSettings.GetShowInterstitials())
        {
            if (shouldShowInterstitial)
            {
                AdHelper.ShowInterstitial();
            }
        }
    }

    /// <summary>
    /// Pausing reuses the game-over button group. It moves the group to pauseButtonPos, hides the
    /// shop group, pauses recording and opens the Pause popup.
    /// </summary>
    private void ShowPauseMenu()
    {
        VideoSharingManager.PauseRecording();
        pauseMenuMode = true;

        Helpers.ShowItem(gameOverButtonsGroup);

        // hide the shop counter
        Helpers.HideItem(gameOverShopButtonGroup);

        gameOverButtonsGroup.localPosition = pauseButtonPos;
        HelpUnity.SetXY(gameOverButtonsGroup, pauseButtonPos, true);

        OnPauseOffsetGameOverButtonsAndroid();

        ShowPopup(Popup.Pause);

        if (GlobalSettings.CanAffordNewFrog())
        {
            Helpers.ShowItem(shopCounterPopupMenu);
        }
        else
        {
            Helpers.HideItem(shopCounterPopupMenu);
        }
    }

    /// <summary>
    /// Undoes ShowPauseMenu: it resumes recording, clears pauseMenuMode and closes the popup.
    /// </summary>
    private void HidePauseMenu()
    {
        VideoSharingManager.ResumeRecording();
        pauseMenuMode = false;

        HidePopup();
    }

    /// <summary>
    /// Restores every button that OnButtonDown may have tinted. Update calls this once
    /// buttonDownDelay has passed.
    /// </summary>
    private void ButtonUpAllButtons()
    {
        pauseButton.gameObject.GetComponent<Renderer>().material.color = buttonUpColor;

        gameOverShareSnapButton.gameObject.GetComponent<Renderer>().material.color = buttonUpColor;
        gameOverShopButton.gameObject.GetComponent<Renderer>().material.color = buttonUpColor;
        gameOverMenuButton.gameObject.GetComponent<Renderer>().material.color = buttonUpColor;

        freeGiftButtonFrame1.gameObject.GetComponent<Renderer>().material.color = buttonUpColor;
        freeGiftButtonFrame2.gameObject.GetComponent<Renderer>().material.color = buttonUpColor;

        earnFliesForAdButtonFrame1.gameObject.GetComponent<Renderer>().material.color = buttonUpColor;
        earnFliesForAdButtonFrame2.gameObject.GetComponent<Renderer>().material.color = buttonUpColor;

        rateAppButtonFrame1.gameObject.GetComponent<Renderer>().material.color = buttonUpColor;
        rateAppButtonFrame2.gameObject.GetComponent<Renderer>().material.color = buttonUpColor;

        gameOverLeaderboardButtonAndroid.gameObject.GetComponent<Renderer>().material.color = buttonUpColor;


        buttonDownTimer = 0.0f;
    }

    /// <summary>
    /// Does nothing before the first jump and while waiting for game over. Each fly within
    /// minFlyMagnetDistance of the frog starts homing on it. The GetIsMagnet check keeps an already
    /// attracted fly from being restarted.
    /// </summary>
    private void UpdateFlyMagnet()
    {
        if (firstJump || waitingForGameOver)
            return;

        Vector3 flyPos;
        Vector3 frogPos = thePlayerScript.transform.position;

        for (int i = 0; i < flyBuffer.Length; i++)
        {
            flyPos = flyBuffer[i].transform.position;
            if (!flyBuffer[i].GetIsMagnet() && Vector3.Distance(flyPos, frogPos) < minFlyMagnetDistance)
            {
                flyBuffer[i].BeginMagnetToFrog(thePlayerScript);
            }
        }
    }

    /// <summary>
    /// Runs while a popup is open, and the first button hit wins. OK or X closes the popup. Buy
    /// tints the button, shows the loading screen and starts the purchase. Shop and menu change
    /// scene, and shop also stops recording. The game-over OK button resumes from pause.
    /// </summary>
    private void UpdatePopup()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (Helpers.CheckButtonHits(popupButtonOk) || Helpers.CheckButtonHits(popupButtonX))
            {
                HidePopup();
            }
            else if (Helpers.CheckButtonHits(popupButtonBuy))
            {
                ColorPopupBuyButton(buttonDownColor);

                if (GlobalSettings.soundEnabled)
                    soundClick.GetComponent<AudioSource>().Play();

                ShowLoadingScreen();

                TryPurchaseOfferedSaleFrog();
            }
            else if (Helpers.CheckButtonHits(gameOverShopButton))
            {
                OnButtonDown(gameOverShopButton);

                VideoSharingManager.StopRecording();
                ToScene(GamePlay.Scenes.SHOP);
            }
            else if (Helpers.CheckButtonHits(gameOverMenuButton))
            {
                OnButtonDown(gameOverMenuButton);

                ToScene(GamePlay.Scenes.MAIN_MENU);
            }
            else if (Helpers.CheckButtonHits(gameOverOkButton))
            {
                HidePauseMenu();
            }
        }

        // The camera keeps moving behind a popup except in game-over mode.
        if (!gameOverMode)
        {
            UpdateCamera();
        }

        if (showingLoadingScreen && showingLoadingScreenTimer.tick)
        {
            HideLoadingScreen();
        }
    }

    /// <summary>
    /// Sets buttonDown so Update restores all button colours after buttonDownDelay. Passing false
    /// for clickSound silences the click.
    /// </summary>
    private void OnButtonDown(Transform theButton, bool clickSound = true)
    {
        theButton.gameObject.GetComponent<Renderer>().material.color = buttonDownColor;

        buttonDown = true;

        if (clickSound && GlobalSettings.soundEnabled)
        {
            soundClick.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Step order matters, because an early return skips everything below it on that frame. Returns
    /// happen when not initialized, when Escape opens pause, during the ad lockout, on an editor
    /// pause, and behind a popup after the first frame. They also happen while waiting for game
    /// over, in game-over mode, on a pause, record or mystery tap, and during the forced parachute
    /// tutorial.
    /// </summary>
    void Update()
    {
        if (!initialized)
            return;

        thePlayerScript.UpdatePlayer();

        // if we hit the fence, and the cop car has arrived, die
        if (hitFence && !hitDeadlyObject)
        {
            if (copCarScriptObject.GetCopCarReachedFrog())
            {
                Debug.Log("COP ATTACK HERE 101");

                Helpers.HideItem(playerFrog);

                if (GlobalSettings.soundEnabled)
                {
                    Debug.Log("PLAYING CAR DOOR HERE");

                    soundCarDoor.GetComponent<AudioSource>().Play();
                }

                hitDeadlyObject = true;
            }
        }

        // hit escape key
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GlobalSettings.soundEnabled)
            {
                soundClick.GetComponent<AudioSource>().Play();
            }

            if (showingPopup)
            {
                if (showingLoadingScreen)
                {
                    HideLoadingScreen();
                }
                else
                {
                    HidePopup();
                }
            }
            else
            {
                ShowPauseMenu();

                return;
            }
        }

        // After an ad, input and gameplay are skipped until disableButtonsForAdsTimer exceeds
        // disableButtonsForAdsDelay. The frame that ends the lockout still returns.
        if (disableButtonsForAds)
        {
            disableButtonsForAdsTimer += Time.smoothDeltaTime;

            if (disableButtonsForAdsTimer > disableButtonsForAdsDelay)
            {
                disableButtonsForAdsTimer = 0.0f;
                disableButtonsForAds = false;
            }

            return;
        }

        // editor
        if (Application.isEditor)
        {
            // In the editor, B slows time to 0.2 and Space toggles time between 0 and 1. While
            // paused, the rest of the frame is skipped once the first frame has been drawn.
            if (Input.GetKeyDown(KeyCode.B))
            {
                Time.timeScale = 0.2f;
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                editorPause = !editorPause;

                if (editorPause)
                    Time.timeScale = 0.0f;
                else
                    Time.timeScale = 1.0f;
            }

            if (editorPause && firstFrameDrawn)
                return;
        }


        // handle button up for two button popup screen
        if (buttonDown)
        {
            buttonDownTimer += Time.smoothDeltaTime;

            // change colors back to normal after delay
            if (buttonDownTimer >= buttonDownDelay)
            {
                buttonDown = false;
                buttonDownTimer = 0.0f;

                // set all button colors to normal
                ButtonUpAllButtons();
            }
        }

        // An open popup freezes gameplay only after firstFrameDrawn, so the scene renders once
        // before freezing.
        if (showingPopup)
        {
            UpdatePopup();

            // all other game logic does not execute, wait for first frame to render before freezing
            if (firstFrameDrawn)
                return;
        }

        if (showingGiftCollection)
        {
            UpdateGiftCollection();
        }

        // tip flashing
        if (tipVisible)
        {
            UpdateTip();
        }

        // The record button's pressed image stays for one second of scaled time, then hides.
        if (startedRecordMode)
        {
            recordButtonDownTimer += Time.deltaTime;
            if (recordButtonDownTimer >= 1.0f)
            {
                recordButtonDownTimer = 0;
                Helpers.HideItem(recordButtonDown);
                startedRecordMode = false;
            }
        }

        // logic updates

        if (insideBuilding)
        {
            UpdateInsideBuilding();
        }
        else
        {
            // update the crocodiles
            UpdateCrocs();

            // choppers
            UpdateChoppers();

            // boss cat
            UpdateCats();

            // sharks
            UpdateParkSharks();

            // update the rising/resting steam on lake mode
            UpdateSteam();

            // update the steam pipes
            UpdateSteamPipes();

            // snake
            UpdateSnakes();

            // crabs
            UpdateCrabs();

            // spiders
            UpdateSpiders();

            UpdateSquids();
        }

        // The crunch sound plays whenever the cop car reports an underwater attack.
        if (copCarScriptObject.HasUnderwaterAttacked())
        {
            if (GlobalSettings.soundEnabled)
            {
                soundSharkCrunch.GetComponent<AudioSource>().Play();
            }
        }

        // mystery ufo
        if (mysteryUfoFrames != null && mysteryUfoFrames.shown)
        {
            UpdateMysteryUfo();
        }

        // game waiting to be completed
        if (waitingForGameOver)
        {
            if (!takenGameOverScreenshot)
            {
                Helpers.HideItem(pauseButton);
                Helpers.HideItem(miniLetters[0].transform);
                Helpers.HideItem(miniLetters[1].transform);
                Helpers.HideItem(miniLetters[2].transform);
                Helpers.HideItem(miniLetters[3].transform);
                Helpers.HideItem(miniLetters[4].transform);
                Helpers.HideItem(gemIcon);
                Helpers.HideItem(gemIconSmall);

                if (duplicateGemIconSmallParent != null)
                {
                    Helpers.HideItem(duplicateGemIconSmallParent);
                }

                frogDeathScreenPos = mainCamera.WorldToScreenPoint(playerFrog.transform.position);
                StartCoroutine("QuickCaptureScreen");

                takenGameOverScreenshot = true;
            }

            // see if frog is dead !!!! -- code under normal gameplay update would never get hit because Update is called before this
            if (hitDeadlyObject)
            {
                UpdateMovement();
            }

            restartTimer += Time.smoothDeltaTime;

            if (restartTimer > restartDelay)
            {
                ShowGameOver();
            }

            return;
        }

        // game is over
        if (gameOverMode)
        {
            UpdateGameOver();

            return;
        }

        // pause game
        if (Input.GetMouseButtonDown(0))
        {
            // pause menu button
            if (Helpers.CheckButtonHit(pauseButton))
            {
                OnButtonDown(pauseButton);

                if (GlobalSettings.soundEnabled)
                {
                    soundClick.GetComponent<AudioSource>().Play();
                }

                ShowPauseMenu();
                return;
            }

            // start recording
            if (Helpers.CheckButtonHit(recordButtonUp))
            {
                // Recording swaps the button images, arms the one-second timer above and marks
                // recordedVideo.
                Helpers.HideItem(recordButtonUp);
                Helpers.ShowItem(recordButtonDown);

                if (GlobalSettings.GetSoundEnabled())
                {
                    soundClick.GetComponent<AudioSource>().Play();
                }

                startedRecordMode = true;

                recordedVideo = true;

                VideoSharingManager.StartRecording();
                return;
            }
            else
            {
                // Mystery Frog Cover trigger
                
                int triggeredFrogNumber;
                // A hit returns the trigger's number. The two handled numbers each run their own
                // action, and any other logs an error. Every hit still plays the pipe sound and
                // opens the Mystery popup for that number.
                if (Helpers.GetButtonHits(mysteryFrogTriggers, out triggeredFrogNumber))
                {
                    switch (triggeredFrogNumber)
                    {
                        case 39:
                            Helpers.HideItem(mysterySkinnyTrigger);
                            break;

                        case 57:
                            StopTheParty();
                            break;

                        default :
                            Debug.LogError(string.Format("GMPL: ERROR: hit unexpected mystery frog trigger number {0}, which has not yet been coded for", triggeredFrogNumber));
                            break;
                    }

                    if (GlobalSettings.soundEnabled)
                    {
                        soundDropDownPipe.GetComponent<AudioSource>().Play();
                    }

                    ShowPopup(Popup.Mystery, triggeredFrogNumber);
                    return;
                }
                else
                {
                    // in the lake, make it possible for the player to swim around, make it quite responsive
                    if (playerInLakeWater)
                    { 
                        // In lake water a tap swims, subject to the kick delay, instead of
                        // jumping.
                        SwimKick();
                    }
                    else
                    {
                        Jump();
                    }
                }
            }
        }



        // This can turn on forceParachuteTutorialMode, which the block below handles in this same
        // frame.
        HandleParachuteTutorial();



        // While the tutorial is forced, gameplay is skipped every frame as the tip animates. A tap
        // hides both tip frames, ends the mode and starts the delay counter. It also resumes the
        // music if it is enabled and not already playing.
        if (forceParachuteTutorialMode)
        {
            AnimateParachuteTutorialTip();

            if (Input.GetMouseButtonDown(0))
            {
                Helpers.HideItem(parachuteTutorialFrame1);
                Helpers.HideItem(parachuteTutorialFrame2);

                forceParachuteTutorialMode = false;
                startParachuteDelayCounter = true;

                if (GlobalSettings.musicEnabled)
                {
                    if (!soundMusic.GetComponent<AudioSource>().isPlaying)
                    {
                        soundMusic.GetComponent<AudioSource>().Play();
                    }
                }
            }

            return;
        }
        else if (startParachuteDelayCounter)
        {
            // The counter runs for 0.25 plus tutorialParachuteExtraDelay seconds, for example 0.75
            // with the tutorial's 0.5. It then zeroes the extra delay so normal parachute timing
            // returns.
            turnOffParachuteExtraDelayCounter += Time.smoothDeltaTime;

            if (turnOffParachuteExtraDelayCounter >= 0.25f + tutorialParachuteExtraDelay)
            {
                startParachuteDelayCounter = false;
                
                tutorialParachuteExtraDelay = 0.0f;
            }
        }


        // Leaving the lake pipe replaces normal movement.
        if (lakePipeExitMode)
        {
            UpdateLakePipeExit();
        }
        else
        {
            // move the player
            UpdateMovement();
        }

        CheckCollisions();

        UpdateBoosts();

        if (!insideBuilding)
        {
            UpdateBackground();
        }

        // check if we need new slices
        if (CheckReadyToCreateNewTerrain() && !insideBuilding)
        {
            CreateNextTerrainSections();
        }

        // For the first 0.25 plus tutorialParachuteExtraDelay seconds the chute stays open
        // regardless of input. After that it closes on the first frame the button is not held.
        // With the tutorial's extra 0.5, the chute stays open at least 0.75 seconds.
        if (chuteOpen)
        {
            if (chuteTimerElapsed)
            {
                if (!Input.GetMouseButton(0))
                {
                    OnChuteClose();
                }
            }
            else
            {
                chuteTimer += Time.smoothDeltaTime;
                if (chuteTimer > 0.25f + tutorialParachuteExtraDelay)
                {
                    chuteTimerElapsed = true;
                }
            }

            // Out of the water in flappy mode, the frame alternates between flap and parachute
            // every flapTime, once the frog is past its parachute start. Otherwise the after-flap
            // flags choose the jump frame, the normal frame, or the parachute frame.
            if (instantFlapping || chuteTimerElapsed)
            {
                if (playerNotInLakeWater)
                {
                    if (chuteOpen && flappyMode)
                    {
                        if (thePlayerScript.isNotStartingToParachute)
                        {
                            flappyTimer += Time.smoothDeltaTime;
                            if (flappyTimer >= flapTime)
                            {
                                flappyTimer = 0.0f;

                                flapOn = !flapOn;

                                // flapSoundPlayed resets on every toggle, so the flap sound plays
                                // at most once per flap-on phase and not while catching.
                                flapSoundPlayed = false;
                            }

                            if (flapOn)
                            {
                                if (hasFlapFrame)
                                    thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_FLAP);
                                else
                                    thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_JUMP);
                                    
                                if (!flapSoundPlayed && thePlayerScript.isNotCatching)
                                {
                                    thePlayerScript.PlaySound(PlayerScript.PlayerAnimation.FRAME_FLAP);
                                    flapSoundPlayed = true;
                                }
                            }
                            else
                            {
                                thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_PARACHUTE);
                            }
                        }
                    }
                    else
                    {
                        if (flappyMode)
                        {
                            thePlayerScript.StopSound(PlayerScript.PlayerAnimation.FRAME_FLAP);
                        }

                        if (jumpingFrameAfterFlap)
                        {
                            thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_JUMP);
                        }
                        else if (sittingFrameAfterFlap)
                        {
                            thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_NORMAL);
                        }
                        else
                        {
                            thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_PARACHUTE);
                        }
                    }
                }
            }
        }

        // Platforms, camera, fly magnet and cop car update on every frame that reaches this point.
        UpdatePlatforms();

        // update camera
        UpdateCamera();


        if (flyMagnetMode)
            UpdateFlyMagnet();

        UpdateCopCar();

        // firstFrameDrawn becomes true at the end of the first full frame, which enables the popup
        // and editor freezes above.
        if (!firstFrameDrawn)
            firstFrameDrawn = true;
    }

    /// <summary>
    /// Runs until hasShownParachuteTutorial is set, and only while jumping. It fires when the score
    /// is exactly 1 and upward speed has dropped to 4.9 or less from the jump's 7. It then shows
    /// the Chopper popup, disables the tutorial in settings and adds 0.5 seconds to the chute
    /// delays. It also forces tutorial mode with the first tip frame and pauses the music, which
    /// the tutorial's tap later resumes.
    /// </summary>
    private void HandleParachuteTutorial()
    {
        if (hasShownParachuteTutorial)
            return;

        if (!jumping)
            return;

        if (currentScore == 1 && moveVelocity.y <= 4.9)
        {
            ShowPopup(Popup.Chopper);

            GlobalSettings.DisableParachuteTutorial();

            tutorialParachuteExtraDelay = 0.5f;
            hasShownParachuteTutorial = true;

            forceParachuteTutorialMode = true;
            Helpers.ShowItem(parachuteTutorialFrame1);

            if (soundMusic.GetComponent<AudioSource>().isPlaying)
            {
                soundMusic.GetComponent<AudioSource>().Pause();
            }
        }
    }
}
