/*
 * Handles the player frog's per-frame hazards, pickups and scenery for GamePlay.
 * CheckObstacleCollision reads the hit flags on thePlayerScript in a fixed priority order. A hit
 * either spends a life through PlayerSurvived and UseLife, or ends the run through OnPlayerDeath
 * and OnHitDeadlyObject, or starts the lake-pipe sequence that UpdateLakePipeExit then advances
 * every frame. Letter pickups fill currentWordArrayFound; a full word makes TriggerGift award a
 * gem, which UpdateGiftCollection animates before AddedGemOrLetter updates the HUD icons. The
 * Update* methods walk each hazard buffer, move every entry against playerFrog and switch its
 * sounds by visibility, sharing moveVelocity, jumping, falling and lockedToMovingPlatform with the
 * jump logic.
 */
using System;
using UnityEngine;


public partial class GamePlay : MonoBehaviour
{

    /// <summary>
    /// Moves one step per call through SUCK_ENTRANCE, SUCK_ALONG and SUCK_UP.
    /// CheckObstacleCollision must first set the target position, distanceSuctionStart, suctionMin
    /// and the SUCK_ENTRANCE state. In each state the frog moves toward
    /// suckingIntoLakePipeDestinationPosition. Within 0.1 units it snaps onto the target, gets a
    /// fixed moveVelocity, and the target moves on for the next leg.
    /// </summary>
    private void UpdateLakePipeExit()
    {
        /*
        *  We need to let the velocity update return to normal still until the frog reaches position of the suck point (because of phsyics)
        *  Then we suck him in (in this position the physics gets overridden)
        *  When he reaches the entrance we switch to a new lerp which then takes us to the new position, then when there we make the suck quicker to bring us up
        *  When finally up through the pipe we get a boost in the air that we had going forward (so being blown through it)
        */
        if (currentPipeExitState == LakePipeExitState.SUCK_ENTRANCE)
        {
            // Kept in a field so the scaling below can use the same distance.
            frogDistanceFromPipeEntrance = Vector3.Distance(thePlayerScript.transform.position, suckingIntoLakePipeDestinationPosition);
            if (frogDistanceFromPipeEntrance > 0.1f)
            {
                // Outside distanceSuctionStart this code leaves the frog alone.
                // distanceSuctionStart is measured at the moment of the hit, so the frog normally
                // starts just inside it.
                if (frogDistanceFromPipeEntrance <= distanceSuctionStart)
                {
                    // The pull grows linearly as the frog nears the target. With
                    // distanceSuctionStart 4, a current distance of 3 and suctionSpeed 10, the
                    // speed is (4-3)/4*10 = 2.5 units per second, reaching suctionSpeed at the
                    // target.
                    scaledSuction = ((distanceSuctionStart - frogDistanceFromPipeEntrance) / distanceSuctionStart) * suctionSpeed;
                    // Near the start the scaled value is close to zero, so it is floored at
                    // suctionMin. suctionMin is 1.3 times the forward speed at the hit: with
                    // moveVelocity.x 5 the floor is 6.5, which replaces the 2.5 from above.
                    scaledSuction = Mathf.Max(suctionMin, scaledSuction);
                    // MoveTowards caps the step at the remaining distance, so the frog cannot
                    // overshoot the target.
                    playerFrog.position = Vector3.MoveTowards(playerFrog.position, suckingIntoLakePipeDestinationPosition, scaledSuction * Time.deltaTime);
                }
            }
            else
            {
                Debug.Log("Switching mode here 1");
                // The snap puts the frog exactly on the target, so the next target's offsets are
                // measured from a known point.
                thePlayerScript.transform.position = suckingIntoLakePipeDestinationPosition;
                moveVelocity.x = 2f;
                moveVelocity.y = 0;
                currentPipeExitState = LakePipeExitState.SUCK_ALONG;
                GlobalSettings.PlaySFX(soundDropDownPipe);
                // The horizontal leg aims 2 units right of the suction object's x and keeps the
                // current y and z.
                suckingIntoLakePipeDestinationPosition = new Vector3(theHitSuction.position.x + 2f, suckingIntoLakePipeDestinationPosition.y, suckingIntoLakePipeDestinationPosition.z);
            }

        }
        else if (currentPipeExitState == LakePipeExitState.SUCK_ALONG)
        {
            // Unlike the entrance leg, this leg moves at the full suctionSpeed with no distance
            // scaling.
            if (Vector3.Distance(thePlayerScript.transform.position, suckingIntoLakePipeDestinationPosition) > 0.1f)
            {
                Debug.Log("Updating position here 2");
                playerFrog.position = Vector3.MoveTowards(playerFrog.position, suckingIntoLakePipeDestinationPosition, suctionSpeed * Time.deltaTime);
            }
            else
            {
                Debug.Log("Switching mode here 2");
                thePlayerScript.transform.position = suckingIntoLakePipeDestinationPosition;
                moveVelocity.x = 0f;
                moveVelocity.y = 2f;
                currentPipeExitState = LakePipeExitState.SUCK_UP;
                // The vertical leg keeps x and aims 4.5 units higher.
                suckingIntoLakePipeDestinationPosition = new Vector3(suckingIntoLakePipeDestinationPosition.x, suckingIntoLakePipeDestinationPosition.y + 4.5f, suckingIntoLakePipeDestinationPosition.z);
            }
        }
        else if (currentPipeExitState == LakePipeExitState.SUCK_UP)
        {
            if (Vector3.Distance(thePlayerScript.transform.position, suckingIntoLakePipeDestinationPosition) > 0.1f)
            {
                Debug.Log("Updating position here 3");
                playerFrog.position = Vector3.MoveTowards(playerFrog.position, suckingIntoLakePipeDestinationPosition, suctionSpeed * Time.deltaTime);
            }
            else
            {
                Debug.Log("Switching mode here 3");
                thePlayerScript.transform.position = suckingIntoLakePipeDestinationPosition;
                // Ejects the frog forward at 4 with lakePipeEjectYVelocity upward. The flags below
                // make the jump logic treat this as a boost-triggered jump that is rising, not
                // falling.
                moveVelocity = new Vector3(4f, lakePipeEjectYVelocity, moveVelocity.z);
                jumpTriggeredByBoost = true;
                jumpTriggeredByPipeExit = true;
                jumping = true;
                falling = false;
                Debug.Log("PLAYING SOUND HERE 2");
                GlobalSettings.PlaySFX(soundSteam);
                // No branch here handles SHOOT_OUT_TOP, and lakePipeExitMode is cleared, so later
                // calls make no more changes.
                currentPipeExitState = LakePipeExitState.SHOOT_OUT_TOP;
                lakePipeExitMode = false;
            }
        }

    }

    /// <summary>
    /// Sets up the death motion after OnPlayerDeath has started the game-over countdown.
    /// </summary>
    private void OnHitDeadlyObject()
    {
        // In lake water a separate underwater depth is used for the dead frog.
        if (playerInLakeWater)
        {
            playerFrogZDepthDead = playerFrogZDepthDeadUnderwater;
        }

        // Music stops even when sound is off; only the death sound depends on soundEnabled.
        soundMusic.GetComponent<AudioSource>().Stop();
        if (GlobalSettings.soundEnabled)
        {
            thePlayerScript.PlaySound(PlayerScript.PlayerAnimation.FRAME_DEAD);
        }
        hitDeadlyObject = true;
        jumping = true;
        moveVelocity.x = 0f;
        // A frog eaten by a shark shows bones on every park shark and keeps its vertical velocity.
        // Any other death gives a hop of 8 upward under gravity 22, with the frog moved on z to
        // the negated death depth.
        if (thePlayerScript.wasEatenByShark)
        {
            ShowSharkPlayerBones();
        }
        else
        {
            gravityForce = 22f;
            moveVelocity.y = 8f;
            playerFrog.position = new Vector3(playerFrog.position.x, playerFrog.position.y, -playerFrogZDepthDead);
        }

        GroundAllChoppers();
    }

    /// <summary>
    /// Parallax is driven by distance travelled since the start, not by absolute x. With a player x
    /// of 110, startPlayerPosX 10 and backgroundScrollSpeed 0.2, travel is 100 and the background
    /// scrolls 20.
    /// </summary>
    private void UpdateBackground()
    {
        float currentMovementInMetres = playerPosition.x - startPlayerPosX;
        float backgroundScrollAmount = currentMovementInMetres * backgroundScrollSpeed;
        float foregroundScrollAmount = currentMovementInMetres * foregroundScrollSpeed;
        // lastPlayerPosX holds the last travelled distance. Panels are moved and animated only
        // when that distance has changed since the previous call.
        if (currentMovementInMetres != lastPlayerPosX)
        {
            // Two background panels, indices 0 and 1, both on layer 0; they leapfrog each other
            // through ScrollPlane.
            for (int bgIndex = 0; bgIndex < 2; bgIndex++)
            {
                ScrollPlane(currentBackground[bgIndex], backgroundScrollAmount, bgIndex, 0);

                if (currentBackgroundAnimator[bgIndex] != null)
                {
                    currentBackgroundAnimator[bgIndex].UpdateAnimation();
                }
            }
            lastPlayerPosX = currentMovementInMetres;
        }
        // The party animator updates every call, even without movement, using the background
        // scroll amount.
        float partyScrollAmount = backgroundScrollAmount;
        partyAnimator.UpdatePositionAndAnimation(partyScrollAmount);
    }

    //Wrap background sequentially as frog moves along X with some parallax efect
    void ScrollPlane(Transform currentPlane, float newScrollPos, int panelNum, int layerNum)
    {
        // Get ref pos
        float xPos = currentBackplaneStartingPosition[panelNum, layerNum] - newScrollPos;
        // Once a panel has gone a full width past the left, it jumps two widths right. The jump is
        // also added to its stored start so later frames keep the offset. With width 20, start 0
        // and scroll 21, xPos goes from -21 to 19 and the start becomes 40.
        if (xPos <= -backplaneWidth)
        {
            float moveAmount = backplaneWidth * 2;
            xPos += moveAmount;
            currentBackplaneStartingPosition[panelNum, layerNum] += moveAmount;
        }
        HelpUnity.SetX(currentPlane, xPos, true);
    }

    /// <summary>
    /// Each damaging or pipe branch returns, so only the first set flag in this order is handled
    /// per call. Letters and flies do not return and fall through. Returns true when a life was
    /// spent or the frog is or becomes locked to a moving platform. Returns false on death, arrest,
    /// the pipe and everything else.
    /// </summary>
    private bool CheckObstacleCollision()
    {
        // A cop hit ignores lives. The arrest runs once, and while isArrested later calls return
        // false at once.
        if (thePlayerScript.hitCop)
        {
            Debug.Log("COP CAUGHT FROG HERE!");
            // Arrest is mid way through Death: - for frog to stop clunking around
            if (thePlayerScript.isArrested)
            {
                return false;
            }
            else
            {
                thePlayerScript.Arrest();
                StartGameOverCountdown();
                TryShowBanner();
                soundMusic.GetComponent<AudioSource>().Stop();
                if (GlobalSettings.soundEnabled)
                {
                    thePlayerScript.PlaySound(PlayerScript.PlayerAnimation.FRAME_DEAD);
                }
                copCarScriptObject.CatchFrog();
                return false;
            }
        }

        // Every lethal branch follows one pattern: PlayerSurvived spends a life and returns true.
        // Otherwise deathCause records the kind and OnPlayerDeath runs.
        if (thePlayerScript.hitBullet)
        {
            if (PlayerSurvived(AttackType.Bullet))
            {
                return true;
            }
            deathCause = "hit_bullet";
            // A bullet death also informs the cop car and drops any platform lock before the death
            // sequence.
            copCarScriptObject.OnBulletHit();
            jumping = true;
            falling = false;
            lockedToMovingPlatform = false;
            OnPlayerDeath();
            return false;
        }

        if (thePlayerScript.hitEel)
        {
            if (PlayerSurvived(AttackType.Eel))
            {
                return true;
            }
            deathCause = "hit_eel";
            Debug.Log("DYING ON EEL HERE");
            // Eel, cat and chopper deaths also set a GlobalSettings flag for the last game.
            GlobalSettings.diedByEelLastGame = true;
            OnPlayerDeath();
            return false;
        }

        if (thePlayerScript.hitCroc)
        {
            // On survival every croc is told the bite is not deadly. It may eat the player only
            // when the frog is not croc-proof. A fatal bite sends ConfirmEat(true, true) instead.
            if (PlayerSurvived(AttackType.Croc))
            {
                bool isCrocDeadlyBite = false;
                bool crocCanEatPlayer = true;
                if (thePlayerScript.IsCrocProof())
                {
                    crocCanEatPlayer = false;
                }
                TellCrocIfCanEatPlayer(isCrocDeadlyBite, crocCanEatPlayer);
                if (showingScubaInCroc)
                {
                    // The mystery popup needs all three conditions: a scuba shown in the croc, a
                    // croc-proof frog, and the scubaNumber frog not owned.
                    if (thePlayerScript.IsCrocProof() && GlobalSettings.IsFrogUnowned(scubaNumber))
                    {
                        ShowPopup(Popup.Mystery, scubaNumber);
                    }
                }
                return true;
            }
            deathCause = "hit_croc";
            Debug.Log("DYING ON CROC HERE");
            TellCrocIfCanEatPlayer(true, true);
            OnPlayerDeath();
            return false;
        }

        if (thePlayerScript.hitCrab)
        {
            if (PlayerSurvived(AttackType.Crab))
            {
                return true;
            }
            deathCause = "hit_crab";
            Debug.Log("DYING ON CRAP HERE");
            OnPlayerDeath();
            return false;
        }

        if (thePlayerScript.hitFire)
        {
            if (PlayerSurvived(AttackType.Fire))
            {
                return true;
            }
            deathCause = "hit_fire";
            Debug.Log("DYING ON FIRE HERE");
            OnPlayerDeath();
            return false;
        }

        // The pipe is not a death and uses no life. The target sits 0.5 left of the suction
        // object, and the frog's z is copied so the distance depends only on x and y. Measuring
        // distanceSuctionStart here makes the scaled pull start near zero.
        if (thePlayerScript.hitLakePipeSuction)
        {
            Debug.Log("Playing Turtle Jump Sound here");
            theHitSuction = thePlayerScript.hitLakePipeSuctionObject.transform;
            suckingIntoLakePipeDestinationPosition = theHitSuction.position;
            suckingIntoLakePipeDestinationPosition.x -= 0.5f;
            suckingIntoLakePipeDestinationPosition.z = playerFrog.transform.position.z;
            distanceSuctionStart = Vector3.Distance(thePlayerScript.transform.position, suckingIntoLakePipeDestinationPosition);
            // suctionMin comes from the current forward speed. If that is 0, the floor in
            // UpdateLakePipeExit is 0.
            suctionMin = moveVelocity.x * 1.3f;
            lakePipeExitMode = true;
            currentPipeExitState = LakePipeExitState.SUCK_ENTRANCE;
            thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_JUMP);
            // ResetHits runs before returning so this hit is not handled again on the next call.
            thePlayerScript.ResetHits();
            return false;
        }

        if (thePlayerScript.hitCat)
        {
            // The cat and shark sounds play before the life check, so they play whether or not the
            // frog survives.
            if (GlobalSettings.soundEnabled)
            {
                soundCatFight.GetComponent<AudioSource>().Play();
            }
            if (PlayerSurvived(AttackType.Cat))
            {
                return true;
            }
            deathCause = "hit_cat";
            Cat cat = thePlayerScript.hitCatObject.GetComponent<Cat>();
            cat.SetAttacking(true, playerFrog.position);
            GlobalSettings.diedByCatLastGame = true;
            OnPlayerDeath();
            return false;
        }

        if (thePlayerScript.hitShark)
        {
            if (GlobalSettings.soundEnabled)
            {
                soundSharkCrunch.GetComponent<AudioSource>().Play();
            }
            if (PlayerSurvived(AttackType.Shark))
            {
                return true;
            }
            deathCause = "hit_shark";
            OnPlayerDeath();
            return false;
        }

        if (thePlayerScript.hitSharkMouth)
        {
            if (GlobalSettings.soundEnabled)
            {
                soundSharkCrunch.GetComponent<AudioSource>().Play();
            }
            if (PlayerSurvived(AttackType.SharkMouth))
            {
                return true;
            }
            deathCause = "hit_sharkMouth";
            // Death in a shark mouth shows every park shark eating the player before the general
            // death sequence runs.
            ShowSharkPlayerEatings();
            OnPlayerDeath();
            return false;
        }

        if (thePlayerScript.hitSnake)
        {

            if (PlayerSurvived(AttackType.Snake))
            {
                return true;
            }

            deathCause = "hit_snake";
            OnPlayerDeath();
            return false;
        }

        if (thePlayerScript.hitSpider)
        {
            if (PlayerSurvived(AttackType.Spider))
            {
                return true;
            }
            deathCause = "hit_spider";
            Debug.Log("PLAYER HIT SPIDER HERE IN GAMEPLAY!");
            OnPlayerDeath();
            return false;
        }

        if (thePlayerScript.hitSquid)
        {
            if (PlayerSurvived(AttackType.Squid))
            {
                return true;
            }
            deathCause = "hit_squid";
            OnPlayerDeath();
            return false;
        }

        if (thePlayerScript.hitSpear)
        {
            if (PlayerSurvived(AttackType.Spear))
            {
                return true;
            }
            deathCause = "hit_spear";
            OnPlayerDeath();
            return false;
        }

        if (thePlayerScript.hitChopper)
        {
            if (PlayerSurvived(AttackType.Chopper))
            {
                return true;
            }
            deathCause = "hit_chopper";
            GlobalSettings.diedByChopperLastGame = true;
            OnPlayerDeath();
            return false;
        }

        // The letter flag is cleared before the letter is processed, so one contact counts once.
        // Processing then continues to the platform and fly checks below.
        if (thePlayerScript.hitLetter)
        {
            thePlayerScript.SetHasHitLetter(false);
            Letter theLetter = thePlayerScript.hitLetterObject.GetComponent<Letter>();
            OnPlayerHitLetter(theLetter);
        }
        // While locked to a platform the method returns here, so the fly and landing checks below
        // are skipped in that call.
        if (lockedToMovingPlatform)
        {
            return true;
        }

        if (thePlayerScript.HasCaughtFly())
        {
            // The best score and newBestScore update immediately, not at game over.
            currentScore++;
            currentScoreString.value = currentScore;
            if (currentScore > bestScore)
            {
                newBestScore = true;
                bestScore = currentScore;
                bestScoreString.value = bestScore;
            }
            RefreshScoreText();

            if (polyMode)
            {
                // In polyMode the frog changes at the start score and every per-shift score after
                // it. With a start of 10 and 5 per shift, scores 10, 15 and 20 trigger it, and 12
                // does not. The mod >= 0 check keeps negative offsets out of the modulo.
                int mod = currentScore - GlobalSettings.scoreNeededToStartShapeshifting;
                if (mod >= 0)
                {
                    if (mod % GlobalSettings.scoreNeededPerShapeshift == 0)
                    {
                        PolymorphFrog();
                    }
                }
            }
        }
        // A landing locks the frog only when the hit rafter object has a Rafter component.
        // Otherwise the method still returns false.
        if (thePlayerScript.hasLandedOnMovingPlatform)
        {
            thePlayerScript.ResetCrash();
            GameObject currentHit = thePlayerScript.hitRafterObject;
            if (currentHit != null)
            {
                Rafter theRafter = currentHit.GetComponent<Rafter>();
                if (theRafter != null)
                {
                    // copCarDisabled is cleared and OnLand runs before returning true, so landing
                    // resets state for the normal jump cycle.
                    copCarDisabled = false;
                    theRafter.SetLockedToPlatform(true, playerFrog);
                    lockedToMovingPlatform = true;
                    OnLand();
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// HasLife is checked per attack type. A spare life is taken and UseLife bounces the frog
    /// clear. Without one, Kill runs and the caller continues with the death path.
    /// </summary>
    private bool PlayerSurvived(AttackType attackType)
    {
        if (thePlayerScript.HasLife(attackType))
        {
            thePlayerScript.TakeLife();
            UseLife(attackType);
            return true;
        }
        else
        {
            thePlayerScript.Kill(attackType);
            return false;
        }
    }

    private void TryShowBanner()
    {
        if (GlobalSettings.HasRemovedAds() == true)
        {
            return;
        }

        if (GlobalSettings.showAdmobBannerAdsGameOver)
        {
            return;
        }

    }

    /// <summary>
    /// The order matters: the countdown starts, the cop car pauses, playerDead is set and the
    /// banner is tried before OnHitDeadlyObject sets up the death motion. Callers set deathCause
    /// before calling.
    /// </summary>
    private void OnPlayerDeath()
    {
        StartGameOverCountdown();
        copCarScriptObject.Pause();
        GlobalSettings.playerDead = true;
        TryShowBanner();
        OnHitDeadlyObject();
    }

    /// <summary>
    /// After a spent life, throws the frog into the air away from the hazard. A stopped frog gets a
    /// forward speed of 5, so a moveVelocity.x of 0 becomes (5, 12).
    /// </summary>
    private void UseLife(AttackType attackType)
    {
        thePlayerScript.SwitchToGenericFrame();

        float moveSpeed = moveVelocity.x;
        if (moveSpeed == 0)
        {
            moveSpeed = 5f;
        }

        // Special case for this game
        if (attackType == AttackType.Croc && thePlayerScript.IsCrocProof())
        {
            // A croc-proof frog hit by a croc gets a low hop, one unit faster with 5 upward,
            // instead of the usual 12.
            moveVelocity = new Vector3(moveSpeed + 1f, 5f, moveVelocity.z);
        }
        else
        {
            moveVelocity = new Vector3(moveSpeed, 12f, moveVelocity.z);
        }

        jumpTriggeredByBoost = true;
        bool wasOnLog = false;
        // Every platform that reports a lock releases the frog, so the bounce is not held to a
        // log.
        if (lockedToMovingPlatform)
        {
            for (int i = 0; i < platformBuffer.Length; i++)
            {
                if (platformBuffer[i] != null)
                {
                    if (platformBuffer[i].GetLockedToPlatform())
                    {
                        platformBuffer[i].SetLockedToPlatform(false, playerFrog);
                        wasOnLog = true;
                        lockedToMovingPlatform = false;
                    }
                }
            }
        }
        jumping = true;
        falling = false;
        thePlayerScript.ResetHits();
        if (GlobalSettings.soundEnabled)
        {
            soundTurtleJump.GetComponent<AudioSource>().Play();
        }
        // The armour explosion uses the current frog number at the frog's position.
        armourExploder.TriggerExplosion(thePlayerScript.transform.position, currentFrogNum);
    }

    void InitWords()
    {
        // The target word is five letters with a repeated P. miniLetters is indexed 0 to 4
        // directly elsewhere, so this length must stay at five.
        word1Array = new Letter.LetterChar[] { Letter.LetterChar.H, Letter.LetterChar.O, Letter.LetterChar.P, Letter.LetterChar.P, Letter.LetterChar.Y };
        currentWordArray = word1Array;
        // The found flags run parallel to the word and all start false.
        currentWordArrayFound = new bool[currentWordArray.Length];
        CreateMiniLettersForCurrentWord();
    }

    private void OnPlayerHitLetter(Letter theLetter)
    {
        // While the gift flash from a completed word is still running, the mini letters are hidden
        // at once so the new word starts blank.
        if (showingGiftCollection)
        {
            miniLetters[0].DisableLetter();
            miniLetters[1].DisableLetter();
            miniLetters[2].DisableLetter();
            miniLetters[3].DisableLetter();
            miniLetters[4].DisableLetter();
        }
        Letter.LetterChar currentChar = theLetter.GetCurrentCharachter();
        bool foundChar = false;
        int charIndex = 0;
        // Marks only the first unfound slot holding this character. For the two Ps, the first P
        // fills index 2 and the second fills index 3. A letter already fully used marks nothing.
        for (int i = 0; i < currentWordArray.Length; i++)
        {
            if (!currentWordArrayFound[i] && currentWordArray[i] == currentChar)
            {
                currentWordArrayFound[i] = true;
                foundChar = true;
                charIndex = i;
                break;
            }
        }
        // Letter disappear

        Helpers.HideItem(theLetter.transform);
        // The pickup is hidden whether or not it matched, but a mini letter lights only on a
        // match.
        if (foundChar)
        {
            // ShowMiniLetter
            Letter activeMiniLetter = miniLetters[charIndex];
            activeMiniLetter.EnableLetter();
        }
        allHoppyLettersCollected = true;

        // Check if we have all letters
        for (int i = 0; i < currentWordArray.Length; i++)
        {
            if (!currentWordArrayFound[i])
            {
                allHoppyLettersCollected = false;
                break;
            }
        }

        // A full word gives a gift. Otherwise the HUD is updated as for a single letter.
        if (allHoppyLettersCollected)
        {
            if (GlobalSettings.soundEnabled)
            {
                soundHoppyLettersComplete.GetComponent<AudioSource>().Play();
            }
            TriggerGift(thePlayerScript.transform.position);
            Helpers.RegisterAppEventWithParameters("GEM_COLLECT", "GEM_PLACEMENT", "CollectHoppy", GetGameParams());
            AchievementManager.QueueUnlockCollectedHOPPYAchievement();
        }
        else
        {
            if (GlobalSettings.soundEnabled)
            {
                soundCollectLetter.GetComponent<AudioSource>().Play();
            }
            AddedGemOrLetter();
        }

        // Show the next letter

        bool foundIndex = false;
        // Picks the first still-missing slot as the next letter to spawn. After a full word,
        // TriggerGift has already cleared every flag, so this picks index 0 again.
        for (int i = 0; i < currentWordArrayFound.Length; i++)
        {
            if (!currentWordArrayFound[i])
            {
                wordLetterIndexCurrent = i;
                foundIndex = true;
                break;
            }
        }

        if (foundIndex)
        {
            UpdateAllLettersToNewChar(currentWordArray[wordLetterIndexCurrent]);
        }
    }

    /// <summary>
    /// Keeps the gem HUD in step with two icon modes, toggled by showingBigGemIcon. It is called
    /// with false after a letter and with true after a gift finishes. With the big icon up, a
    /// letter switches to small icons; with addedGem the big icon stays and counts for one gem.
    /// </summary>
    public void AddedGemOrLetter(bool addedGem = false)
    {
        Debug.Log("START:showingBigGemIcon:" + showingBigGemIcon);
        if (showingBigGemIcon)
        {

            Helpers.HideItem(gemIcon);
            Helpers.ShowItem(gemIconSmall);
            // Example: with 3 gems earned and addedGem true, 2 small gems are due. One copy is
            // placed at the small icon's x plus 1 gap, and the original small icon is the first.
            int gemsToShowAsSmall = gemsEarnedThisGame;

            if (addedGem)
            {
                Helpers.ShowItem(gemIcon);
                gemsToShowAsSmall--;
            }
            Debug.Log("BEFORE:gemsToShowAsSmall:" + gemsToShowAsSmall);
            if (gemsToShowAsSmall > 1)
            {
                Transform newGemSmall = Instantiate(gemIconSmall);
                float newGemXPos = gemIconSmall.transform.position.x + ((gemsToShowAsSmall - 1) * gemSmallIconGap);

                Debug.Log("^^^^^^^^^^^^^^gemsToShowAsSmall:" + gemsToShowAsSmall + "^^^^^^^^^^^^^^^^^^^^ newGemXPos:" + newGemXPos + " gemIconSmall.transform.position.x:" + gemIconSmall.transform.position.x);

                newGemSmall.position = new Vector3(newGemXPos, gemIconSmall.transform.position.y, gemIconSmall.transform.position.z);

                // The first copy becomes the parent under the main camera, and later copies are
                // attached to it.
                if (duplicateGemIconSmallParent == null)
                {
                    duplicateGemIconSmallParent = newGemSmall;
                    duplicateGemIconSmallParent.parent = mainCamera.transform;
                }
                else
                {
                    newGemSmall.parent = duplicateGemIconSmallParent;
                }
            }
            if (!addedGem)
            {
                showingBigGemIcon = false;
            }
        }
        else
        {
            // With the small icons showing, only a gem switches back to big-icon mode; a letter
            // changes nothing.
            if (addedGem)
            {
                showingBigGemIcon = true;
            }
        }
    }

    /// <summary>
    /// Awards one gem to the saved total and the per-game count, then starts the gift animation
    /// from the pickup position, keeping the gift icon's own z.
    /// </summary>
    private void TriggerGift(Vector3 thePosition)
    {
        GlobalSettings.IncrementTimesEarnedGemLetters();
        GlobalSettings.AddGems(1);
        gemsEarnedThisGame++;
        Helpers.HideItem(gemIcon);
        giftIcon.transform.position = new Vector3(thePosition.x, thePosition.y, giftIcon.transform.position.z);
        giftCollectTimer = 0;
        showingGiftCollection = true;
        // Clearing the word here lets OnPlayerHitLetter pick index 0 as the next letter in the
        // same call.
        ResetHoppyLetters();
    }

    private void ResetHoppyLetters()
    {
        for (int i = 0; i < currentWordArrayFound.Length; i++)
        {
            currentWordArrayFound[i] = false;
        }
        UpdateAllLettersToNewChar(Letter.LetterChar.H);
    }

    /// <summary>
    /// Called per frame during a gift. The gift icon rises 3 units per second on smoothDeltaTime
    /// until giftCollectDelay passes.
    /// </summary>
    private void UpdateGiftCollection()
    {
        giftCollectTimer = giftCollectTimer + Time.smoothDeltaTime;
        giftIcon.Translate(0, 3 * Time.smoothDeltaTime, 0);
        if (giftCollectTimer > giftCollectDelay)
        {
            giftCollectTimer = 0;
            Helpers.HideItem(giftIcon);
            showingGiftCollection = false;
            // If the game is already waiting for game over, the gem HUD is not updated, though the
            // gem was already added in TriggerGift.
            if (!waitingForGameOver)
            {
                Helpers.ShowItem(gemIcon);
                AddedGemOrLetter(true);
            }
            miniLetters[0].DisableLetter();
            miniLetters[1].DisableLetter();
            miniLetters[2].DisableLetter();
            miniLetters[3].DisableLetter();
            miniLetters[4].DisableLetter();
        }
        else if (showingGiftCollection)
        {
            lettersFlashTimer = lettersFlashTimer + Time.smoothDeltaTime;
            // Flashes all five mini letters by toggling them every lettersFlashDelay seconds.
            if (lettersFlashTimer >= lettersFlashDelay)
            {
                lettersFlashTimer = 0;
                lettersFlashOn = !lettersFlashOn;
                if (!lettersFlashOn)
                {
                    miniLetters[0].DisableLetter();
                    miniLetters[1].DisableLetter();
                    miniLetters[2].DisableLetter();
                    miniLetters[3].DisableLetter();
                    miniLetters[4].DisableLetter();
                }
                else
                {
                    miniLetters[0].EnableLetter();
                    miniLetters[1].EnableLetter();
                    miniLetters[2].EnableLetter();
                    miniLetters[3].EnableLetter();
                    miniLetters[4].EnableLetter();
                }
            }
        }
    }

    /// <summary>
    /// Moves every platform, then recomputes the park and lake flags from scratch by OR-ing across
    /// all platforms. A platform in lower terrain is not also tested for lake terrain.
    /// </summary>
    private void UpdatePlatforms()
    {
        if (platformBuffer == null)
        {
            Debug.Log("PLATFORM BUFFER IS NULL" + Time.time);
            return;
        }
        // The previous lake-water value is kept so the water entry fires only on the first frame
        // the frog is in the water.
        prevPlayerInLakeWaterValue = playerInLakeWater;
        playerInPark = false;
        playerInLakeTerrain = false;
        playerInLakeWater = false;
        for (int i = 0; i < platformBuffer.Length; i++)
        {
            if (platformBuffer[i] != null)
            {
                platformBuffer[i].UpdateMovement(playerFrog);

                if (platformBuffer[i].IsInLowerTerrain(playerFrog, ground1SliceWidth))
                {
                    playerInPark = true;
                }
                else if (platformBuffer[i].IsInLakeTerrain(playerFrog, ground1SliceWidth))
                {
                    playerInLakeTerrain = true;

                    if (platformBuffer[i].IsInLakeWater(playerFrog, ground1SliceWidth))
                    {
                        if (!prevPlayerInLakeWaterValue)
                        {
                            OnPlayerHitWater();
                        }

                        playerInLakeWater = true;
                        // The PlayerPrefs key is written once and never changed here.
                        if (!PlayerPrefs.HasKey("HASSEENLAKE"))
                        {
                            PlayerPrefs.SetInt("HASSEENLAKE", 1);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places the splash half a unit below the frog at z 1.5. The frog is slowed to (2, -1) so it
    /// sinks gently into the water.
    /// </summary>
    void OnPlayerHitWater()
    {
        splashParticles.transform.position = new Vector3(playerFrog.transform.position.x, playerFrog.transform.position.y - 0.5f, 1.5f);
        splashParticles.Play();
        Debug.Log("PLAYER HIT WATER");
        moveVelocity.y = -1f;
        moveVelocity.x = 2f;
        GlobalSettings.PlaySFX(soundWaterSplash);
        thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_JUMP, true);
    }

    /// <summary>
    /// The loop pattern repeats for each hazard: skip null slots, move the entry against the frog,
    /// and enable sounds only while it is visible. Steam pipes, snakes, crabs, spiders and squids
    /// are also silenced in gameOverMode; steam and spears are not.
    /// </summary>
    private void UpdateSteamPipes()
    {
        if (steamPipeBuffer == null)
        {
            Debug.Log("STEAM PIPE BUFFER IS NULL" + Time.time);
            return;
        }
        for (int i = 0; i < steamPipeBuffer.Length; i++)
        {
            if (steamPipeBuffer[i] != null)
            {
                steamPipeBuffer[i].UpdateMovement(playerFrog);
                if (steamPipeBuffer[i].IsVisible() && !gameOverMode)
                {
                    steamPipeBuffer[i].EnableSteamPipeSounds();
                }
                else
                {
                    steamPipeBuffer[i].DisableSteamPipeSounds();
                }
            }
        }
    }

    private void UpdateSteam()
    {
        if (steamBuffer == null)
        {
            Debug.Log("STEAM BUFFER IS NULL" + Time.time);
            return;
        }
        for (int i = 0; i < steamBuffer.Length; i++)
        {
            if (steamBuffer[i] != null)
            {
                steamBuffer[i].UpdateMovement(playerFrog);
                if (steamBuffer[i].IsVisible())
                {

                    steamBuffer[i].EnableSteamSounds();
                }
                else
                {
                    steamBuffer[i].DisableSteamSounds();
                }
            }
        }
    }

    private void UpdateSpears()
    {
        if (spearBuffer == null)
        {
            Debug.Log("SPEAR BUFFER IS NULL" + Time.time);
            return;
        }
        for (int i = 0; i < spearBuffer.Length; i++)
        {
            if (spearBuffer[i] != null)
            {
                spearBuffer[i].UpdateMovement(playerFrog);
                if (spearBuffer[i].IsVisible())
                {
                    spearBuffer[i].EnableSpearSounds();
                }
                else
                {
                    spearBuffer[i].DisableSpearSounds();
                }
            }
        }
    }

    /// <summary>
    /// A firing boost keeps the forward speed, or uses 5 when stopped. A frog right of the boost's
    /// x gets 12 upward; at or left of it, 14.
    /// </summary>
    private void UpdateBoosts()
    {
        if (boostBuffer == null)
        {
            Debug.Log("BOOST BUFFER IS NULL" + Time.time);
            return;
        }
        for (int i = 0; i < boostBuffer.Length; i++)
        {
            if (boostBuffer[i] != null)
            {
                boostBuffer[i].UpdateMovement(playerFrog);
                if (boostBuffer[i].IsBoosting())
                {
                    float moveSpeed = moveVelocity.x;
                    if (moveSpeed == 0)
                    {
                        moveSpeed = 5f;
                    }

                    if (playerFrog.position.x > boostBuffer[i].transform.position.x)
                    {
                        moveVelocity = new Vector3(moveSpeed, 12f, moveVelocity.z);
                    }
                    else
                    {
                        moveVelocity = new Vector3(moveSpeed, 14f, moveVelocity.z);
                    }
                    // The frog is lifted to 1.3 above the boost and unlocked from any platform.
                    // FinishBoosting runs so the same boost does not fire again next frame.
                    playerFrog.transform.position = new Vector3(playerFrog.transform.position.x, boostBuffer[i].transform.position.y + 1.3f, playerFrog.transform.position.z);
                    if (GlobalSettings.soundEnabled)
                    {
                        soundTurtleJump.GetComponent<AudioSource>().Play();
                    }
                    jumping = true;
                    falling = false;
                    lockedToMovingPlatform = false;
                    boostBuffer[i].FinishBoosting();
                    jumpTriggeredByBoost = true;
                }
            }
        }
    }

    /// <summary>
    /// Unlike the steam, spear and boost loops, a null buffer here returns without logging.
    /// </summary>
    private void UpdateSnakes()
    {
        if (snakeBuffer == null)
        {
            return;
        }

        for (int i = 0; i < snakeBuffer.Length; i++)
        {
            if (snakeBuffer[i] != null)
            {
                snakeBuffer[i].UpdateMovement(playerFrog);
                if (snakeBuffer[i].IsVisible() && !gameOverMode)
                {
                    snakeBuffer[i].EnableSnakeSounds();
                }
                else
                {
                    snakeBuffer[i].DisableSnakeSounds();
                }
            }
        }
    }

    private void UpdateCrabs()
    {
        if (crabBuffer == null)
        {
            return;
        }

        for (int i = 0; i < crabBuffer.Length; i++)
        {
            if (crabBuffer[i] != null)
            {
                crabBuffer[i].UpdateMovement(playerFrog);
                if (crabBuffer[i].IsVisible() && !gameOverMode)
                {
                    crabBuffer[i].EnableSounds();
                }
                else
                {
                    crabBuffer[i].DisableSounds();
                }
            }
        }
    }

    private void UpdateSpiders()
    {
        if (spiderBuffer == null)
        {
            return;
        }

        for (int i = 0; i < spiderBuffer.Length; i++)
        {
            if (spiderBuffer[i] != null)
            {
                spiderBuffer[i].UpdateMovement(playerFrog);
                if (spiderBuffer[i].IsVisible() && !gameOverMode)
                {
                    spiderBuffer[i].EnableSpiderSounds();
                }
                else
                {
                    spiderBuffer[i].DisableSpiderSounds();
                }
            }
        }
    }

    private void UpdateSquids()
    {
        if (squidBuffer == null)
        {
            return;
        }

        for (int i = 0; i < squidBuffer.Length; i++)
        {
            if (squidBuffer[i] != null)
            {
                squidBuffer[i].UpdateMovement(playerFrog);
                if (squidBuffer[i].IsVisible() && !gameOverMode)
                {
                    squidBuffer[i].EnableSounds();
                }
                else
                {
                    squidBuffer[i].DisableSounds();
                }
            }
        }
    }

    /// <summary>
    /// A shark that is chasing counts as cleared. The first such shark queues the single-clear
    /// achievement once.
    /// </summary>
    private void UpdateParkSharks()
    {
        if (parkSharkBuffer == null)
        {
            return;
        }

        for (int i = 0; i < parkSharkBuffer.Length; i++)
        {
            if (parkSharkBuffer[i] != null)
            {
                parkSharkBuffer[i].UpdateMovement();
                if (!AchievementManager.HasQueuedClearedSharkAchievement())
                {
                    // Just cleared one
                    if (parkSharkBuffer[i].IsChasing())
                    {
                        AchievementManager.QueueClearedSharkAchievement();
                    }
                }

                if (!AchievementManager.HasQueuedClearedShark5TimesAchievement())
                {
                    // Each buffer slot is counted at most once through
                    // achievementLogSharkNumberTracker. The five-clear achievement is queued when
                    // the AchievementManager counter reaches 5.
                    if (parkSharkBuffer[i].IsChasing() && !achievementLogSharkNumberTracker.Contains(i))
                    {
                        // Just cleared one
                        achievementLogSharkNumberTracker.Add(i);
                        AchievementManager.clearedSharkCounter++;

                        if (AchievementManager.clearedSharkCounter >= 5)
                        {
                            AchievementManager.QueueClearedShark5TimesAchievement();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Broadcasts to every park shark in the buffer, not only the one that hit.
    /// </summary>
    private void ShowSharkPlayerEatings()
    {
        if (parkSharkBuffer != null)
        {
            for (int i = 0; i < parkSharkBuffer.Length; i++)
            {
                if (parkSharkBuffer[i] != null)
                {
                    parkSharkBuffer[i].ShowPlayerEaten();
                }
            }
        }
    }

    /// <summary>
    /// Also broadcasts to all park sharks; OnHitDeadlyObject calls it when the player was eaten by
    /// a shark.
    /// </summary>
    private void ShowSharkPlayerBones()
    {

        if (parkSharkBuffer != null)
        {
            for (int i = 0; i < parkSharkBuffer.Length; i++)
            {
                if (parkSharkBuffer[i] != null)
                {
                    parkSharkBuffer[i].ShowBones();
                }
            }
        }
    }

    /// <summary>
    /// Sends the bite outcome to every croc in the buffer. CheckObstacleCollision passes (false,
    /// whether the frog is not croc-proof) on survival and (true, true) on death.
    /// </summary>
    private void TellCrocIfCanEatPlayer(bool isDeadlyBite, bool canEatPlayer)
    {
        if (crocBuffer != null)
        {
            for (int i = 0; i < crocBuffer.Length; i++)
            {
                if (crocBuffer[i] != null)
                {
                    crocBuffer[i].ConfirmEat(isDeadlyBite, canEatPlayer);
                }
            }
        }
    }
}
