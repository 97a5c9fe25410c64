/*
 * Per-frame support routines for the GamePlay component, covering enemy updates, player physics,
 * camera panning, the secret-building detour, end-of-game notification buttons, pause handling,
 * purchase popups and analytics parameters. Each enemy loop moves every live enemy relative to the
 * player frog and switches its sounds on or off by visibility. UpdateMovement applies the velocity
 * left from the previous frame, handles fence deaths and secret-pipe entry, and then updates that
 * velocity for the next frame. The building detour goes through TeleportInsideBuilding, the camera
 * delay in UpdateCamera, UpdateInsideBuilding and TeleportBackToGameFromInsideBuilding, which
 * share the flags insideBuilding, cameraSwitchedToInsideBuilding, suckingUpExitPipe and
 * shootingOutExitPipe. ShowNotificationButtons picks at most one button and
 * FlickerNotificationButtons alternates its two frames.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GamePlay : MonoBehaviour {
	#region Support functions 
	/// <summary>
	/// Moves each live cat relative to the player frog and plays its sounds only while it is
	/// visible. Slots can hold destroyed cats, which Unity compares equal to null, so those slots
	/// are skipped. A null buffer means there is nothing to update.
	/// </summary>
	private void UpdateCats() {
		if (catBuffer == null) {
			return;
		}
		for (int i = 0; i < catBuffer.Length; i++) {
			// Look for null beacuse Cat script destroys itself after death
			if (catBuffer[i] != null) {
				catBuffer[i].UpdateMovement(playerFrog);

				if (catBuffer[i].IsVisible()) {
					catBuffer[i].EnableCatSounds();
				} else {
					catBuffer[i].DisableCatSounds();
				}

				// The HasQueued check comes first, so once the achievement is queued, IsChasing is
				// no longer called and the queue call runs at most once.
				if (!AchievementManager.HasQueuedClearedCatAchievement() && catBuffer[i].IsChasing()) {
					AchievementManager.QueueClearedCatAchievement();
				}
			}
		}
	}

	/// <summary>
	/// Works the same way as UpdateCats, but has no achievement check. Croc sounds follow
	/// visibility alone, even in game-over mode.
	/// </summary>
	private void UpdateCrocs() {
		if (crocBuffer == null) {
			return;
		}
		for (int i = 0; i < crocBuffer.Length; i++) {
			// Look for null becuase croc waits after death to destroys itself
			if (crocBuffer[i] != null) {
				crocBuffer[i].UpdateMovement(playerFrog);

				if (crocBuffer[i].IsVisible()) {
					crocBuffer[i].EnableSounds();
				} else {
					crocBuffer[i].DisableSounds();
				}
			}
		}
	}

	private void UpdateChoppers() {
		if (chopperBuffer == null) {
			return;
		}
		for (int i = 0; i < chopperBuffer.Length; i++) {
			// Look for null beacuse Croc script destroys itself after death
			if (chopperBuffer[i] != null) {
				chopperBuffer[i].UpdateMovement(playerFrog);

				// Visible choppers are still silenced once gameOverMode is set, so they go quiet
				// on the game-over screen.
				if (chopperBuffer[i].IsVisible() && ! gameOverMode) {
					chopperBuffer[i].EnableChopperSounds();
				} else {
					chopperBuffer[i].DisableChopperSounds();
				}
			}
		}
	}

	private void UpdateEels() {
		if (eelBuffer == null) {
			// A missing eel buffer is logged with the current time on every call, so this message
			// repeats each frame while the buffer is null.
			Debug.Log("EEL BUFFER IS NULL" + Time.time);
			return;
		}

		for (int i = 0; i < eelBuffer.Length; i++) {
			// Look for null because Eel script destroy itself after death
			if (eelBuffer[i] != null) {
				eelBuffer[i].UpdateMovement(playerFrog);
				// As with choppers, eel sounds need both visibility and play mode, not game over.
				if (eelBuffer[i].IsVisible() && ! gameOverMode) {
					eelBuffer[i].EnableEelSounds();
				} else {
					eelBuffer[i].DisableEelSounds();
				}
			}
		}
	}

	private void GroundAllChoppers() {
	}

	/// <summary>
	/// Calls GroundEel on every eel slot that has not been destroyed. A null buffer makes this a
	/// no-op.
	/// </summary>
	private void GroundAllEels() {
		if (eelBuffer == null) {
			return;
		}
		for (int i = 0; i < eelBuffer.Length; i++) {
			// Look for null because Eel script destroy itself after death
			if (eelBuffer[i] != null) {
				eelBuffer[i].GroundEel();
			}
		}
	}

	/// <summary>
	/// Runs once per frame, and the order of its steps matters. The order is: the swim-kick frame,
	/// the early returns for a shark death and the building wait, the secret-pipe check, applying
	/// the current velocity to the position, the fence deaths (which return early), and finally
	/// gravity and clamps. Because velocity changes after the position is applied, gravity set this
	/// frame only takes effect in the next frame's movement.
	/// </summary>
	private void UpdateMovement() {
        // Player is in water so add jump animation after delay.
        if (playerInLakeWater) {
            swimKickTimer += Time.deltaTime;
            // Once swimKickTimer passes swimKickDelay, the jump frame is applied again on every
            // frame the frog is in water and airborne.
            if (swimKickTimer > swimKickDelay) {
                if (jumping || falling) {
                    // Change frame back to jump
                    thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_JUMP);
                    if (flappyMode) {
                        thePlayerScript.StopSound(PlayerScript.PlayerAnimation.FRAME_FLAP);
                    }
                }
            }
        }

        // A frog taken by the shark gets no further movement, physics or fence checks.
        if (thePlayerScript.wasEatenByShark) {
            return;
        }

        //
        // Inside building states of movement, return before moving on to regular
        // game movement controls and physics/collisions checks.
        //
        if (insideBuilding && !cameraSwitchedToInsideBuilding) {
            // Waiting for delay before cross fade, do nothing
            return;
        }

        //
        // Check for secret pipe teleport
        //
        if (thePlayerScript.hitSecretPipe) {

            // hitPipeObject is expected to carry a SteamPipe component. The result is kept in
            // lastHitEntrancePipe, so the pipe can later be switched back to its unloaded frame
            // when the frog exits.
            lastHitEntrancePipe = thePlayerScript.hitPipeObject.GetComponent<SteamPipe>();
            // Entry needs three things: the frog is falling, the pipe is a secret entrance, and
            // the current jump was not started by an exit pipe. The last condition stops the frog
            // from re-entering while it flies out after a return.
            if (!jumpTriggeredByPipeExit && falling && lastHitEntrancePipe.IsSecretEntrancePipe()) {
                thePlayerScript.hitFire = false;
                thePlayerScript.hasLandedOnGround = false;
                lastHitEntrancePipe.SetLoadedFrame();

                // The return point sits 0.6 units above the entrance pipe's position and keeps the
                // frog's own z, so the frog reappears just above the pipe it entered.
                Vector3 posToReturnAfterEnteringBuilding = new Vector3(lastHitEntrancePipe.transform.position.x, lastHitEntrancePipe.transform.position.y + 0.6f, thePlayerScript.transform.position.z);

                TeleportInsideBuilding(posToReturnAfterEnteringBuilding);
            }
            // The hit flag is cleared whether or not a teleport happened, so each pipe contact is
            // handled only once.
            thePlayerScript.SetHasHitSecretPipe(false);
        }

		// Move the Frog
		if (jumping || falling) {

			// While shooting out of the exit pipe, only vertical movement is applied. After
			// shootingOutPipeDelay the timer resets, x velocity is set to 4 to push the frog
			// right, the steam sound plays and the entrance pipe goes back to its unloaded frame.
			if (shootingOutExitPipe) {
				shootingOutPipeTimer += Time.deltaTime;
				if (shootingOutPipeTimer > shootingOutPipeDelay) {
					shootingOutPipeTimer = 0f;
					shootingOutExitPipe = false;
					moveVelocity.x = 4.0f; // Pop him to the right

					// Play sound after delay.
					Helpers.PlaySound(soundSteam.GetComponent<AudioSource>());

					// Unload pipe graphics
					if (lastHitEntrancePipe != null) {
						lastHitEntrancePipe.SetUnloadedFrame();
					}
				}
				// Move up only while waiting for exit
				playerFrog.position = new Vector3(playerFrog.position.x, playerFrog.position.y + moveVelocity.y * Time.smoothDeltaTime, playerFrog.position.z);
			} else {
				// Position uses smoothDeltaTime, which evens out frame spikes; the timers use
				// deltaTime.
				playerFrog.position = new Vector3 (
					playerFrog.position.x + moveVelocity.x * Time.smoothDeltaTime,
					playerFrog.position.y + moveVelocity.y * Time.smoothDeltaTime,
					playerFrog.position.z);
			}
			// OnFallStart is called at the apex, when upward velocity has just turned negative and
			// falling is not yet set.
			if (moveVelocity.y < 0 && falling == false) {
				OnFallStart();
			}
		}

		// Both fence branches return on every frame their flag is set, so no wall, gravity or
		// water physics runs after a fence hit. PlayerSurvived returning true skips the death
		// sequence entirely.
		if (thePlayerScript.hitFencePark) {
			if (PlayerSurvived(AttackType.FencePark)) {
				return;
			}
			Debug.Log("$$$$$$$$$$ Hit Park Fence");
			hitFence = true;
			// hitDeadlyObject guards the death sequence, so the dead frame, sounds, cop car change
			// and countdown are not repeated if another deadly hit has already started them.
			if (! hitDeadlyObject) {
				thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_DEAD);
				GroundAllChoppers();
				// In this branch the music is stopped only when sound is enabled. The ordinary
				// fence branch stops it regardless.
				if (GlobalSettings.soundEnabled) {
					soundMusic.GetComponent<AudioSource>().Stop();
					thePlayerScript.PlaySound(PlayerScript.PlayerAnimation.FRAME_DEAD);
				}
				copCarScriptObject.Pause();
				StartGameOverCountdown();
                deathCause = "fall_in_water";
                TryShowBanner();
			}
			return;
		} else if (thePlayerScript.hitFence) {
			if (PlayerSurvived(AttackType.Fence)) {
				return;
			}
			hitFence = true;
			//
			// If player fell into fence.
			//
			playerFrog.position = new Vector3(playerFrog.transform.position.x, waterLevel, playerFrog.transform.position.z); // Push fro down below fence
			if (! hitDeadlyObject) {
				thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_DEAD);
				GroundAllChoppers();
				soundMusic.GetComponent<AudioSource>().Stop();
				if (GlobalSettings.soundEnabled) {
					thePlayerScript.PlaySound (PlayerScript.PlayerAnimation.FRAME_DEAD);
				}
				// The cop car is switched to medium speed and sent to arrest at the frog's current
				// x.
				copCarScriptObject.SetCopCarSpeed(CopCar.CopCarSpeed.SPEED_MED);
				copCarScriptObject.SetCopCarArrest (playerFrog.transform.position.x);
				StartGameOverCountdown();
				TryShowBanner();
			}
			return;
		}

		// While locked to a moving platform, velocity is left unchanged here.
		if (!lockedToMovingPlatform) {
			// A wall hit cancels only horizontal speed; vertical motion and gravity continue.
			if (thePlayerScript.GetHitWall()) {
				moveVelocity.x = 0f;
			}

			// In lake water, gravity is 11 per second squared. For example, at 60 fps about 0.18
			// is taken from y each frame, clamped at waterSinkVelocity. While the frog is alive, x
			// above 2 decays by waterXDrag per second when it is not jumping, and any x below 2 is
			// raised to 2. So a live swimming frog always keeps moving right at 2 or more.
			if (playerInLakeWater && !hitDeadlyObject) {
				moveVelocity.y -= 11 * Time.smoothDeltaTime;
				if (moveVelocity.y < waterSinkVelocity) {
					moveVelocity.y = waterSinkVelocity;
				}
				if (thePlayerScript.isAlive) {
					if (moveVelocity.x > 2.0f) {
						if (!jumping) {
							moveVelocity.x -= waterXDrag * Time.deltaTime;
						}
					}
					if (moveVelocity.x < 2.0f) {
						moveVelocity.x = 2.0f;
					}   
				}
			} else if (jumpTriggeredByBoost) {
				// Jumps started by a boost, including the exit-pipe launch, use a fixed gravity of
				// 22 instead of gravityForce.
				moveVelocity.y -= 22 * Time.smoothDeltaTime;
			} else {
				moveVelocity.y -= gravityForce * Time.smoothDeltaTime;
			}

			// The -9 terminal speed applies after every branch, water included.
			if (moveVelocity.y < -9f) {
				moveVelocity.y = -9f; // Max falling speed
			}
		}
	}

	/// <summary>
	/// Eases the camera's y toward a target that depends on the area and keeps x one unit ahead of
	/// the frog. Once waitingForGameOver is set, the camera is not moved at all.
	/// </summary>
	private void UpdateCamera() {
		mainCameraYPos = mainCamera.transform.position.y;

		if (!waitingForGameOver) {
			// If player is inside building, hold camera extra low below until teleport
			if (insideBuilding) {
				// Until insideTeleportDelay passes, the camera is left where it is. After that,
				// cameraSwitchedToInsideBuilding is set, which lets UpdateMovement and
				// UpdateInsideBuilding run, and the camera y jumps straight to the inside-building
				// height.
				insideTeleportTimer += Time.deltaTime;
				if (insideTeleportTimer >= insideTeleportDelay) {
					cameraSwitchedToInsideBuilding = true;
					mainCameraYPos = insideBUildingCameraYPos;
				} else {
					return; // Don't update camera, wait for teleport delay
				}
			} else if (playerInPark) {
				// In the park, the camera pans down at cameraPanSpeed and stops exactly at
				// panDownCameraYPos.
				if (mainCameraYPos > panDownCameraYPos) {
					mainCameraYPos -= Time.smoothDeltaTime * cameraPanSpeed;
					if (mainCameraYPos < panDownCameraYPos) {
						mainCameraYPos = panDownCameraYPos;
					}
				}
			} else if (playerInLakeTerrain) {
				// In the lake, the SUCK_UP state pans up at 5 times the speed, and every other
				// state pans down at 1.5 times. For example, with cameraPanSpeed 2 and a step of
				// 0.02, that is 0.2 up or 0.06 down per frame, each clamped to its target.
				if (currentPipeExitState == LakePipeExitState.SUCK_UP) {
					if (mainCameraYPos < normalCameraYPos) {
						float pan = Time.smoothDeltaTime * 5f * cameraPanSpeed;
						mainCameraYPos += pan;
						if (mainCameraYPos > normalCameraYPos) {
							mainCameraYPos = normalCameraYPos;
						}
					}
				} else if (mainCameraYPos > panDownLakeCameraYPos) {
					float pan = Time.smoothDeltaTime * 1.5f * cameraPanSpeed;
					mainCameraYPos -= pan;
					if (mainCameraYPos < panDownLakeCameraYPos) {
						mainCameraYPos = panDownLakeCameraYPos;
					}
				}
			} else {
				// Elsewhere the camera only pans back up to normalCameraYPos. A camera already
				// above it is not lowered.
				if (mainCameraYPos < normalCameraYPos) {
					mainCameraYPos += Time.smoothDeltaTime * cameraPanSpeed;
					if (mainCameraYPos > normalCameraYPos) {
						mainCameraYPos = normalCameraYPos;
					}
				}
			}
			// The camera z is preserved; only x and y follow the frog.
			mainCamera.transform.position = new Vector3(playerFrog.position.x + 1f, mainCameraYPos, mainCamera.transform.position.z);
		}
	}

	// Called at a time when all notification/promotion buttons are off
	// and we want to show one.
	private void HideNotificationButtons() {
		// Both animation frames of every button are hidden and every shown flag is cleared. After
		// this, FlickerNotificationButtons shows nothing until ShowNotificationButtons sets a flag
		// again.
		Helpers.HideItem(rateAppButtonFrame1);
		Helpers.HideItem(rateAppButtonFrame2);
		notificationRateAppButtonShown = false;

		Helpers.HideItem(earnFliesForAdButtonFrame1);
		Helpers.HideItem(earnFliesForAdButtonFrame2);
		notificationEarnFliesButtonShown = false;
		Helpers.HideItem (fliesEarnedInfoLabel);
		Helpers.HideItem (fliesEarnedText.transform);

		notificationFliesEarnedButtonShown = false;

		Helpers.HideItem(freeGiftButtonFrame1);
		Helpers.HideItem(freeGiftButtonFrame2);
		notificationFreeGiftButtonShown = false;
		Helpers.HideItem(timeToFreeGiftNotificationText.transform);
		Helpers.HideItem(freeGiftInfoLabel);
	}

	private bool ShouldShowFreeGiftButton() {
		return GlobalSettings.HasFreeGift();
	}

	/// <summary>
	/// Offered only when ads have not been removed and the ad agent reports a rewarded video ready.
	/// </summary>
	private bool ShouldShowEarnFliesButton() {
		if (GlobalSettings.HasRemovedAds()) {
			return false;
		}
		return IronSource.Agent.isRewardedVideoAvailable();
	}

	/// <summary>
	/// All three conditions must hold: the in-game offer was never accepted, enough games have
	/// passed since the last offer, and this game set a new best score.
	/// </summary>
	private bool ShouldShowRateAppButton() {
		if (GlobalSettings.HasRatedAppFromInGameOffer()) {
			return false;
		}
		if (GlobalSettings.GamesPlayedSinceLastRateAppOffer() < GlobalSettings.numberOfGamesBeforeRateAppOffer) {
			return false;
		}
		return newBestScore;
	}

	/// <summary>
	/// Priority order is free gift, then earn flies, then rate app. If none qualifies, a countdown
	/// label to the next gift is shown instead of a button. Chosen buttons are placed at local y -1
	/// while still hidden; the final flicker call makes one frame visible.
	/// </summary>
	private void ShowNotificationButtons() {
		// Hide all buttons to start
		HideNotificationButtons();

		// NOTE - Can show only one notification buttons, the first
		// that qualifies in order of this is button priority.
		if (ShouldShowFreeGiftButton()) {
			// The gift and earn-flies buttons hide the end-game shop counter. The rate-app button
			// leaves it shown.
			Helpers.HideItem(shopCounterEndgameMenu);
			float yOffset = -1.0f; // hidden but will flicker on
			Vector3 giftButtonPos = freeGiftButtonFrame1.transform.localPosition;
			freeGiftButtonFrame1.transform.localPosition = new Vector3(giftButtonPos.x, yOffset, giftButtonPos.z);
			freeGiftButtonFrame2.transform.localPosition = new Vector3(giftButtonPos.x, yOffset, giftButtonPos.z);
			notificationFreeGiftButtonShown = true;
		} else if (ShouldShowEarnFliesButton()) {
			// Showing the offer resets its games-played counter.
			GlobalSettings.ClearGamesPlayedFliesForAdOffer();
			Helpers.HideItem(shopCounterEndgameMenu);
			Vector3 earnButtonPos = earnFliesForAdButtonFrame1.transform.localPosition;
			earnFliesForAdButtonFrame1.transform.localPosition = new Vector3(earnButtonPos.x, -1.0f, earnButtonPos.z);
			earnFliesForAdButtonFrame2.transform.localPosition = new Vector3(earnButtonPos.x, -1.0f, earnButtonPos.z);
			fliesEarnedInfoLabel.transform.localPosition = new Vector3(earnButtonPos.x, -1.0f, earnButtonPos.z);
			Vector3 earnedTextPos = fliesEarnedText.transform.localPosition;
			// The earned-flies text sits at -0.73, slightly above the button row at -1.
			fliesEarnedText.transform.localPosition = new Vector3(earnedTextPos.x, -0.73f, earnedTextPos.z);
			notificationEarnFliesButtonShown = true;
		} else if (ShouldShowRateAppButton()) {
			GlobalSettings.ClearGamesPlayedForRateAppOffer();
			float yOffset = -1.0f; // hidden but will flicker on
			Vector3 rateButtonPos = rateAppButtonFrame1.transform.localPosition;
			rateAppButtonFrame1.transform.localPosition = new Vector3(rateButtonPos.x, yOffset, rateButtonPos.z);
			rateAppButtonFrame2.transform.localPosition = new Vector3(rateButtonPos.x, yOffset, rateButtonPos.z);
			notificationRateAppButtonShown = true;
		}
		else {
			// The countdown text is read from GiftRewardScheduler at the moment the buttons are
			// built, so it is not refreshed by the flicker.
			timeToFreeGiftNotificationText.GetComponent<TextMesh>().text = GiftRewardScheduler.TimeToNextGiftDisplayString();
			Helpers.ShowItem(freeGiftInfoLabel);
			Helpers.ShowItem(timeToFreeGiftNotificationText.transform);

			Vector3 labelPos = freeGiftInfoLabel.transform.localPosition;
			freeGiftInfoLabel.transform.localPosition = new Vector3(labelPos.x, -1.0f, labelPos.z);
		}

		// The immediate flicker shows frame 1 or 2 depending on the current toggle value.
		FlickerNotificationButtons();
	}

	/// <summary>
	/// For each button whose flag is set, both frames are hidden and one is shown according to the
	/// toggle. The toggle flips on every call, so successive calls alternate frames.
	/// </summary>
	private void FlickerNotificationButtons() {

		if (notificationFreeGiftButtonShown) {
			Helpers.HideItem(freeGiftButtonFrame1);
			Helpers.HideItem(freeGiftButtonFrame2);
			if (notificationButtonsFrameOnOff) {
				Helpers.ShowItem(freeGiftButtonFrame1);
			} else {
				Helpers.ShowItem(freeGiftButtonFrame2);
			}
		}

		if (notificationEarnFliesButtonShown) {
			Helpers.HideItem(earnFliesForAdButtonFrame1);
			Helpers.HideItem(earnFliesForAdButtonFrame2);
			if (notificationButtonsFrameOnOff) {
				Helpers.ShowItem(earnFliesForAdButtonFrame1);
			} else {
				Helpers.ShowItem(earnFliesForAdButtonFrame2);
			}
		}

		if (notificationRateAppButtonShown) {
			Helpers.HideItem(rateAppButtonFrame1);
			Helpers.HideItem(rateAppButtonFrame2);
			if (notificationButtonsFrameOnOff) {
				Helpers.ShowItem(rateAppButtonFrame1);
			} else {
				Helpers.ShowItem(rateAppButtonFrame2);
			}
		}

		notificationButtonsFrameOnOff = ! notificationButtonsFrameOnOff;
	}

	private void FlickerNotificationButtonsAfterDelay() {
		// Called per frame. The counter is reset to 0 rather than reduced by the delay, so any
		// overshoot is dropped and the interval runs slightly long.
		notificationButtonsAnimationDelayCounter += Time.smoothDeltaTime;
		if (notificationButtonsAnimationDelayCounter > notificationButtonsAnimationDelay) {
			notificationButtonsAnimationDelayCounter = 0;
			FlickerNotificationButtons();
		}
	}

	/// <summary>
	/// Spawns flies in the secret room from one of three grid layouts, chosen at random, where each
	/// cell of 1 becomes a fly. Random.Range with ints excludes the upper bound, giving 0, 1 or 2.
	/// Rows are [y,x].
	/// </summary>
	private void AddFliesToBuilding() {
		Vector3 point = buildingInsideTeleportMarker.transform.position;

		// flyArray[y,x]
		int[,] array = null;
		int rand = UnityEngine.Random.Range(0, 3);
		Debug.Log("RAND ARRAY VALUE:" + rand);
		if (rand == 0) {
			array = flyArray1;
		} else if (rand == 1) {
			array = flyArray2;
		} else {
			array = flyArray3;
		}

		float stepX = 0.7f;
		float stepY = 0.9f;
		// The base point is 4 below and 2 right of the marker. For example, with the marker at
		// (10,5), the base is (12,1), and cell [2,3] puts a fly at (14.1, -0.8).
		point.y = point.y - 4f; // Start from the bottom
		point.x = point.x + 2;  // Shift left/right
		Vector3 toPoint = point;
		// Flies take flyMaster's z rather than the marker's.
		toPoint.z = flyMaster.transform.position.z;

		Debug.Log("flyArray.GetUpperBound(1):" + array.GetUpperBound(1));
		// GetUpperBound(0) is the last row index and GetUpperBound(1) the last column index, so
		// both loops use <= to include them.
		for (int y = 0; y <= array.GetUpperBound(0); y++) {
			//
			// Go up reading rows
			//
			for (int x = 0; x <= array.GetUpperBound(1); x++) {
				// Get number at row "y" and column "x"
				// Note the order, first is row, then column
				int number = array[y, x];
				if (number == 1) {
					// Adjust x and y to skip direction y index down
					toPoint.x = point.x + (x * stepX);
					// A higher row index places the fly further down, by 0.9 per row; columns step
					// 0.7 to the right.
					toPoint.y = point.y - (y*  stepY);
					Debug.Log("FFFFFFFFFFFFFFFFFFFFFFFFFFFF  ADDING FLY TO INSIDE:" + toPoint);
					AddFly(toPoint);
				}
			}
		}
	}

    /// <summary>
    /// Moves the frog into the secret room after it drops into an entrance pipe. Setting
    /// insideBuilding while clearing cameraSwitchedToInsideBuilding makes UpdateMovement return
    /// early and UpdateCamera count out insideTeleportDelay before the room becomes active. The
    /// exit position and current camera position are saved for
    /// TeleportBackToGameFromInsideBuilding.
    /// </summary>
    private void TeleportInsideBuilding(Vector3 returnPos) {

        AchievementManager.QueueUnlockedSecretRoomAchievement();
        if (GlobalSettings.soundEnabled) {
            Helpers.PlaySound(soundDropDownPipe.GetComponent<AudioSource>());
        }

        // Chance to dislay gem collect, don't always show when able
        if (GlobalSettings.GetTimesEarnedGemLetters() > 2 && UnityEngine.Random.Range(0, 2) == 1) {
            Helpers.HideItem(insideGemCollect);
        }

        cameraSwitchedToInsideBuilding = false;
        shootingOutExitPipe = false;
        shootingOutPipeTimer = 0.0f;
        insideTeleportTimer = 0.0f;

        AddFliesToBuilding();

        teleportedOnceAlready = true; // Save for later so when return we can't use it
        moveVelocity.x = 0f;
        // Zero x and a downward push of 5 make the frog drop straight to the room floor.
        moveVelocity.y = -5f; // Push down so they to drop to ground

        falling = true; // Set this to make level start scroll
        jumping = false;

        buildingExitTeleportToPoint = returnPos;
        buildingExitCameraPoint = mainCamera.transform.position;

        // The marker sets x and y only; the frog keeps its z layer.
        thePlayerScript.transform.position = new Vector3(buildingInsideTeleportMarker.position.x, buildingInsideTeleportMarker.position.y, thePlayerScript.transform.position.z);
        insideBuilding = true;
        suckingUpExitPipeTimer = 0.0f;
        fallingDownEntryPipe = true;
        thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_NORMAL, true);

        suckingUpExitPipe = false;

        Helpers.PlaySound(soundSteam.GetComponent<AudioSource>());
    }

    /// <summary>
    /// Does nothing until the camera has switched inside. When the frog passes the exit pipe's x,
    /// it is snapped onto the pipe, x velocity is stopped and the suck-up starts. Each following
    /// frame moves it up by suckingUpExitPipeVelocity until suckingUpExitPipeDelay passes, and then
    /// the frog is returned to the game.
    /// </summary>
    private void UpdateInsideBuilding() {
        // If not inside building or not after cross-fade, stop (not done teleporting)
        if (!cameraSwitchedToInsideBuilding) {
            return;
        }

        // Adjust y position when sucking up
        if (suckingUpExitPipe) {
            // The upward translate runs before the exit check, so the suck-up starts moving the
            // frog on the frame after it is triggered.
            thePlayerScript.transform.Translate(0, suckingUpExitPipeVelocity * Time.deltaTime, 0);
        }

        // Check if player has reached the exit, inside the building
        if (thePlayerScript.transform.position.x > buildingInsideExitPipe.transform.position.x && !suckingUpExitPipe) {
            thePlayerScript.transform.position = new Vector3(buildingInsideExitPipe.transform.position.x, thePlayerScript.transform.position.y, thePlayerScript.transform.position.z);
            suckingUpExitPipe = true;
            if (GlobalSettings.soundEnabled) {
                Helpers.PlaySound(soundTurtleJump.GetComponent<AudioSource>());
            }
            moveVelocity.x = 0.0f;
        }

        if (suckingUpExitPipe) {
            suckingUpExitPipeTimer += Time.deltaTime;
            if (suckingUpExitPipeTimer > suckingUpExitPipeDelay) {
                suckingUpExitPipeTimer = 0.0f;
                TeleportBackToGameFromInsideBuilding();
            }
        }

        if (thePlayerScript.hitGemCollect) {
            // The hit flag is cleared first, so each gem contact triggers the gift and analytics
            // event only once.
            thePlayerScript.hitGemCollect = false;
            if (GlobalSettings.soundEnabled) {
                soundHoppyLettersComplete.GetComponent<AudioSource>().Play();
            }

            Vector3 point = thePlayerScript.hitGemObject.transform.position;

            TriggerGift(point);

            Helpers.RegisterAppEventWithParameters("GEM_COLLECT", "GEM_PLACEMENT", "InsideBuilding", GetGameParams());

            // Remove Gem Collect from secret room
            Helpers.HideItem(insideGemCollect);
        }
    }

    //
    // Post exit point, get sucked up and take out of the room, go back to
    // regular game play mode.
    private void TeleportBackToGameFromInsideBuilding() {
        // Puts the frog and camera back at the saved points and launches the frog with velocity
        // (4, 12). jumpTriggeredByBoost gives gravity 22, so the launch peaks after about 0.55
        // seconds. jumpTriggeredByPipeExit blocks secret-pipe re-entry. shootingOutExitPipe makes
        // UpdateMovement apply only vertical motion until shootingOutPipeDelay passes.
        Helpers.ShowItem(insideGemCollect); // Return gem collect to start spot
        shootingOutExitPipe = true;
        thePlayerScript.transform.position = buildingExitTeleportToPoint;
        mainCamera.transform.position = buildingExitCameraPoint;
        // The current z velocity is kept.
        moveVelocity = new Vector3(4f, 12f, moveVelocity.z);
        jumpTriggeredByBoost = true; // needs extra gravity
        jumpTriggeredByPipeExit = true;
        jumping = true;
        falling = false;

        insideBuilding = false;
        suckingUpExitPipe = false;
    }

    // Used to stop all computer controlled sounds in game when game pauses
    private void DisableAllInGameSounds() {
		// Every buffer array must be non-null here, because only the elements are tested for
		// destroyed entries, unlike the Update loops.
		copCarScriptObject.DisableSiren();

		for (int i = 0; i < chopperBuffer.Length; i++) {
			if (chopperBuffer[i] != null) {
				chopperBuffer[i].DisableChopperSounds();
			}
		}

		for (int i = 0; i < steamPipeBuffer.Length; i++) {
			if (steamPipeBuffer[i] != null) {
				steamPipeBuffer[i].DisableSteamPipeSounds();
			}
		}

		for (int i = 0; i < snakeBuffer.Length; i++) {
			if (snakeBuffer[i] != null) {
				snakeBuffer[i].DisableSnakeSounds();
			}
		}

		for (int i = 0; i < crabBuffer.Length; i++) {
			if (crabBuffer[i] != null) {
				crabBuffer[i].DisableSounds();
			}
		}

		for (int i = 0; i < spiderBuffer.Length; i++) {
			if (spiderBuffer[i] != null) {
				spiderBuffer[i].DisableSpiderSounds();
			}
		}
	
		for (int i = 0; i < squidBuffer.Length; i++) {
			if (squidBuffer[i] != null) {
				squidBuffer[i].DisableSounds();
			}
		}

		for (int i = 0; i < eelBuffer.Length; i++) {
			if (eelBuffer[i] != null) {
				eelBuffer[i].DisableEelSounds();
			}
		}
	}


	private void StartGameOverCountdown() {
		// waitingForGameOver freezes UpdateCamera from this point on.
		waitingForGameOver = true;

		SetEveryplayMetaData();
	}
	#endregion


	#region Everyplay Support
	/// <summary>
	/// Sets the recording metadata only while recording is enabled, and at most once per game
	/// thanks to everyplayMetaDataSet. Later score changes are not sent.
	/// </summary>
	private void SetEveryplayMetaData() {
		if (VideoSharingManager.RecordingIsCurrentlyEnabled) {
			if (everyplayMetaDataSet) {
				return;
			}
			everyplayMetaDataSet = true;

			var tmpDict = new Dictionary<string,object>();
			tmpDict.Add("frogName", GlobalSettings.GetFrogName());
			tmpDict.Add("score", currentScore);
			tmpDict.Add("gemScore", gemsEarnedThisGame);

			VideoSharingManager.SetMetaData (tmpDict);
		}
	}
	#endregion


	#region Application pause
	private void OnApplicationPause(bool pauseStatus) {
		// pauseStatus false means the app is resuming. Volume and time scale are restored in case
		// they were set to zero before leaving.
		if (!pauseStatus) {
			// Ensure volume back up on
			AudioListener.volume = 1f;

			// In case user left before and fake paused by setting timeScale = 0
			Time.timeScale = 1f;

			// App is resuming from pause, check to see if
			// any outstanding gifts are owed.
			GiftRewardScheduler.CheckForGift();
			// On the game-over screen, a gift owed after the resume rebuilds the buttons. The free
			// gift has top priority, so that button is the one shown.
			if (gameOverMode) {
				// Restore notification buttons
				if (GlobalSettings.HasFreeGift()) {
					ShowNotificationButtons();
				}
			}
		}
	}
	#endregion


	#region PopUp support
	/// <summary>
	/// Unlocks the purchased frog and makes it current, saves prefs straight away, recomputes
	/// abilities and appearance, closes the popup and logs the purchase.
	/// </summary>
	private void OnPurchaseFrogInGameSuccess(int frogNumberPurchased) {
		// Unlock & set the frog as active
		GlobalSettings.UnlockFrog(frogNumberPurchased);
		GlobalSettings.SetCurrentFrog(frogNumberPurchased);
		currentFrogNum = frogNumberPurchased;
		PlayerPrefs.Save();
		
		// Regenerate abilities and skill values
		SetPlayerAbilities();
		
		// Regenerate Player to match settings (hat, outfit, etc)
		thePlayerScript.UpdateFramesToCurrentFrog();
		
		HidePopup();
		if (GlobalSettings.soundEnabled) {
			soundPurchased.GetComponent<AudioSource>().Play();
		}

		Helpers.RegisterAppEventWithParameters(
			"FROG_INGAME_PURCHASE",
			"FROG_ID", frogNumberPurchased.ToString(),
			new Dictionary<string, string> {
				{ "TIMES_PLAYED", GlobalSettings.GetPlayCountAsParamText() },
				{ "BEST_SCORE", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetBestScore()) },
				{ "FLY_COUNT", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetFlyCount()) }
		});
	}

	private void ClearSalePopupPriceAndSaving() {
		// Clears the price and saving texts so the previous offer does not linger.
		this.popupButtonBuyText.text = null;
		this.popupButtonBuyTextShadow.text = null;
		this.popupTextSale.text = null;
	}

	private void SetSalePopupPriceAndSaving(string salePriceText, string saleSavingText) {
		// An empty or null price falls back to "BUY".
		if (String.IsNullOrEmpty(salePriceText)) {
			salePriceText = "BUY";
		}

		if (String.IsNullOrEmpty(saleSavingText)) {
			// popupButtonBuyPositions holds two local y values: y is used when there is no saving
			// text, and x when a saving line is shown.
			HelpUnity.SetY(this.popupButtonBuy, this.popupButtonBuyPositions.y, doInLocalSpace: true);
		} else {
			HelpUnity.SetY(this.popupButtonBuy, this.popupButtonBuyPositions.x, doInLocalSpace: true);
		}

		this.popupButtonBuyText.text = salePriceText;
		this.popupButtonBuyTextShadow.text = salePriceText;
		this.popupTextSale.text = saleSavingText;
	}

	private void ShowLoadingScreen() {
		Helpers.ShowItem(popupIapLoadingScreen);
		showingLoadingScreen = true;
		// The timer is reset each time the screen is shown, so elapsed time is measured from the
		// latest show.
		showingLoadingScreenTimer.Reset();
	}

	private void HideLoadingScreen() {
		Helpers.HideItem(popupIapLoadingScreen);
		// The buy button's up colour is restored when loading ends.
		ColorPopupBuyButton(buttonUpColor);
		showingLoadingScreen = false;
	}

	private void ColorPopupBuyButton(Color colorToUse) {
		// The button material and its text get the same colour.
		popupButtonBuy.GetComponent<Renderer>().material.color = colorToUse;
		this.popupButtonBuyText.color = colorToUse;
	}
	#endregion


	#region GameAnalytics & Adjust Support

	/// <summary>
	/// Retrieves common game data for GameAnalytics & Adjust 'additional params'.
	/// </summary>
	/// <returns>The additional parameters.</returns>
	private Dictionary<string, string> GetGameParams() {
		// Numeric values are turned into text ranges by GetTextRangeFromNumericUpTo1000000 rather
		// than sent as raw numbers.
		return new Dictionary<string, string> {
			{ "TIMES_PLAYED", GlobalSettings.GetPlayCountAsParamText() },
			{ "BEST_SCORE", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetBestScore()) },
			{ "FLY_SCORE", Helpers.GetTextRangeFromNumericUpTo1000000(currentScore) },
			{ "FLY_COUNT", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetFlyCount()) }
		};
	}

	/// <summary>
	/// Used when variable gems count is needed, such as for Play Completed events
	/// </summary>
	/// <returns>The game parameters with fly and gem counts.</returns>
	private Dictionary<string, string> GetGameParamsWithFlyAndGemCounts() {
		return new Dictionary<string, string> {
			{ "TIMES_PLAYED", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetNumberOfGamesPlayed()) },
			{ "FLY_SCORE", Helpers.GetTextRangeFromNumericUpTo1000000(currentScore) },
			{ "GEMS_EARNED", Helpers.GetTextRangeFromNumericUpTo1000000(gemsEarnedThisGame) },
			{ "BEST_SCORE", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetBestScore()) },
			{ "FLY_COUNT", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetFlyCount()) },
			{ "GEM_COUNT", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetGemCount()) }
		};
	}

	/// <summary>
	/// Gets the game parameters with video type, or an empty (but instantiated) Dictionary for use in
	/// GameAnalytics or Adjust 'additional params'.
	/// </summary>
	/// <returns>The game parameters with video type.</returns>
	/// <param name="videoType">Video type.</param>
	private Dictionary<string, string> GetGameParamsForVideoShown(int videoType) {
		// Always returns all six entries; VIDEO_TYPE is the raw integer as text.
		return new Dictionary<string, string>
		{
			{ "BEST_SCORE", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetBestScore()) },
			{ "FLY_SCORE", Helpers.GetTextRangeFromNumericUpTo1000000(currentScore) },
			{ "FLY_COUNT", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetFlyCount()) },
			{ "GEM_COUNT", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetGemCount()) },
			{ "GEMS_EARNED", Helpers.GetTextRangeFromNumericUpTo1000000(gemsEarnedThisGame) },
			{ "VIDEO_TYPE", videoType.ToString() }
		};
	}
	#endregion


	#region Frog Sale iE purchaseTesting issues when user rams on buy button #issueNum-171
	/// <summary>
	/// Starts the store purchase of the frog currently on sale. Only the Google Play path starts a
	/// purchase. On success, the frog number and product id are stored in frogNumToPurchase and
	/// purchaseIdentifier and the loading screen is shown. Without a connection, an alert is shown
	/// instead.
	/// </summary>
	private void TryPurchaseOfferedSaleFrog() {
		if (Helpers.HasInternetConnection()) {
			FrogSaleOfferManager.FrogOnOfferNow frogData = FrogSaleOfferManager.GetFrogOfferData();
			string purchaseId = frogData.GetIapProductIdentifier();
			bool purchaseInitiated = false;

			if (IapManager.IsUsingGooglePlayStore) {
				GoogleIAB.purchaseProduct(purchaseId);
				purchaseInitiated = true;
			} else {
				// For any other store, this error is logged and then the invalid-product error
				// below is logged too.
				Debug.LogError(string.Format("IAP MANAGER: unhandled case trying to purchase product {0}: expected SelectAndroidStore to be AndroidStore.GOOGLE_PLAY, but instead was {1}", purchaseId, IapManager.SelectedAndroidStoreAsString));
			}

			if (purchaseInitiated) {
				frogNumToPurchase = frogData.Number;
				purchaseIdentifier = purchaseId;
				this.ShowLoadingScreen();
			} else {
				Debug.LogError(string.Format("GAMEPLAY ERROR - Error trying to purchase invalid productIdentifier '{0}'", purchaseId));
			}
		} else {
			Helpers.ShowAlert("No Internet", "You must be connected to the internet to purchase packs.", new string[] { hideLoadingScreenButtonText });
		}
	}

	/// <summary>
	/// Records the time of the request, then queries the store inventory for every character
	/// product id. Offline, it only logs.
	/// </summary>
	private void TryRefreshSaleFrogPrices() {
		if (Helpers.HasInternetConnection()) {
			IapManager.StoreTimeOfLastRequest();
			string[] productIds = IapManager.GetIapProductIdentifiers(IapManager.IapType.Character);
			Debug.Log(string.Format("GAMEPLAY DEBUG: requesting refresh of {0} IAPs", productIds.Length));
			GoogleIAB.queryInventory(productIds);
		} else {
			Debug.Log("GAMEPLAY DEBUG: unable to request refresh of IAPs as no Internet Connection");
		}
	}

	#endregion
}
