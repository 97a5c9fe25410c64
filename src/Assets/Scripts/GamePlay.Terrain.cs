/*
 * Spawns the level's content as it scrolls: moving platforms or a chopper in the gaps between
 * land, multi-slice ground sections (park, lake, short building, tall building), and the enemies,
 * hazards, boosts, flies and word letters placed on them; it also detects when the player lands on
 * ground. Every spawner takes the next object from a fixed array using a cursor that wraps to 0,
 * so objects are recycled in turn rather than created. The ground methods are called once per
 * slice, with currentGroundSegment counting from 0 to groundSegmentsLength - 1. The first slice
 * gets a left-edge piece, and the last gets a right-edge piece that also clears
 * addingGroundSection and sets segmentNextLand. Letters are rationed by score through
 * CheckAddRandomLetter, and flags such as lastLandWasBlank, lastWasCrab and lastWasChopper carry
 * history from one spawn to the next.
 */
using UnityEngine;
using System;

public partial class GamePlay : MonoBehaviour 
{
	// squid
	private void AddSquid(Vector3 squidPos)
	{
		// Range(0, 2) on ints excludes the upper bound, so this is a coin flip between 0 and 1.
		int randomLetterSwitch = UnityEngine.Random.Range(0, 2);
		
		if (randomLetterSwitch == 1)
		{
			// Tries a hard letter above the squid first and falls back to an easy letter below
			// only if that is refused. The fallback helps only when the hard try was refused by
			// the best-score rule; if the score gap refused it, the gap is still unmet and the
			// easy try is refused too.
			bool addedHardPosition = AddNextLetter(new Vector3(squidPos.x, squidPos.y + 0.65f, squidPos.z - 0.1f), LetterDifficulty.LETTER_HARD);
			if (!addedHardPosition)
			{
				AddNextLetter(new Vector3(squidPos.x, squidPos.y - 1.0f, squidPos.z - 0.1f), LetterDifficulty.LETTER_EASY);
			}
		}
		else
		{
			AddNextLetter(new Vector3(squidPos.x, squidPos.y - 1.0f, squidPos.z - 0.1f), LetterDifficulty.LETTER_EASY);
		}
		
		// squidBuffer is a ring: addSquidCount wraps to 0 at its length, so with 4 squids the
		// fifth call reuses the first one.
		squidBuffer[addSquidCount].transform.position = squidPos;
		squidBuffer[addSquidCount].Initialize(squidPos, currentScore);
		addSquidCount++;
		if (addSquidCount >= squidBuffer.Length)
			addSquidCount = 0;
		
		// Every squid is paired with a fly one unit to its right.
		Vector3 flyPos = new Vector3(squidPos.x + 1.0f, squidPos.y, squidPos.z);
		AddFly(flyPos);
	}
	
	/// <summary>
	/// Rations letters by score: with a gap of 5 and lastLetterScore 10, scores 10 to 14 return
	/// false, and 15 returns true and moves the mark to 15. The mark moves only on success, so a
	/// true result also has a side effect.
	/// </summary>
	private bool CheckAddRandomLetter()
	{
		if (currentScore - lastLetterScore >= GlobalSettings.GetFliesBetweenLetters())
		{
			lastLetterScore = currentScore;
			return true;
		}
		
		return false;
	}
	
	private bool AddNextLetter(Vector3 letterPos, LetterDifficulty letterDifficulty)
	{
		// Hard letter spots are withheld from players whose best score is under 20; this check
		// runs before the gap check, so a refused hard spot does not use up the gap.
		if (GlobalSettings.GetBestScore() < 20 && letterDifficulty == LetterDifficulty.LETTER_HARD)
		{
			return false;
		}
		
		// The gap mark is moved here, before the search below, so if every letter of the word is
		// already found the gap is still spent and false is returned.
		if (!CheckAddRandomLetter())
		{
			return false;
		}
		
		bool nextLetterFound = false;
		// Picks the first letter of the current word not yet found, so letters are offered in word
		// order; wordLetterIndexCurrent remembers which one was spawned.
		for (int i = 0; i < currentWordArrayFound.Length; i++)
		{
			if (currentWordArrayFound[i] == false)
			{
				wordLetterIndexCurrent = i;
				nextLetterFound = true;
				break;
			}
		}
			
		if (nextLetterFound)
		{
			AddLetter(letterPos, currentWordArray[wordLetterIndexCurrent]);
			return true;
		}
					
		return false;
	}
	
	private void AddLetter(Vector3 letterPos, Letter.LetterChar theChar)
	{
		// Z is forced to 0 for the transform, while InitLetter receives the position as passed in.
		letterBuffer[addLetterCount].transform.position = new Vector3(letterPos.x, letterPos.y, 0);
		letterBuffer[addLetterCount].InitLetter(letterPos, theChar, true);
		addLetterCount++;
		if (addLetterCount >= letterBuffer.Length)
			addLetterCount = 0;
	}

	/// <summary>
	/// Re-initialises every slot in letterBuffer, whether or not it was recently spawned, to show
	/// the same character at its present position.
	/// </summary>
	private void UpdateAllLettersToNewChar(Letter.LetterChar theChar)
	{
		for (int i = 0; i < letterBuffer.Length; i++)
		{
			letterBuffer[i].InitLetter(letterBuffer[i].transform.position, theChar, true);
		}
	}	
		
		
	// SNAKE	
	private void AddSnake(Vector3 snakePos)
	{
		// Same ring-buffer rule as the squid; the fly sits 1.75 above the snake.
		snakeBuffer[addSnakeCount].transform.position = snakePos;
		snakeBuffer[addSnakeCount].InitSnake(snakePos, currentScore);
		addSnakeCount++;
		if (addSnakeCount >= snakeBuffer.Length)
			addSnakeCount = 0;
			
		Vector3 flyPos = new Vector3(snakePos.x, snakePos.y + 1.75f, snakePos.z);
		AddFly(flyPos);
	}
	
	
	//Crab
	private void AddCrab(Vector3 crabPos)
	{
		// Crab slots wrap the same way; its fly is 1.75 above.
		crabBuffer[addCrabCount].transform.position = crabPos;
		crabBuffer[addCrabCount].Initialize(crabPos, currentScore);
		addCrabCount++;
		if (addCrabCount >= crabBuffer.Length)
			addCrabCount = 0;
			
		Vector3 flyPos = new Vector3(crabPos.x, crabPos.y + 1.75f, crabPos.z);
		AddFly(flyPos);
	}	
	
	// boost
	private void AddBoost(Vector3 boostPos)
	{
		// The boost's fly is placed up and to the left of it.
		boostBuffer[addBoostCount].transform.position = boostPos;
		boostBuffer[addBoostCount].InitBoost(boostPos, currentScore);
		addBoostCount++;
		if (addBoostCount >= boostBuffer.Length)
			addBoostCount = 0;
			
		Vector3 flyPos = new Vector3(boostPos.x - 1.5f, boostPos.y + 1.3f, boostPos.z);		
		AddFly(flyPos);
	}
	
	// spear
			
	private void AddSpear(Vector3 spearPos)
	{
		// Spear slots wrap the same way; its fly is placed up and to the right.
		spearBuffer[addSpearCount].transform.position = spearPos;
		spearBuffer[addSpearCount].InitSpear(spearPos, currentScore);
		addSpearCount++;
		if (addSpearCount >= spearBuffer.Length)
			addSpearCount = 0;
			
		Vector3 flyPos = new Vector3(spearPos.x + 1.0f, spearPos.y + 1.3f, spearPos.z);
		AddFly(flyPos);
	}
		
	/// <summary>
	/// Chooses what fills a gap between land sections. The branches are tested in order, so the
	/// earlier rules override the random roll: the first platform is left-right, segments just
	/// after a lake are up-down, and a park boost or chopper shapes the next choice at low scores.
	/// Only after those does the roll decide.
	/// </summary>
	private void AddRandomMovingPlatform(Vector3 cloudPos)
	{
		Platform.PlatformType platformType;
		
		// Values 0 to 11: 0-1 give up-down, 2-4 left-right, 5 falling, and 6-11 a chopper or a
		// fallback.
		int randomPlatformSwitch = UnityEngine.Random.Range(0, 12);
		
		if (!firstPlatformAdded) 
		{
			firstPlatformAdded = true;
			platformType = Platform.PlatformType.PLATFORM_LEFT_RIGHT;
			lastWasUpDownPlatform = false;
			lastWasChopper = false;

		}
		else if ((segmentsAdded - segmentLastLake) < 4)
		{
			// segmentLastLake is set when a lake section ends, so segments whose distance from it
			// is 0 to 3 always get up-down platforms.
			platformType = Platform.PlatformType.PLATFORM_UP_DOWN;
			lastWasUpDownPlatform = true;
			lastWasChopper = false;
			lastWasDropPlatform = false;
		}
		else if (lastWasParkBoost && currentScore < 50)
		{
			// Right after a park boost, at scores under 50, a falling platform follows; clearing
			// lastWasParkBoost here limits this to once per park.
			platformType = Platform.PlatformType.PLATFORM_FALL;
			lastWasUpDownPlatform = false;
			lastWasChopper = false;
			lastWasDropPlatform = true;
			lastWasParkBoost = false;
		}
		else if (lastWasChopper && currentScore < 50)
		{
			// never follow up a chopper with a falling board till the player has a decent boost feet on
			platformType = Platform.PlatformType.PLATFORM_LEFT_RIGHT;
			lastWasUpDownPlatform = false;
			lastWasChopper = false;
			lastWasDropPlatform = false;
		}		
		else if (lastWasChopper && currentScore < 80)
		{
			// For scores from 50 to 79 a chopper is followed by a falling platform; at 80 and
			// above the random roll below decides.
			platformType = Platform.PlatformType.PLATFORM_FALL;
			lastWasUpDownPlatform = false;
			lastWasChopper = false;
			lastWasDropPlatform = true;
		}
		else if (randomPlatformSwitch == 0 || randomPlatformSwitch == 1)
		{
			platformType = Platform.PlatformType.PLATFORM_UP_DOWN;
			lastWasUpDownPlatform = true;
			lastWasChopper = false;
			lastWasDropPlatform = false;
		}	
		else if (randomPlatformSwitch == 2 || randomPlatformSwitch == 3 || randomPlatformSwitch == 4)
		{
			platformType = Platform.PlatformType.PLATFORM_LEFT_RIGHT;
			lastWasUpDownPlatform = false;
			lastWasChopper = false;
			lastWasDropPlatform = false;
		}		
		else if (randomPlatformSwitch == 5)
		{
			platformType = Platform.PlatformType.PLATFORM_FALL;
			lastWasUpDownPlatform = false;
			lastWasChopper = false;
			lastWasDropPlatform = true;
		}
		else if (randomPlatformSwitch >= 6 && lastWasUpDownPlatform && !lastWasGroundAdded)
		{
			// last segment added wasn't ground, so OK to add chopper
			if (currentScore > 1 && bestScore > GlobalSettings.chopperIntroductionMinimumBestScore)
			{
				// A chopper needs a roll of 6 or more, an up-down platform just before it, no
				// ground just before it, a score above 1 and a best score above the introduction
				// threshold. It is placed relative to waterLevel, not the cloud height, and
				// returns early, so no platform is added for this segment.
				AddChopper(new Vector3(cloudPos.x, waterLevel + 1.0f, chopperMaster.transform.position.z));
	
				Vector3 flyPosChopper = new Vector3(cloudPos.x, waterLevel + 5.0f, chopperMaster.transform.position.z);
				AddFly(flyPosChopper);
				
				lastWasUpDownPlatform = false;
				lastWasChopper = true;
				lastWasDropPlatform = false;
				return;
			}
			else
			{
		 		// The roll asked for a chopper but the player does not qualify, so a falling
		 		// platform is used instead.
		 		platformType = Platform.PlatformType.PLATFORM_FALL;
				lastWasUpDownPlatform = false;
				lastWasChopper = false;
				lastWasDropPlatform = true;
			}
		}
		else 
		{
			// Reached for rolls of 6 to 11 when the previous piece was not an up-down platform or
			// was ground.
			platformType = Platform.PlatformType.PLATFORM_UP_DOWN;			
			lastWasUpDownPlatform = true;
			lastWasChopper = false;
			lastWasDropPlatform = false;
		}
		
		AddMovingPlatform(cloudPos, platformType);		
	}
	
	private void AddMovingPlatform(Vector3 platformPos, Platform.PlatformType platformType)
	{	
		// Moving platforms clear this flag, which the chopper rule reads.
		lastWasGroundAdded = false;
		
		if (platformType == Platform.PlatformType.PLATFORM_FALL)
		{
			// Falling platforms ignore the given height and take a random one; the fly and letter
			// positions below use this new height.
			platformPos = new Vector3(platformPos.x, GetRandomFallingPlatformYPos(), platformPos.z);
		}
			
		Vector3 flyPos = new Vector3(platformPos.x, platformPos.y + 0.85f, platformPos.z);
		
		// The platformBuffer slot is overwritten with a rafter from its own pool, so
		// platformBuffer and rafterPool each cycle independently.
		platformBuffer[addPlatformCount] = GetRafterFromPool();
		platformBuffer[addPlatformCount].transform.position = platformPos;
		((Rafter)platformBuffer[addPlatformCount]).InitPlatform(platformType, currentScore);
		
		// This fly also receives the platform's transform, unlike the fixed-position flies
		// elsewhere.
		AddFly(flyPos, platformBuffer[addPlatformCount].transform);
		
		// Falling platforms get a medium letter one unit below, up-down platforms an easy letter
		// up and to the right, and left-right platforms none.
		if (platformType == Platform.PlatformType.PLATFORM_FALL)
			AddNextLetter(new Vector3(platformPos.x, platformPos.y - 1.0f, platformPos.z), LetterDifficulty.LETTER_MEDIUM);
		else if (platformType == Platform.PlatformType.PLATFORM_UP_DOWN)
			AddNextLetter(new Vector3(platformPos.x + 1.0f, platformPos.y + 4.0f, platformPos.z), LetterDifficulty.LETTER_EASY);
		
		addPlatformCount++;
		if (addPlatformCount >= platformBuffer.Length)
			addPlatformCount = 0;	
	}
	
	/// <summary>
	/// Round-robin pool: returns the object at the cursor and advances it, wrapping at the array
	/// length, so with a pool of 3 the fourth call returns the first rafter again. The other pool
	/// getters below follow the same rule.
	/// </summary>
	private Rafter GetRafterFromPool()
	{
		Rafter obj = rafterPool[rafterPoolCount];
		
		rafterPoolCount++;
		if (rafterPoolCount >= rafterPool.Length)
		{
			rafterPoolCount = 0;
		}

		return obj;
	}
	
	private Cloud GetCloudFromPool()
	{
		Cloud obj = cloudPool[cloudPoolCount];
		
		cloudPoolCount++;
		if (cloudPoolCount >= cloudPool.Length)
		{
			cloudPoolCount = 0;
		}

		return obj;
	}	
		
	/// <summary>
	/// Besides the round-robin pick, alternately shows child 0 or child 1 of the piece and hides
	/// the other, flipping altTreeToggle on each call so consecutive park slices differ.
	/// </summary>
	private Ground GetParkGroundFromPool()
	{
		Ground obj = parkGroundPool[parkGroundPoolCount];
		
		parkGroundPoolCount++;
		if (parkGroundPoolCount >= parkGroundPool.Length)
		{
			parkGroundPoolCount = 0;
		}

		if (altTreeToggle)
		{
			Helpers.ShowItem(obj.transform.GetChild(0));
			Helpers.HideItem(obj.transform.GetChild(1));
			
			altTreeToggle = false;
		}
		else
		{
			Helpers.HideItem(obj.transform.GetChild(0));
			Helpers.ShowItem(obj.transform.GetChild(1));	
				
			altTreeToggle = true;					
		}

		return obj;
	}
	
	private Ground GetParkGroundLHSFromPool()
	{
		Ground obj = parkGroundPoolLHS[parkGroundPoolLHSCount];
		
		parkGroundPoolLHSCount++;
		if (parkGroundPoolLHSCount >= parkGroundPoolLHS.Length)
		{
			parkGroundPoolLHSCount = 0;
		}	

		return obj;
	}
	
	private Ground GetParkGroundRHSFromPool()
	{
		Ground obj = parkGroundPoolRHS[parkGroundPoolRHSCount];
		
		parkGroundPoolRHSCount++;
		if (parkGroundPoolRHSCount >= parkGroundPoolRHS.Length)
		{
			parkGroundPoolRHSCount = 0;
		}

		return obj;
	}	
	
	private Ground GetLakeGroundLHSFromPool()
	{
		Ground obj = lakeGroundPoolLHS[lakeGroundPoolLHSCount];
		
		lakeGroundPoolLHSCount++;
		if (lakeGroundPoolLHSCount >= lakeGroundPoolLHS.Length)
		{
			lakeGroundPoolLHSCount = 0;
		}
		
		return obj;
	}	
	
	private Ground GetLakeGroundFromPool()
	{
		Ground obj = lakeGroundPool[lakeGroundPoolCount];
		
		lakeGroundPoolCount++;
		if (lakeGroundPoolCount >= lakeGroundPool.Length)
		{
			lakeGroundPoolCount = 0;
		}

		return obj;
	}	
	
	private Ground GetLakeGroundRHSFromPool()
	{
		Ground obj = lakeGroundPoolRHS[lakeGroundPoolRHSCount];
		
		lakeGroundPoolRHSCount++;
		if (lakeGroundPoolRHSCount >= lakeGroundPoolRHS.Length)
		{
			lakeGroundPoolRHSCount = 0;
		}

		return obj;
	}		
	
	private Ground GetGroundFromPool()
	{
		Ground obj = groundPool[groundPoolCount];
		
		groundPoolCount++;
		if (groundPoolCount >= groundPool.Length)
		{
			groundPoolCount = 0;
		}

		return obj;
	}	
	
	private Ground GetGroundLHSFromPool()
	{
		Ground obj = groundPoolLHS[groundPoolLHSCount];
		
		groundPoolLHSCount++;
		if (groundPoolLHSCount >= groundPoolLHS.Length)
		{
			groundPoolLHSCount = 0;
		}

		return obj;
	}
	
	private Ground GetGroundRHSFromPool()
	{
		Ground obj = groundPoolRHS[groundPoolRHSCount];
		
		groundPoolRHSCount++;
		if (groundPoolRHSCount >= groundPoolRHS.Length)
		{
			groundPoolRHSCount = 0;
		}

		return obj;
	}

	private Ground GetShortBuildingFromPool()
	{
		Ground obj = shortBuildingPool[shortBuildingPoolCount];
		
		shortBuildingPoolCount++;
		if (shortBuildingPoolCount >= shortBuildingPool.Length)
		{
			shortBuildingPoolCount = 0;
		}

		return obj;
	}	
	
	private Ground GetShortBuildingLHSFromPool()
	{
		Ground obj = shortBuildingPoolLHS[shortBuildingPoolLHSCount];
		
		shortBuildingPoolLHSCount++;
		if (shortBuildingPoolLHSCount >= shortBuildingPoolLHS.Length)
		{
			shortBuildingPoolLHSCount = 0;
		}	

		return obj;
	}
	
	private Ground GetShortBuildingRHSFromPool()
	{
		Ground obj = shortBuildingPoolRHS[shortBuildingPoolRHSCount];
		
		shortBuildingPoolRHSCount++;
		if (shortBuildingPoolRHSCount >= shortBuildingPoolRHS.Length)
		{
			shortBuildingPoolRHSCount = 0;
		}

		return obj;
	}	

	
	/// <summary>
	/// Decides whether the next land section is a lake, setting lakeMode when it is.
	/// </summary>
	private bool ShouldAddLake()
	{
		// Range(0, n) gives 0 to n-1, so a random lake happens with chance 1/n when n is above 1;
		// the medium setting applies only above mediumDifficultyScore.
		int randomLakeNumber = GlobalSettings.addLakeChanceBeginnerMode;
		if (currentScore > GlobalSettings.mediumDifficultyScore)
		{
			randomLakeNumber = GlobalSettings.addLakeChanceMediumMode;
		}
		
		// always add a lake for a first-time player
		if (!PlayerPrefs.HasKey ("HASSEENLAKE") && !hasAddedLakeFirstTime)
		{
			// When the PlayerPrefs key is absent a lake is forced, and hasAddedLakeFirstTime
			// limits this to once for this object.
			hasAddedLakeFirstTime = true;
			lakeMode = true;
			forceAddLakeCounter = 0;
			return true;				
		} 
		else if (UnityEngine.Random.Range(0, randomLakeNumber) == 1
		         || forceAddLakeCounter >= GlobalSettings.forceAddLakeMax
		         || GlobalSettings.globalForceAddLakeMaxCounter >= GlobalSettings.globalForceAddLakeMax)
		{
			// A random hit, or either miss counter reaching its cap, forces a lake, and both
			// counters restart at 0. globalForceAddLakeMaxCounter lives on GlobalSettings, so its
			// count is not held by this instance alone.
			lakeMode = true;
			forceAddLakeCounter = 0;
			GlobalSettings.globalForceAddLakeMaxCounter = 0;
			
			return true;
		}
		else
		{
			// Each miss increments both counters, so after forceAddLakeMax misses in a row the
			// next call returns true.
			GlobalSettings.globalForceAddLakeMaxCounter++;
			forceAddLakeCounter++;
			
			return false;	
		}
	}
	
	// PARK
	private void AddParkGround(Vector3 groundPos, bool hasWalkingEnemy)
	{
		// Slice 0 is the park's left edge and gets a letter or fly plus a park shark.
		if (currentGroundSegment == 0)
		{
			lastLandWasBlank = false;
			
			platformBuffer[addPlatformCount] = GetParkGroundLHSFromPool();
			platformBuffer[addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, parkGroundSliceMaster.transform.position.z);
			
			Vector3 letterPos = new Vector3(groundPos.x + 0.9f, groundPos.y + 1.1f, groundPos.z - 0.6f);
			
			// Letter fallback chain: hard spot, then medium spot, then a fly if neither letter was
			// placed.
			bool addedHardPosition = AddNextLetter(letterPos, LetterDifficulty.LETTER_HARD);
			if (!addedHardPosition)
			{
				bool addedMediumPos = AddNextLetter(new Vector3(groundPos.x + 3.75f, groundPos.y + 2.5f, groundPos.z - 0.1f), LetterDifficulty.LETTER_MEDIUM);
				if (!addedMediumPos)
				{
					Vector3 flyPos  = new Vector3(groundPos.x + 1.5f, groundPos.y + 4.0f, groundPos.z - 0.1f);
					AddFly(flyPos);
				}
			}
				
			// shark
			Vector3 sharkPos  = new Vector3(groundPos.x + 0.3f, groundPos.y - 1.3f, groundPos.z - 0.6f);
			AddParkShark(sharkPos);
		}
		else if (currentGroundSegment == (groundSegmentsLength - 2))
		{
			// The second-to-last slice is tested before the last. It gets a possible fire only
			// once addedDoubleBoostBefore is set, on rolls 5 to 9, half the time.
			platformBuffer[addPlatformCount] = GetParkGroundFromPool();
			platformBuffer[addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, parkGroundSliceMaster.transform.position.z);	
			
			if (addedDoubleBoostBefore)
			{
				if (UnityEngine.Random.Range(0, 10) >= 5)
				{
					Vector3 firePos  = new Vector3(groundPos.x + 1.0f, groundPos.y + parkFireYOffset, fireMaster.transform.position.z);
					AddFire(firePos, true);
				}
			}			
		}
		else if (currentGroundSegment == (groundSegmentsLength - 1))
		{
			// this will set up the skinny guy flickering upon reaching the end of park area
			if (mysteryFrogTriggerShowChances[skinnyNumber].ShouldBeShownNow())
			{
				// The mystery trigger is moved near the park's end only when its show-chance
				// agrees; otherwise it stays where it was.
				mysterySkinnyTrigger.position = new Vector3(groundPos.x + mysteryTrigger39XOffset, groundPos.y + mysteryTrigger39YOffset, mysterySkinnyTrigger.position.z);
			}			

			platformBuffer[addPlatformCount] = GetParkGroundRHSFromPool();
			platformBuffer[addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, parkGroundSliceMaster.transform.position.z);
			
			//-- reset to next segment - time to do lakes
			segmentNextLand = segmentsAdded + UnityEngine.Random.Range(4,7);
			addingGroundSection = false;
		
			// The park ends with a boost, and lastWasParkBoost makes the next moving platform a
			// falling one at low scores.
			AddBoost(new Vector3(groundPos.x - 0.5f, groundPos.y + boostYOffset, boostMaster.transform.position.z));
			parkMode = false;
			lastWasParkBoost = true;
			
			addedParkOnceBefore = true;
			// This replaces the gap set a few lines up: 1 segment if a lake follows, otherwise 4
			// to 6, because Range(4,7) excludes 7.
			if (ShouldAddLake())
			{
				segmentNextLand = segmentsAdded + 1;
			}
			else
			{
				segmentNextLand = segmentsAdded + UnityEngine.Random.Range(4,7);
			}
			
			addingGroundSection = false;
		}
		else // inner cell that is not the last one
		{
			//-- 1st and 2nd (left/right of first) - nothing added
			if (currentGroundSegment == 1)
			{
				// nothing added
			}
			else if (currentGroundSegment == 2)
			{
				// On slice 2 nothing spawns below the medium threshold; above it, rolls 0-3 give a
				// snake, 4-7 a spider and 8-9 fire.
				if (currentScore > GlobalSettings.mediumDifficultyScore)
				{
					// hazards now only added after medium difficulty threshold met
					int randomSwitch = UnityEngine.Random.Range(0, 10);
					if (randomSwitch <= 3)
					{
						Vector3 snakePos  = new Vector3(groundPos.x, groundPos.y + snakeYOffset, snakeMaster.transform.position.z);
						AddSnake(snakePos);
						lastLandWasBlank = false;
					}	
					else if (randomSwitch <= 7)
					{
						Vector3 spiderPos  = new Vector3(groundPos.x, groundPos.y + spiderYOffset, spiderMaster.transform.position.z);
						AddSpider(spiderPos);
						lastLandWasBlank = false;
					}
					else
					{
						Vector3 firePos  = new Vector3(groundPos.x, groundPos.y + parkFireYOffset, fireMaster.transform.position.z);		
						AddFire(firePos, true);
						lastLandWasBlank = false;
					}
				}
				else
				{
					lastLandWasBlank = true;	
				}
			}
			else
			{
				// pick random baddies to add - always add relative to the first segment (which
				// players should always be able to travel to
									
				// if so add snake, spike or fire
				int randomBaddieSwitch = 0;

				// Easier modes roll over a wider range, and on top of the 0-2 case every value
				// above 7 is blank land: 2 of 10 in hard, 4 of 12 in medium and 6 of 14 in
				// beginner.
				if (currentScore > GlobalSettings.hardDifficultyScore)
				{
					randomBaddieSwitch = UnityEngine.Random.Range(0, 10);
				}	
				else if (currentScore > GlobalSettings.mediumDifficultyScore) // medium difficulty
				{
					randomBaddieSwitch = UnityEngine.Random.Range(0, 12);
				}
				else // beginner mode
				{
					randomBaddieSwitch = UnityEngine.Random.Range(0, 14);
				}
				
				//-- 20% chance baddies or blank land
				if (randomBaddieSwitch <= 2)
				{
					// maximum of 2 blank lands in a row - balance the game
					if (lastLandWasBlank)
					{
						// A roll of 0-2 after a blank slice becomes a snake, so this branch never
						// gives two blanks in a row; the 8-and-up branch below can still follow a
						// blank.
						Vector3 snakePos  = new Vector3(groundPos.x, groundPos.y + snakeYOffset, snakeMaster.transform.position.z);
						AddSnake(snakePos);
						lastLandWasBlank = false;
					}
					else
					{
						lastLandWasBlank = true;		
					}		
				}
				else if (randomBaddieSwitch <= 6)
				{
					// spider
					Vector3 spiderPos  = new Vector3(groundPos.x, groundPos.y + spiderYOffset, spiderMaster.transform.position.z);
					AddSpider(spiderPos);
					lastLandWasBlank = false;
				}		
				else if (randomBaddieSwitch <= 7)	
				{
					// fire
					Vector3 firePos  = new Vector3(groundPos.x, groundPos.y + parkFireYOffset, fireMaster.transform.position.z);		
					AddFire(firePos, true);
					lastLandWasBlank = false;
				}				
				else
				{
					lastLandWasBlank = true;
				}
			}	
				
			// add these ground slices regardless
			platformBuffer[addPlatformCount] = GetParkGroundFromPool();
			platformBuffer[addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, parkGroundSliceMaster.transform.position.z);			
		}
			
		// Shared tail for every slice: advance the buffer slot and the slice counter, and record
		// that ground was added, which blocks a chopper as the next gap piece.
		addPlatformCount++;
		currentGroundSegment++;
		lastWasGroundAdded = true;

		if (addPlatformCount >= platformBuffer.Length)
		{
			addPlatformCount = 0;	
		}	
	}
	
	private void AddLakeGround(Vector3 groundPos)
	{
		// Lake sections start with a croc; lastWasCrab is reset so the first crab roll gives a
		// crab.
		if (currentGroundSegment == 0)
		{
			lastLandWasBlank = false;
			lastWasCrab = false;
			
			platformBuffer[addPlatformCount] = GetLakeGroundLHSFromPool();
			platformBuffer[addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, lakeGroundSliceMaster.transform.position.z);

			// add croc - slightly to the right
			Vector3 crocPos  = new Vector3(groundPos.x + 0.3f, groundPos.y + crocYOffset, crocMaster.transform.position.z);
			AddCroc(crocPos);
		}
		else if (currentGroundSegment == (groundSegmentsLength - 1))
		{
			platformBuffer[addPlatformCount] = GetLakeGroundRHSFromPool();
			platformBuffer[addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, lakeGroundSliceMaster.transform.position.z);
	
			// The next land is 4 to 6 segments on, so a lake is never directly followed by land.
			// segmentLastLake starts the up-down platform window used by AddRandomMovingPlatform.
			segmentNextLand = segmentsAdded + UnityEngine.Random.Range(4,7);
			addingGroundSection = false;
			lakeMode = false;
			segmentLastLake = segmentsAdded;
		}
		else // inner cell that is not the last one
		{
			//-- 1st and 2nd (left/right of first) - nothing added
			if (currentGroundSegment == 1 || 
				currentGroundSegment == 2)
			{
				// Slices 1 and 2 and the second-to-last slice are kept clear of enemies.
				lastLandWasBlank = true;
			}
			else if (currentGroundSegment == (groundSegmentsLength - 2))
			{
				lastLandWasBlank = true;
			}
			else
			{
				// pick random baddies to add - always add relative to the first segment (which
				// players should always be able to travel to
										
				int randomBaddieSwitch = 0;
				// In hard mode the roll is 0-9, which the crab and squid branches fully cover, so
				// no lake slice is blank; medium and beginner add 2 or 4 blank values.
				if (currentScore > GlobalSettings.hardDifficultyScore)
				{
					randomBaddieSwitch = UnityEngine.Random.Range(0, 10);
				}		
				else if (currentScore > GlobalSettings.mediumDifficultyScore) // medium difficulty
				{
					randomBaddieSwitch = UnityEngine.Random.Range(0, 12);
				}
				else // beginner mode
				{
					randomBaddieSwitch = UnityEngine.Random.Range(0, 14);
				}
				

				
				if (randomBaddieSwitch <= 2)
				{
					// crab or squid
					if (!lastWasCrab)
					{
						// Rolls 0-2 alternate crab and squid through lastWasCrab, so two crabs are
						// never placed back to back; a squid from rolls 3-9 also clears the flag.
						Vector3 crabPos  = new Vector3(groundPos.x, groundPos.y + crabYOffset, crabMaster.transform.position.z);
						AddCrab(crabPos);
						lastWasCrab = true;
					}
					else
					{
						Vector3 squidPos  = new Vector3(groundPos.x, groundPos.y + squidYOffset, squidMaster.transform.position.z);
						AddSquid(squidPos);
						lastWasCrab = false;
					}	
					
					lastLandWasBlank = false;
				}		
				else if (randomBaddieSwitch <= 9)
				{
					// squid
					Vector3 squidPos  = new Vector3(groundPos.x, groundPos.y + squidYOffset, squidMaster.transform.position.z);
					AddSquid(squidPos);
					lastWasCrab = false;
					lastLandWasBlank = false;
				}		
				else
				{
					lastLandWasBlank = true;
				}
			}	
				
			// add these ground slices regardless
			platformBuffer[addPlatformCount] = GetLakeGroundFromPool();
			platformBuffer[addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, lakeGroundSliceMaster.transform.position.z);			
		}
			
		addPlatformCount++;
		currentGroundSegment++;
		lastWasGroundAdded = true;

		if (addPlatformCount >= platformBuffer.Length)
		{
			addPlatformCount = 0;	
		}	
	}	
					
	private void AddShortBuilding(Vector3 groundPos, bool hasWalkingEnemy)
	{
		if (currentGroundSegment == 0)
		{
			// 100% xeno here to add fun
			Vector3 xenoPos  = new Vector3(groundPos.x + 0.3f, groundPos.y + catYOffsetShortBuilding, catMaster.transform.position.z);
			// The first slice of a short building always gets a cat, using the short-building
			// height offset.
			AddCat(xenoPos);
			lastLandWasBlank = false;
			
			platformBuffer[addPlatformCount] = GetShortBuildingLHSFromPool();
			platformBuffer[addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, groundBuildingSliceMaster.transform.position.z);			
		}
		else if (currentGroundSegment == (groundSegmentsLength - 1))
		{
			platformBuffer[addPlatformCount] = GetShortBuildingRHSFromPool();
			platformBuffer[addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, groundBuildingSliceMaster.transform.position.z);
			
			//-- reset to next segment - time to do forest
			segmentNextLand = segmentsAdded + UnityEngine.Random.Range(4,7);

			// Unlike the tall building, the end of a short building never asks for a lake; the
			// next land is 4 to 6 segments on.
			shortBuildingMode = false;
			addingGroundSection = false;
		}
		else // inner cell that is not the last one
		{
			//-- 1st and 2nd (left/right of first) - nothing added
			if (currentGroundSegment == 1 || 
				currentGroundSegment == 2)
			{
				// nothing added
			}
			else
			{
				int randomBaddieSwitch = UnityEngine.Random.Range(0, 10);
		
				// A blank previous slice forces steam, so blank slices never come two in a row.
				// Rolls 0-5 give steam, and 6-9 give steam only when the section is 5 slices long
				// and blank otherwise.
				if (randomBaddieSwitch < 4 || lastLandWasBlank)
				{
					// steam pipe
					Vector3 steamPipePos  = new Vector3(groundPos.x, groundPos.y + steamYOffsetShortBuilding, steamMaster.transform.position.z);
					AddSteam(steamPipePos);
					lastLandWasBlank = false;
				}		
				else if (randomBaddieSwitch == 4 || randomBaddieSwitch == 5)
				{
					// steam pipe
					Vector3 steamPipePos  = new Vector3(groundPos.x, groundPos.y + steamYOffsetShortBuilding, steamMaster.transform.position.z);
					AddSteam(steamPipePos);
					lastLandWasBlank = false;
				}		
				else if (groundSegmentsLength == 5)
				{
					if (randomBaddieSwitch >= 8)
					{
						Vector3 steamPipePos  = new Vector3(groundPos.x, groundPos.y + steamYOffsetShortBuilding, steamMaster.transform.position.z);
						AddSteam(steamPipePos);
					} else
					{
						Vector3 steamPipePos  = new Vector3(groundPos.x, groundPos.y + steamYOffsetShortBuilding, steamMaster.transform.position.z);
						AddSteam(steamPipePos);
					}
					lastLandWasBlank = false;
				}							
				else
				{
					lastLandWasBlank = true;
				}
			}	
				
			// add these ground slices regardless
			platformBuffer[addPlatformCount] = GetShortBuildingFromPool();
			platformBuffer[addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, groundBuildingSliceMaster.transform.position.z);			
		}
			
		addPlatformCount++;
		currentGroundSegment++;
		lastWasGroundAdded = true;
		
		if (addPlatformCount >= platformBuffer.Length)
		{
			addPlatformCount = 0;	
		}	
	}
	
	
	private void AddBuilding(Vector3 groundPos, bool hasWalkingEnemy)
	{
		// NORMAL BLDG
		if (currentGroundSegment == 0)
		{
			// The UFO trigger is placed at this building's first slice only while the frames are
			// hidden and the chance check agrees.
			if (mysteryUfoFrames.hidden == true)
			{					
				if (mysteryFrogTriggerShowChances[xenoNumber].ShouldBeShownNow())
				{
					mysteryUfoGroupTrigger.position = new Vector3(groundPos.x, groundPos.y + mysteryTrigger42YOffset, groundPos.z);
					mysteryUfoFrames.ShowFirst();
				}
			}
			
			lastWasTallBuilding = true;
			
			// 100% xeno here to add fun
			Vector3 xenoPos  = new Vector3(groundPos.x + 0.3f, groundPos.y + catYOffset, catMaster.transform.position.z);
			AddCat(xenoPos);
			lastLandWasBlank = false;
			
			platformBuffer[addPlatformCount] = GetGroundLHSFromPool();
			platformBuffer[addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, groundBuildingSliceMaster.transform.position.z);
		}
		else if (currentGroundSegment == (groundSegmentsLength - 1))
		{
			platformBuffer[addPlatformCount] = GetGroundRHSFromPool();
			platformBuffer[addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, groundBuildingSliceMaster.transform.position.z);

			// The easy letter on the last slice is skipped while shortBuildingMode is set.
			if (!shortBuildingMode)
			{
				// add letter to last slice of building
				AddNextLetter(new Vector3(groundPos.x, groundPos.y + 3.0f, groundPos.z - 0.1f), LetterDifficulty.LETTER_EASY);
			}
			
			//-- reset to next segment - maybe a lake next
			if (ShouldAddLake())
			{
				// A lake can follow one segment on; otherwise the gap is 4 to 6.
				segmentNextLand = segmentsAdded + 1;
			}
			else
			{
				segmentNextLand = segmentsAdded + UnityEngine.Random.Range(4,7);
			}
			
			addingGroundSection = false;
		}
		else 
		{
			//-- 1st and 2nd (left/right of first) - nothing added
			if (currentGroundSegment == 1 || 
				currentGroundSegment == 2)
			{
				// nothing added
			}
			else
			{
				int randomBaddieSwitch = UnityEngine.Random.Range(0, 10);
				// Same hazard rule as the short building, using the tall-building steam offset.
				if (randomBaddieSwitch < 4 || lastLandWasBlank)
				{
					// steam pipe
					Vector3 steamPipePos  = new Vector3(groundPos.x, groundPos.y + steamYOffset, steamMaster.transform.position.z);
					AddSteam(steamPipePos);
					lastLandWasBlank = false;
				}		
				else if (randomBaddieSwitch == 4 || randomBaddieSwitch == 5)
				{
					// steam pipe
					Vector3 steamPipePos  = new Vector3(groundPos.x, groundPos.y + steamYOffset, steamMaster.transform.position.z);
					AddSteam(steamPipePos);
					lastLandWasBlank = false;
				}		
				else if (groundSegmentsLength == 5)
				{
					// steam pipe
					Vector3 steamPipePos  = new Vector3(groundPos.x, groundPos.y + steamYOffset, steamMaster.transform.position.z);
					AddSteam(steamPipePos);
					
					lastLandWasBlank = false;
				}							
				else
				{
					lastLandWasBlank = true;
				}
			}	
				
			// add these ground slices regardless
			platformBuffer[addPlatformCount] = GetGroundFromPool();
			platformBuffer[addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, groundBuildingSliceMaster.transform.position.z);			
		}
			
		addPlatformCount++;
		currentGroundSegment++;
		lastWasGroundAdded = true;

		if (addPlatformCount >= platformBuffer.Length)
		{
			addPlatformCount = 0;	
		}	
	}	
	
	/// <summary>
	/// Clears the entry-pipe state if it is set, closes the chute and ends any jump or fall.
	/// </summary>
	private void OnLand()
	{
		if (fallingDownEntryPipe)
		{
			OnLandInsideBuilding();
		}
		
		OnChuteClose();
		jumping = false;
		falling = false;
	}		
	
	private void OnLandInsideBuilding()
	{
		fallingDownEntryPipe = false;
	}
	
	
	private bool CheckCollisions()
	{
		// The player's jump state is refreshed before any check. Land is checked before obstacles,
		// and a landing returns at once, so obstacles are not checked on that call.
		thePlayerScript.UpdatePlayerJumpState(jumping);

		if (CheckLandCollision())			
			return true;
		
		if (CheckObstacleCollision())			
			return true;
		
		return false;
	}

	private bool CheckLandCollision()
	{
		// The boost-jump flag and crash state reset whenever the player reports a landing, even if
		// the hit object turns out not to be Ground and false is returned.
		if (thePlayerScript.hasLandedOnGround)
		{
				jumpTriggeredByBoost = false;

				thePlayerScript.ResetCrash();

				GameObject landObject = thePlayerScript.hitGroundObject;

				if (landObject != null)
				{
					// Only objects with a Ground component count as a landing; a null hit object
					// or one without Ground falls through to false.
					Ground localGround = landObject.GetComponent<Ground>();
					if (localGround != null)
					{
						// Marks the ground as landed on by the player, disables the cop car and
						// unlocks the player from any moving platform before OnLand runs.
						localGround.SetLanded(true, playerFrog);
		
						copCarDisabled = true;
				
						lockedToMovingPlatform = false;
		
						OnLand();
		
						return true;
					}
				}
			}
			
			return false;
		}
}
