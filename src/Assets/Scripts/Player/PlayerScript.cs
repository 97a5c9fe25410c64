/*
 * Drives the player character's shown frame, state flags, fire and polymorph effects, and sounds.
 * Callers run Initialize once, then UpdatePlayer every frame to finish timed poses, flame flicker
 * and polymorph fades. SetFrame is the single path that swaps the visible frame and derives state,
 * grounded and catching flags from it. OnTriggerEnter turns collisions into hit flags that callers
 * poll and clear, and Kill, Arrest and SharkEat end play. Textures come from GlobalSettings per
 * frog number and can be replaced by a polymorph target or recoloured by colour shifting; only one
 * of the two can be enabled at a time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerScript : MonoBehaviour
{	
	/// <summary>
	/// Cycled by the flames sequence in UpdatePlayer; element 0's material also supplies the
	/// default flame colours read in Initialize.
	/// </summary>
	public Transform[] flameFrames = new Transform[3];

	/// <summary>
	/// Each element becomes one SoundEffect; child AudioSources under an element play after it on a
	/// delay.
	/// </summary>
	public AudioSource[] catchFlySounds = new AudioSource[9];
	public AudioSource[] flapSounds = new AudioSource[3];
	public AudioSource[] deathSounds = new AudioSource[2];

	/// <summary>
	/// The order must match the Transforms passed to the frames sequence in Initialize, because
	/// SetFrame shows index (int)theFrame; e.g. FRAME_PARACHUTE is 5 and selects parachuteFrame.
	/// FRAME_NONE (10) has no Transform and hides every frame instead.
	/// </summary>
	public enum PlayerAnimation
	{
		FRAME_NORMAL,
		FRAME_JUMP,
		FRAME_SWIM,
		FRAME_FLAP,
		FRAME_PARASTART,
		FRAME_PARACHUTE,
		FRAME_PARACATCH_FLY,
		FRAME_CATCH_FLY,
		FRAME_DEAD,
		FRAME_BURNT,
		FRAME_NONE
	};

	/// <summary>
	/// Seconds the catch pose lasts before UpdatePlayer ends it; SetCatchFlyTime replaces it.
	/// </summary>
	public const float defaultCatchFlyTime = 0.2f;
	public const float defaultParastartTime = 0.15f;

	public const float flameFlickerRate = 0.1f;
	/// <summary>
	/// Starting length of onFireTimer; SetOnFire with a positive duration replaces it.
	/// </summary>
	public const float defaultOnFireWhileAliveTime = 2f;

	/// <summary>
	/// The polymorph timer is built with half of this value (0.125 s) and runs twice, once before
	/// and once after the texture swap.
	/// </summary>
	public const float polyShiftTime = 0.25f;
	public const float polyAmntNormal = 0.0f;

	/// <summary>
	/// The child source at index i starts (i+1) × 0.1 s after the main one, so three children start
	/// at 0.1, 0.2 and 0.3 s.
	/// </summary>
	public const float secondaryCatchSoundsDelay = 0.1f;
	const bool overlapCatchSounds = false;
	const bool overlapFlapSounds = false;
	const bool overlapDeathSounds = false;

	ticker flamesTimer = new ticker(flameFlickerRate);
	ticker onFireTimer = new ticker(defaultOnFireWhileAliveTime);

	/// <summary>
	/// Hit flags are set in OnTriggerEnter and stay true until ResetHits or a dedicated setter
	/// clears them, so callers poll them after the physics step.
	/// </summary>
	public bool hitSecretPipe { get; private set; }
	public bool hitFencePark { get; private set; }
	public bool hitCat { get; private set; }
	public bool hitLakePipeSuction { get; private set; }
	public bool hitShark { get; private set; }
	public bool hitSharkMouth { get; private set; }
	public bool hitSnake { get; private set; }
	public bool hitCrab { get; private set; }
	public bool hitCroc { get; private set; }
	public bool hitSpider { get; private set; }
	public bool hitSquid { get; private set; }
	public bool hitFire { get; set; }
	public bool hitCop { get; private set; }
	public bool hitChopper { get; private set; }
	public bool hitBullet { get; private set; }
	public bool hitFence { get; private set; }
	public bool hitWall { get; private set; }
	public bool hitLetter { get; private set; }
	public bool hitSpear { get; private set; }
	public bool hitScorpion { get; private set; }
	public bool hitEel { get; private set; }
	public bool hasLandedOnMovingPlatform { get; private set; }
	public bool hasLandedOnGround { get; set; }
	public bool hasLandedOnTurtle { get; private set; }
	public bool isOnRafter { get; private set; }
	public bool wasEatenByShark { get; private set; }
	public bool wasEatenBySharkWhileGrounded { get; private set; }
	public bool wasEatenBySharkWhileOnWall { get; private set; }
	public bool hitSharkMouthClosed { get; private set; }
	/// <summary>
	/// True only while alive and jumping, parachuting, paracatching or riding a rafter.
	/// </summary>
	public bool isMoving
	{
		get 
		{
			return isAlive && (isJumping || isParachuting || isOnRafter); 
		}
	}
	/// <summary>
	/// Set only by OnLand while alive; cleared when SetFrame shows a jump, flap, parachute-start,
	/// parachute or paracatch frame.
	/// </summary>
	public bool isGrounded { get; private set; }
	public bool isAirbourne
	{
		get
		{
			return !isGrounded;
		}
	}
	public bool isSitting
	{
		get {return state==State.Normal;}
	}
	public bool isJumping
	{
		get {return state==State.Jumping;}
	}
	public bool isParachuting
	{
		// Also true while Paracatching.
		get {return (state==State.Parachuting || state==State.Paracatching);}
	}
	public bool isCatching { get; private set; }
	public bool isNotCatching
	{
		get{return !isCatching;}
	}
	public bool isParacatching
	{
		get {return state==State.Paracatching;}
	}
	public bool isAlive
	{
		// Arrested counts as not alive even though isDead stays false.
		get {return state!=State.Dead && state != State.Arrested;}
	}
	public bool isDead
	{
		get {return state==State.Dead;}
	}
	public bool isArrested
	{
		get { return state == State.Arrested; }
	}
	public bool isStartingToParachute { get; private set; }
	public bool isNotStartingToParachute
	{
		get{ return !isStartingToParachute;}
	}
	bool inPolyMorph
	{
		get { return polyState != PolyState.Inactive; }
	}

	/// <summary>
	/// Set by the GemCollect trigger; ResetHits leaves it untouched.
	/// </summary>
	public bool hitGemCollect;
		
	/// <summary>
	/// Normal through Catching are derived in SetFrame from the frame shown; Dead and Arrested are
	/// set directly by Kill and Arrest.
	/// </summary>
	public enum State
	{
		Normal, Jumping, Parachuting, Paracatching, Catching, Dead, Arrested
	};

	/// <summary>
	/// PolyShiftTo arms StartShifting; UpdatePlayer then steps through Shifting and Setting back to
	/// Inactive.
	/// </summary>
	enum PolyState
	{
		Inactive, StartShifting, Shifting, Setting
	};
		
	public Transform normalFrame;
	public Transform jumpFrame;
	public Transform swimFrame;
	public Transform flapFrame;
	public Transform parastartFrame;
	public Transform parachuteFrame;
	public Transform paracatchFrame;
	public Transform catchFlyFrame;
	public Transform deadFrame;
	public Transform burntFrame;
	public Transform flameFramesGroup;

	public Material polyNormalMaterial;
	public Material polySwimMaterial;
	public Material polyFlapMaterial;
	public Material polyJumpMaterial;
	public Material polyParastartMaterial;
	public Material polyParachuteMaterial;
	public Material polyParacatchMaterial;
	public Material polyCatchMaterial;
	public Material polyDeadMaterial;
	public Material polyBurntMaterial;

	public Material rgbNormalMaterial;
	public Material rgbSwimMaterial;
	public Material rgbFlapMaterial;
	public Material rgbJumpMaterial;
	public Material rgbParastartMaterial;
	public Material rgbParachuteMaterial;
	public Material rgbParacatchMaterial;
	public Material rgbCatchMaterial;
	public Material rgbDeadMaterial;
	public Material rgbBurntMaterial;
		
	PlayerAnimation currentFrame;
	/// <summary>
	/// Holds the frame last replaced, or a request deferred while a catch or parachute-start pose
	/// was showing.
	/// </summary>
	PlayerAnimation prevFrame;

	sequence frames;

	public State state;
	
	bool onFire;
	sequence flames;
	float flamesStartingPos;
	/// <summary>
	/// Defaults captured in Initialize and written back by SetTexturesTo for frogs without custom
	/// flame colours.
	/// </summary>
	Color defaultFlameInnerColor;
	Color defaultFlameOuterColor;
	Color defaultFlameOutlineColor;
	Color defaultBurntColor;

	float catchFlyTimer;
	float catchFlyTime;
	/// <summary>
	/// Raised in OnEatFly and consumed by HasCaughtFly.
	/// </summary>
	public bool caughtFly;
	/// <summary>
	/// When true, OnLand keeps the paracatch frame instead of forcing the ground catch frame.
	/// </summary>
	bool holdParacatch;

	float parastartTimer;
	float parastartTime;
	
	/// <summary>
	/// Initialize registers only FRAME_CATCH_FLY, FRAME_FLAP and FRAME_DEAD; the sound methods
	/// index it directly, so any other key throws KeyNotFoundException.
	/// </summary>
	Dictionary<PlayerAnimation, SoundEffectType> soundEffects;
	
	/// <summary>
	/// Row 0 holds polymorph materials and row 1 colour-shift materials; both rows and allRenderers
	/// list the same nine frames, without swim, in the same order, so row entry i belongs to
	/// renderer i.
	/// </summary>
	Material[][] allMaterials;
	Renderer[] allRenderers;
	
	/// <summary>
	/// Set by SetImmunity and cleared by TakeLife unless the immunity is permanent; HasLife returns
	/// false while it is unset.
	/// </summary>
	bool hasLife;
	
	Immunity immunity;

	PolyState polyState;
	ticker polyMorphTimer;
	/// <summary>
	/// EnablePolyMode and EnableColorShifting each refuse while the other mode is on, so usingPoly
	/// and usingColorShift are never both set through them.
	/// </summary>
	bool usingPoly;
	int polyNum;

	FrogColorShiftData colorShiftData;
	bool usingColorShift;
	
	// TRIGGER CONTACTS - set in OnTriggerEnter
	public GameObject hitCatObject;
	public GameObject hitLakePipeSuctionObject;
	public GameObject hitSharkMouthObject;
	public GameObject hitLetterObject;
	public GameObject hitGroundObject;
	public GameObject hitRafterObject;
	public GameObject hitPipeObject;
	public GameObject hitGemObject;

	/// <summary>
	/// The last trigger that counted as a hit; re-entering it is ignored until OnLand clears it, so
	/// overlapping colliders of one hazard register once.
	/// </summary>
	GameObject lastDeadlyHit;
	/// <summary>
	/// While true, Fire triggers pass without burning the player.
	/// </summary>
	bool gamePlayIsJumpingState;

	/// <summary>
	/// Whether the polymorph target has these frames; HideLostFrames substitutes a frame when one
	/// is missing.
	/// </summary>
	bool hasFlapFrame;
	bool hasSwimFrame;
	bool hasParastartFrame;

	/// <summary>
	/// Must run before any other method, since the frame sequences, material table, renderer list
	/// and sound table are built here. The default colours are read before the closing SetFrames
	/// call because SetTexturesTo overwrites them, possibly with a frog's custom colours.
	/// </summary>
	public void Initialize()
	{
		// initialize sequences
		frames = new sequence(normalFrame, jumpFrame, swimFrame, flapFrame, parastartFrame, parachuteFrame, paracatchFrame, catchFlyFrame, deadFrame, burntFrame);

		flames = new sequence(true, flameFrames);
		
		flamesStartingPos = flameFramesGroup.localPosition.x;
		
		// set up materials for special rendering
		allMaterials = new Material[2][];
		
		allMaterials[0] = new Material[]{
			polyNormalMaterial,
			polyJumpMaterial,
			polyFlapMaterial,
			polyParastartMaterial,
			polyParachuteMaterial,
			polyParacatchMaterial,
			polyCatchMaterial,
			polyDeadMaterial,
			polyBurntMaterial
		};
		
		allMaterials[1] = new Material[]{
			rgbNormalMaterial,
			rgbJumpMaterial,
			rgbFlapMaterial,
			rgbParastartMaterial,
			rgbParachuteMaterial,
			rgbParacatchMaterial,
			rgbCatchMaterial,
			rgbDeadMaterial,
			rgbBurntMaterial
		};
		
		// set up renderers for special rendering
		allRenderers = new Renderer[]
		{
			normalFrame.GetComponent<Renderer>(),
			jumpFrame.GetComponent<Renderer>(),
			flapFrame.GetComponent<Renderer>(),
			parastartFrame.GetComponent<Renderer>(),
			parachuteFrame.GetComponent<Renderer>(),
			paracatchFrame.GetComponent<Renderer>(),
			catchFlyFrame.GetComponent<Renderer>(),
			deadFrame.GetComponent<Renderer>(),
			burntFrame.GetComponent<Renderer>()
		};

		// Channels R, G and B hold outline, outer and inner flame colours, the same mapping
		// SetTexturesTo writes back.
		defaultFlameOutlineColor = flameFrames[0].GetComponent<Renderer>().material.GetColor("_ColorR");
		defaultFlameOuterColor = flameFrames[0].GetComponent<Renderer>().material.GetColor("_ColorG");
		defaultFlameInnerColor = flameFrames[0].GetComponent<Renderer>().material.GetColor("_ColorB");
		defaultBurntColor = burntFrame.GetComponent<Renderer>().material.GetColor("_Color");
		
		catchFlyTime = defaultCatchFlyTime;
		parastartTime = defaultParastartTime;
		
		// set up sound effects
		soundEffects = new Dictionary<PlayerAnimation, SoundEffectType>();

		// Catch sounds start at index 0, flap has no current sound until SetSoundNumber picks one,
		// and only the death sound may play once the player is no longer alive.
		soundEffects.Add(PlayerAnimation.FRAME_CATCH_FLY, new SoundEffectType(0, false, catchFlySounds));
		soundEffects.Add(PlayerAnimation.FRAME_FLAP, new SoundEffectType(null, false, flapSounds, flapSoundsData));
		soundEffects.Add(PlayerAnimation.FRAME_DEAD, new SoundEffectType(0, true, deathSounds));

		SetFrames();
	}

	/// <summary>
	/// Index 3 cannot replay within 1000 ms, and indices 2, 4 and 5 get a duplicate AudioSource for
	/// overlap. Entries past the number of flap sources are never read; sources past the entries
	/// log a warning and get no delay or overlap.
	/// </summary>
	static SoundData[] flapSoundsData = new SoundData[]
	{
		new SoundData(null, false),
		new SoundData(null, false),
		new SoundData(null, true),
		new SoundData(1.0f, false),
		new SoundData(null, true),
		new SoundData(null, true),
	};

	/// <summary>
	/// Holds the variants for one animation and which index plays; a null current index makes play
	/// requests silent or fall back.
	/// </summary>
	class SoundEffectType
	{
		SoundEffect[] soundEffects;
		int? currentNumber;
		int? currentAlternateNumber;
		bool canPlayIfPlayerIsDead;

		public SoundEffectType(int? startingNumber, bool canPlayAfterDeath, AudioSource[] audioSources, SoundData[] audioData = null)
		{
			// Null or empty data gives every effect no repeat delay and no overlap.
			bool usingData = (audioData != null && audioData.Length > 0);

			soundEffects = new SoundEffect[audioSources.Length];
			for (int i = 0; i < soundEffects.Length; i++)
			{
				float? repeatDelay = null;
				bool allowOverlap = false;

				if (usingData)
				{
					if (i < audioData.Length)
					{
						repeatDelay = audioData[i].MinRepeatDelay;
						allowOverlap = audioData[i].AllowRepeatOverlap;
					}
					else
					{
						Debug.LogWarning(
							string.Format(
								"PlayerScript Warning: no Audio Repeat Delay specified for flap sound number {0} (only delays 0 to {1} are specified) - please add another audio delay to the array audioDelays at the top of PlayerScript. Defaulting to delay of 0f)",
								i,
								audioData.Length - 1));
					}
				}

				soundEffects[i] = new SoundEffect(audioSources[i], repeatDelay, allowOverlap);
			}

			currentNumber = startingNumber;
			canPlayIfPlayerIsDead = canPlayAfterDeath;
		}

		public void SetCurrent(int? newCurrentNumber)
		{
			currentNumber = newCurrentNumber;
		}

		public void SetCurrentAlternate(int? newCurrentAlternateNumber)
		{
			currentAlternateNumber = newCurrentAlternateNumber;
		}

		/// <summary>
		/// Plays only if the player is alive or the type was built to play after death.
		/// </summary>
		public void TryPlayCurrent(bool playerIsAlive)
		{
			if (canPlayIfPlayerIsDead || playerIsAlive)
			{
				if (currentNumber.HasValue)
					soundEffects[currentNumber.Value].TryPlay();
			}
		}

		/// <summary>
		/// With no alternate set it plays the current index instead.
		/// </summary>
		public void TryPlayCurrentAlternate(bool playerIsAlive)
		{
			if (canPlayIfPlayerIsDead || playerIsAlive)
			{
				if (currentAlternateNumber.HasValue)
					soundEffects[currentAlternateNumber.Value].TryPlay();
				else
					TryPlayCurrent(playerIsAlive);
			}
		}

		/// <summary>
		/// Stops the current and alternate effects whether or not the player is alive; other
		/// indices keep playing.
		/// </summary>
		public void TryStopAll()
		{
			if (currentNumber.HasValue)
				soundEffects[currentNumber.Value].TryStop();
			if (currentAlternateNumber.HasValue)
				soundEffects[currentAlternateNumber.Value].TryStop();
		}
	}

	/// <summary>
	/// Wraps one AudioSource, an optional duplicate used in turn so a new play does not cut off the
	/// previous one, delayed child sources, and a minimum gap between plays.
	/// </summary>
	class SoundEffect
	{
		AudioSource player01;
		AudioSource player02;

		AudioSource[] secondaryPlayers;
		bool hasSecondaryPlayers;

		bool playerSwitch;
		readonly bool allowOverlap;

		DateTime? timeOfLastPlay;
		double repeatDelay;
		bool hasRepeatDelay;

		public SoundEffect(AudioSource audioSource, float? minRepeatTime, bool overlapAllowed)
		{
			player01 = audioSource;
			// The duplicate exists only when overlap is allowed, and TryStop touches player02 only
			// under the same condition.
			if (overlapAllowed)
				player02 = HelpUnity.Duplicate(audioSource.transform).GetComponent<AudioSource>();

			timeOfLastPlay = null;
			playerSwitch = true;

			allowOverlap = overlapAllowed;

			hasRepeatDelay = (minRepeatTime.HasValue && minRepeatTime.Value > 0);
			// Seconds become whole milliseconds: 1.0 gives 1000. Null or non-positive input
			// disables the gap.
			repeatDelay = hasRepeatDelay ? (int)(minRepeatTime.Value * 1000) : 0;

			hasSecondaryPlayers = false;
			secondaryPlayers = null;

			// Each child carrying an AudioSource becomes a secondary player in child order, so its
			// delay grows with its index.
			Transform[] children = HelpUnity.GetChildren(audioSource.transform);
			if (children != null && children.Length > 0)
			{
				List<AudioSource> audioSources = new List<AudioSource>();
				for (int i = 0; i < children.Length; i++)
				{
					AudioSource aS = children[i].transform.GetComponent<AudioSource>();
					if (aS != null)
					{
						audioSources.Add(aS);
					}
				}

				if (audioSources.Count > 0)
				{
					hasSecondaryPlayers = true;
					secondaryPlayers = new AudioSource[audioSources.Count];

					for (int i = 0; i < audioSources.Count; i++)
					{
						secondaryPlayers[i] = audioSources[i];
					}	
				}
			}
		}

		AudioSource currentPlayer
		{
			get
			{
				return playerSwitch ? player01 : player02;
			}
		}

		/// <summary>
		/// Skips playing while fewer than repeatDelay ms have passed since the last recorded play.
		/// DateTime.UtcNow is wall-clock time, so the gap ignores Time.timeScale.
		/// </summary>
		public void TryPlay()
		{
			bool letPlay = true;

			if (timeOfLastPlay.HasValue && hasRepeatDelay)
			{
				TimeSpan timeSpanSincePrevious = DateTime.UtcNow - timeOfLastPlay.Value;
				if (timeSpanSincePrevious.TotalMilliseconds < repeatDelay)
					letPlay = false;
			}

			if (letPlay)
				Play();
		}

		public void TryStop()
		{
			if (player01.isPlaying)
				player01.Stop();
			if (allowOverlap)
			{
				if (player02.isPlaying)
					player02.Stop();
			}
			if (hasSecondaryPlayers)
			{
				for (int i = 0; i < secondaryPlayers.Length; i++)
				{
					if (secondaryPlayers[i].isPlaying)
						secondaryPlayers[i].Stop();
				}
			}

			// Forgetting the last play lets a stopped sound start again at once.
			if (hasRepeatDelay)
				timeOfLastPlay = null;
		}

		void Play()
		{
			// playerSwitch starts true and flips before playing, so with overlap the first play
			// uses the duplicate, the next uses player01, and so on alternately.
			if (allowOverlap)
				playerSwitch = !playerSwitch; // only switch player if using pool of 2 AudioSources

			currentPlayer.Play();

			if (hasSecondaryPlayers)
			{
				for (int i = 0; i < secondaryPlayers.Length; i++)
				{
					secondaryPlayers[i].PlayDelayed((secondaryCatchSoundsDelay*(i+1)));
				}
			}

			// Recorded only when a gap applies, the only case in which TryPlay reads it.
			if (hasRepeatDelay)
				timeOfLastPlay = DateTime.UtcNow;
		}
	}

	struct SoundData
	{
		/// <summary>
		/// Null means no minimum gap between plays.
		/// </summary>
		public readonly float? MinRepeatDelay;
		public readonly bool AllowRepeatOverlap;

		public SoundData(float? minRepeatDelay, bool allowRepeatOverlap)
		{
			MinRepeatDelay = minRepeatDelay;
			AllowRepeatOverlap = allowRepeatOverlap;
		}
	}

	/// <summary>
	/// Null silences the type; a number must be a valid index into that type's sources, or the next
	/// play throws.
	/// </summary>
	public void SetSoundNumber( PlayerAnimation soundType, int? newSoundNumber )
	{
		soundEffects[soundType].SetCurrent(newSoundNumber);
	}

	public void SetAlternateSoundNumber(PlayerAnimation soundType, int? newAlternateSoundNumber)
	{
		soundEffects[soundType].SetCurrentAlternate(newAlternateSoundNumber);
	}

	public void SetCatchFlyTime(float newCatchFlyTime)
	{
		catchFlyTime = newCatchFlyTime;
	}

	public void SetHoldParacatch(bool shouldHoldParacatchFrame)
	{
		holdParacatch = shouldHoldParacatchFrame;
	}

	/// <summary>
	/// Call once per frame after Initialize. Timers add Time.smoothDeltaTime, so the default 0.2 s
	/// catch ends on the first frame where the sum exceeds 0.2, about a dozen frames at 60 fps.
	/// </summary>
	public void UpdatePlayer()
	{
		if (isCatching)
		{
			catchFlyTimer += Time.smoothDeltaTime;
			if (catchFlyTimer > catchFlyTime)
			{
				isCatching = false;
				catchFlyTimer = 0f;
				// Forced because SetFrame defers unforced non-catch frames while a catch pose is
				// up.
				SetFrame( isAirbourne? PlayerAnimation.FRAME_JUMP : PlayerAnimation.FRAME_NORMAL, true );
			}
		}

		if (isStartingToParachute)
		{
			parastartTimer += Time.smoothDeltaTime;
			if (parastartTimer > parastartTime)
			{
				isStartingToParachute = false;
				parastartTimer = 0f;

				// If a fly was caught during the parachute start, the catch pose stays and its own
				// timer ends it later.
				if (isNotCatching)
					SetFrame( isAirbourne? PlayerAnimation.FRAME_PARACHUTE : PlayerAnimation.FRAME_NORMAL, true );
			}
		}
		
		if (onFire)
		{
			if (flamesTimer.tick)
				flames.ShowNext();
			
			// Only a living player's flames go out on the timer; after death they keep flickering.
			if (isAlive)
			{
				if (onFireTimer.tick)
					SetOffFire();
			}
		}

		// StartShifting sets _Amnt to 1 and restarts the 0.125 s timer. Once polyMorphTimer.tick
		// reports true, SetFrames loads polyNum's textures; on the next tick, _Amnt returns to
		// polyAmntNormal. The swap therefore falls midway through the effect.
		if (inPolyMorph)
		{
			switch (polyState)
			{
				case PolyState.StartShifting:
					SetPolyAmmount(1f);
					polyMorphTimer.Reset();
					polyState = PolyState.Shifting;
					break;
					
				case PolyState.Shifting:
					if (polyMorphTimer.tick)
					{
						SetFrames();
						polyState = PolyState.Setting;
					}
					break;
					
				case PolyState.Setting:
					if (polyMorphTimer.tick)
					{
						SetPolyAmmount(polyAmntNormal);
						polyState = PolyState.Inactive;
					}
					break;
			}
		}
	}

	public void UpdatePlayerJumpState(bool gameplayJumpState)
	{
		gamePlayIsJumpingState = gameplayJumpState;
	}

	/// <summary>
	/// Type None makes HasLife return false even if hasLife is still set.
	/// </summary>
	public void SetNoImmunity()
	{
		immunity = new Immunity(AttackType.None, false);
	}

	public void SetImmunity(Immunity immunity)
	{
		this.hasLife = true;

		this.immunity = immunity;
	}

	public bool IsCrocProof()
	{
		return immunity.type == AttackType.Croc;
	}

	/// <summary>
	/// Returns true when the current immunity absorbs this attack. For example, Projectile immunity
	/// covers Projectile, Bullet and Spear, and NotFence covers everything except both fence types.
	/// An immunity type without its own case matches only the identical attack type.
	/// </summary>
	public bool HasLife( AttackType attackType )
	{
		if (hasLife)
		{
			switch( immunity.type )
			{
				case AttackType.None:
					return false;
				
				case AttackType.All:
					return true;
				
				case AttackType.Fence:
					return (attackType == AttackType.Fence || attackType == AttackType.FencePark);
				
				case AttackType.NotFence:
					return (attackType != AttackType.Fence && attackType != AttackType.FencePark);

				case AttackType.Fish:					
					return (attackType == AttackType.Shark || attackType == AttackType.SharkMouth);
				
				case AttackType.Shark:	
					return (attackType == AttackType.Shark || attackType == AttackType.SharkMouth);

				case AttackType.Projectile:
					return (attackType == AttackType.Projectile || attackType == AttackType.Bullet || attackType == AttackType.Spear);
				
				case AttackType.Vehicle:
					return (attackType == AttackType.Vehicle || attackType == AttackType.Chopper);
				
				case AttackType.Fire:
					return (attackType == AttackType.Fire);
						
				case AttackType.Creature:
					// Creature immunity also matches AttackType.None.
					return (attackType == AttackType.None ||
						attackType == AttackType.Cat ||
						attackType == AttackType.Crab ||
						attackType == AttackType.Croc ||
						attackType == AttackType.Shark ||
						attackType == AttackType.SharkMouth ||
						attackType == AttackType.Snake ||
						attackType == AttackType.Spider ||
						attackType == AttackType.Squid ||
						attackType == AttackType.Snake ||
						attackType == AttackType.Scorpion ||
						attackType == AttackType.Eel);
					
				default:
					return (attackType == immunity.type);
			}
		}
		else
		{
			return false;
		}
	}
	
	public void TakeLife()
	{
		// A permanent immunity survives hits; otherwise HasLife stays false until SetImmunity runs
		// again.
		if (!immunity.permanent)
			hasLife = false;
	}
		
	/// <summary>
	/// A polymorphed player reverts to the real frog first, so the death frame shows its textures.
	/// Cat, croc and shark deaths hide all frames, fire shows the burnt frame with flames, and
	/// other types show FRAME_DEAD. Setting Dead afterwards makes SetFrame refuse later non-death
	/// frames.
	/// </summary>
	public void Kill(AttackType deathType)
	{
		if (usingPoly)
		{
			polyNum = GlobalSettings.GetCurrentFrog();
			SetPolyAmmount(polyAmntNormal);
			SetFrames();
		}

		PlayerAnimation deathFrame = PlayerAnimation.FRAME_DEAD;
		switch (deathType)
		{
			case AttackType.Cat:
				deathFrame = PlayerAnimation.FRAME_NONE;
				break;
				
			case AttackType.Croc:
				deathFrame = PlayerAnimation.FRAME_NONE;
				break;
				
			case AttackType.Shark:
			case AttackType.SharkMouth:	
				
				wasEatenByShark = true;
				
				if (hitSharkMouthObject == null)
					Debug.LogError( HelpProof.ErrorNull(hitSharkMouthObject, "sharkMouthObject", this.gameObject.name) );
				else
				{
					// ParkShark is looked up on the mouth's grandparent, then on its
					// great-grandparent; a closed mouth is opened and recorded in
					// hitSharkMouthClosed.
					ParkShark pS = hitSharkMouthObject.transform.parent.parent.GetComponent<ParkShark>();
					if (pS == null) // second attempt to find ParkShark script
						pS = hitSharkMouthObject.transform.parent.parent.parent.GetComponent<ParkShark>();

					if (pS == null)
						Debug.LogError( HelpProof.ErrorNull(hitSharkMouthObject, "sharkMouthObject's SharkScript", this.gameObject.name) );
					else
					{
						if (pS.mouthClosed)
						{    
							hitSharkMouthClosed = true;
							pS.OpenMouth();
						}
					}
				}
				
				deathFrame = PlayerAnimation.FRAME_NONE;
				
				if (isGrounded)
				{
					wasEatenBySharkWhileGrounded = true;
						
					// frogs above this height are treated as being on the wall rather than in the water
					if (transform.position.y > ParkShark.groundRange)
						wasEatenBySharkWhileOnWall = true;
				}

				break;
				
			case AttackType.Fire:
				
				deathFrame = PlayerAnimation.FRAME_BURNT;
				
				SetOnFire();
				
				break;
		}
			
		SetFrame(deathFrame, true); // switch to deathFrame, where deathFrame is defined by the deathtype (eg fire, cat, croc), or is normal FRAME_DEAD

		state = State.Dead;	
		
		soundEffects[ PlayerAnimation.FRAME_FLAP ].TryStopAll();
		soundEffects[ PlayerAnimation.FRAME_CATCH_FLY ].TryStopAll();
	}

	public void SetOnFire()
	{
		SetOnFire(0f, Vector2.zero);
	}
	
	/// <summary>
	/// The flame group moves left of its starting x by offset.x, and its y is set to offset.y; a
	/// start x of 0.5 with offset (0.1, 0.2) gives (0.4, 0.2). With no positive duration the timer
	/// restarts at its existing length.
	/// </summary>
	public void SetOnFire(float onFireDuration, Vector2 flamesOffset)
	{
		onFire = true;
		flames.Show();
		HelpUnity.SetXY(flameFramesGroup, (flamesStartingPos - flamesOffset.x), flamesOffset.y, true);

		if (onFireDuration > 0f)
			onFireTimer.SetLength(onFireDuration, true);
		else
			onFireTimer.Reset();
	}
	
	public void SetOffFire()
	{
		onFire = false;
		flames.Hide();
	}
	
	/// <summary>
	/// Arrested leaves isDead false, so SetFrame still accepts later frames.
	/// </summary>
	public void Arrest()
	{
		SetFrame(PlayerAnimation.FRAME_NONE, true);
		state = State.Arrested;
	}
	
	/// <summary>
	/// Only hides frames; the state is unchanged.
	/// </summary>
	public void SharkEat()
	{
		SetFrame(PlayerAnimation.FRAME_NONE, true);
	}
	
	/// <summary>
	/// Read-once: true once per caught fly.
	/// </summary>
	public bool HasCaughtFly()
	{
		if (caughtFly)
		{
			caughtFly = false;
			return true;
		}
		else
			return false;
	}
	
	/// <summary>
	/// Airborne poses pick the paracatch frame and the alternate catch sound, and other poses pick
	/// the ground catch frame. The unforced SetFrame still applies because catch frames are never
	/// deferred. Resetting catchFlyTimer restarts the pose length for each fly.
	/// </summary>
	void OnEatFly( GameObject theFly )
	{
		Helpers.HideItem(theFly.transform);

		Fly fScript = theFly.GetComponent<Fly>();
		fScript.DisableMagnet();

		bool alt = (currentFrame == PlayerAnimation.FRAME_PARACHUTE || currentFrame == PlayerAnimation.FRAME_PARACATCH_FLY || currentFrame == PlayerAnimation.FRAME_PARASTART || currentFrame == PlayerAnimation.FRAME_FLAP);

		PlayerAnimation fly = alt ? PlayerAnimation.FRAME_PARACATCH_FLY : PlayerAnimation.FRAME_CATCH_FLY;
		SetFrame(fly);

		caughtFly = true;

		if (GlobalSettings.soundEnabled)	
		{
				if (alt) 
					PlayAlternateSound(PlayerAnimation.FRAME_CATCH_FLY);
				else
					PlaySound(PlayerAnimation.FRAME_CATCH_FLY);
		}

		catchFlyTimer = 0f;

		if (usingColorShift)
			ColorShift();  // re-set colors, since they shift on catch fly or on dead, but what better color than the next regular one...
	}
	
	// to refresh frames
	public void UpdateFramesToCurrentFrog()
	{
		// Loads the real current frog's textures, ignoring any polymorph target or alternate set.
		int current = GlobalSettings.GetCurrentFrog();
		string frogIndex = current.ToString();
		
		SetTexturesTo(frogIndex, current);
	}

	public void FlagLostFrames(bool hasFlapFrame, bool hasSwimFrame, bool hasParastartFrame)
	{
		this.hasFlapFrame = hasFlapFrame;
		this.hasSwimFrame = hasSwimFrame;
		this.hasParastartFrame = hasParastartFrame;
	}

	// just use these to hide frames that don't exist in the polymorphed-into class...
	void HideLostFrames()
	{
		// Replacements are forced so that a deferral cannot keep the missing frame showing.
		switch (currentFrame)
		{
			case PlayerAnimation.FRAME_FLAP:
				if (!hasFlapFrame)
				{
					Debug.Log("PLSC: DEBUG: After shapeshift, hiding extra flap frame for new character without this frame");
					SetFrame(PlayerAnimation.FRAME_PARACHUTE, true);
				}
				break;

			case PlayerAnimation.FRAME_SWIM:
				if (!hasSwimFrame)
				{
					Debug.Log("PLSC: DEBUG: After shapeshift, hiding extra swim frame for new character without this frame");
					SetFrame(PlayerAnimation.FRAME_NORMAL, true);
				}
				break;

			case PlayerAnimation.FRAME_PARASTART:
				if (!hasParastartFrame)
				{
					Debug.Log("PLSC: DEBUG: After shapeshift, hiding extra parachute-start frame for new character without this frame");
					SetFrame(PlayerAnimation.FRAME_PARACHUTE, true);
				}
				break;
		}
	}

	/// <summary>
	/// If the displayed frog has no alternate set, the textures stay as they are.
	/// </summary>
	public void SwitchToGenericFrame()
	{
		SetFrames(true);
	}

	public void ResetTexturesToStarting()
	{
		SetTexturesTo("0", 0);
	}

	/// <summary>
	/// Loads textures for the displayed frog, which is polyNum while polymorphing and the current
	/// frog otherwise, then checks the polymorph result.
	/// </summary>
	void SetFrames(bool alternate = false)
	{
		int frogNum = GetCurrentlyDisplayedFrogNum();		
		string frogIndex = GetFrogIndex(frogNum, alternate);

		if (frogIndex != null)
		{
			SetTexturesTo(frogIndex, frogNum);
		}

		if (usingPoly)
		{
			// A null stand texture after shifting to another frog counts as a failed load: polyNum
			// falls back to the current frog and SetFrames runs again. That call cannot repeat
			// this branch because polyNum then equals the current frog.
			if (polyNum != GlobalSettings.GetCurrentFrog() && normalFrame.GetComponent<Renderer>().material.mainTexture == null)
			{
				int currentFrogNum = GlobalSettings.GetCurrentFrog();

				Debug.LogError(string.Format("Attempted to polymorph into character {0} but recieved null textures - compensating by using textures for current character (number {1}) instead", frogIndex, currentFrogNum));

				polyNum = currentFrogNum;
				SetFrames();
			}

			HideLostFrames();
		}
	}

	/// <summary>
	/// Frog 3 gives "3"; alternate mode returns GlobalSettings' alternate string, where null means
	/// none and skips the texture load.
	/// </summary>
	string GetFrogIndex(int frogNum, bool alternate)
	{
		string frogIndex;

		if (alternate)
		{
			string alt = GlobalSettings.GetCurrentFrogAlt(frogNum);
			if (alt == null)
				return null;
			else
				frogIndex = alt;
		}
		else
			frogIndex = frogNum.ToString();
		return frogIndex;
	}

	int GetCurrentlyDisplayedFrogNum()
	{
		return usingPoly ? polyNum : GlobalSettings.GetCurrentFrog();
	}

	/// <summary>
	/// Textures go to sharedMaterial, so every renderer sharing those materials changes too. Flap,
	/// parachute-start and swim textures are replaced only when the frog has those frames;
	/// otherwise the previous texture stays. The burnt frame reuses the DEAD texture and differs by
	/// tint.
	/// </summary>
	void SetTexturesTo(string frogIndex, int frogNumber)
	{		
		normalFrame.GetComponent<Renderer>().sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_STAND", frogIndex);
		jumpFrame.GetComponent<Renderer>().sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_JUMP", frogIndex);
		parachuteFrame.GetComponent<Renderer>().sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_PARACHUTE", frogIndex);
		paracatchFrame.GetComponent<Renderer>().sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_PARACATCH", frogIndex);
		catchFlyFrame.GetComponent<Renderer>().sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_CATCH", frogIndex);
		deadFrame.GetComponent<Renderer>().sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("DEAD", frogIndex);
		burntFrame.GetComponent<Renderer>().sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("DEAD", frogIndex);
		
		if (GlobalSettings.DoesFrogFlap(frogNumber))
			flapFrame.GetComponent<Renderer>().sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_PARAFLAP", frogIndex);

		if (GlobalSettings.DoesFrogParachuteTransition(frogNumber))
			parastartFrame.GetComponent<Renderer>().sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_PARASTART", frogIndex);

		if (GlobalSettings.DoesFrogSwim(frogNumber))
			swimFrame.GetComponent<Renderer>().sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_SWIM", frogIndex);
		
		Color innerColor;
		Color outerColor;
		Color outlineColor;
		Color burntColor;
		
		if (GlobalSettings.FrogHasAltFlameColors(frogNumber, out innerColor, out outerColor, out outlineColor, out burntColor))
		{
			// apply custom flames
		}
		else
		{
			innerColor = defaultFlameInnerColor;
			outerColor = defaultFlameOuterColor;
			outlineColor = defaultFlameOutlineColor;
			burntColor = defaultBurntColor;
		}
		
		// Flame colours go to each flame frame's own material instance.
		for(int i = 0; i < flameFrames.Length; ++i)
		{
			flameFrames[i].GetComponent<Renderer>().material.SetColor("_ColorR", outlineColor);
			flameFrames[i].GetComponent<Renderer>().material.SetColor("_ColorG", outerColor);
			flameFrames[i].GetComponent<Renderer>().material.SetColor("_ColorB", innerColor);
		}
		
		burntFrame.GetComponent<Renderer>().material.SetColor("_Color", burntColor);
	}


	public void SetFrame(PlayerAnimation theFrame)
	{
		SetFrame(theFrame, false);
	}

	/// <summary>
	/// Central frame switch. A dead player accepts only dead, burnt or hidden frames. While a
	/// catch, paracatch or parachute-start frame is showing, an unforced request for any non-catch
	/// frame is stored in prevFrame and dropped. Otherwise a request for the frame already shown
	/// does nothing, even when forced.
	/// </summary>
	public void SetFrame(PlayerAnimation theFrame, bool forceFrame)
	{
		if (isDead) //occurs while in shark if gemMonitor time change, to normal or parachute
		{
			if (theFrame == PlayerAnimation.FRAME_DEAD || theFrame == PlayerAnimation.FRAME_BURNT || theFrame == PlayerAnimation.FRAME_NONE)
			{}
			else
			{
				return;
			}
		}

		bool catchFlyPresent = (currentFrame==PlayerAnimation.FRAME_CATCH_FLY || currentFrame == PlayerAnimation.FRAME_PARACATCH_FLY || currentFrame == PlayerAnimation.FRAME_PARASTART);
		
		if (!forceFrame && catchFlyPresent)
		{
			// An unforced catch frame still applies during a catch, so a second fly re-shows the
			// pose.
			if ((theFrame!=PlayerAnimation.FRAME_CATCH_FLY) && (theFrame!=PlayerAnimation.FRAME_PARACATCH_FLY))
			{
				prevFrame = theFrame;
				return;
			}
		}
		else if (theFrame == currentFrame)
		{
			return;
		}

		if (theFrame==PlayerAnimation.FRAME_NONE)
			frames.Hide();
		else
		{
			frames.Show((int)theFrame);
			
			// Dead, burnt and swim frames leave state and flags untouched, and the ground catch
			// leaves isGrounded as it was.
			switch (theFrame)
			{
				case PlayerAnimation.FRAME_NORMAL:
					state = State.Normal;
					break;

				case PlayerAnimation.FRAME_JUMP:
					state = State.Jumping;
					isGrounded = false;
					isOnRafter = false;
					break;
			
				case PlayerAnimation.FRAME_FLAP:
				case PlayerAnimation.FRAME_PARASTART:
				case PlayerAnimation.FRAME_PARACHUTE:
					state = State.Parachuting;
					isGrounded = false;
					isOnRafter = false;
					break;
			
				case PlayerAnimation.FRAME_PARACATCH_FLY:
					state = State.Paracatching;
					isGrounded = false;
					isOnRafter = false;
					isCatching = true;
					break;
			
				case PlayerAnimation.FRAME_CATCH_FLY:
					state = State.Catching;
					isCatching = true;
					break;
			}
		}
		
		// Overwrites any request deferred earlier.
		prevFrame = currentFrame;
		
		currentFrame = theFrame;

		// UpdatePlayer times this pose and then forces the parachute frame.
		if (currentFrame == PlayerAnimation.FRAME_PARASTART)
			isStartingToParachute = true;
	}
	
	public PlayerAnimation GetFrame ()
	{
		return currentFrame;
	}
		
	/// <summary>
	/// Refused on a colour-shifting player. Otherwise switches to material row 0 and starts polyNum
	/// at the current frog.
	/// </summary>
	public void EnablePolyMode()
	{
		if (usingColorShift)
		{
			Debug.LogError("PLAYERSCRIPT ERROR - attempt to enable polymorphing on colorshifting character - these two abilities are incompatible!  Skipping polymoprh enabling");
			return;
		}
		
		usingPoly = true;
		polyNum = GlobalSettings.GetCurrentFrog();
		polyMorphTimer = new ticker(polyShiftTime/2);

		ChangeMaterialsTo(0);
	}
	
	public void DisablePolyMode()
	{
		// Later SetFrames calls show the current frog again; the materials stay as they are.
		usingPoly = false;
	}
	
	// can be called before playermode is called (level playermode in panel) as this calls setframes but does not call setpolyammount if usingPoly is false
	public void PolyShiftTo(int newFrogNum)
	{
		// Only records the target; the shift runs over the following UpdatePlayer calls.
		if (!usingPoly)
			return;
		
		polyNum = newFrogNum;
		polyState = PolyState.StartShifting;
	}
	
	/// <summary>
	/// Sets _Amnt on the nine renderers in allRenderers' set, leaving the swim frame untouched.
	/// </summary>
	void SetPolyAmmount(float newAmmount = 1f)
	{
		if (!usingPoly)
			return;

		normalFrame.GetComponent<Renderer>().material.SetFloat("_Amnt", newAmmount);
		jumpFrame.GetComponent<Renderer>().material.SetFloat("_Amnt", newAmmount);
		flapFrame.GetComponent<Renderer>().material.SetFloat("_Amnt", newAmmount);
		parastartFrame.GetComponent<Renderer>().material.SetFloat("_Amnt", newAmmount);
		parachuteFrame.GetComponent<Renderer>().material.SetFloat("_Amnt", newAmmount);
		paracatchFrame.GetComponent<Renderer>().material.SetFloat("_Amnt", newAmmount);
		catchFlyFrame.GetComponent<Renderer>().material.SetFloat("_Amnt", newAmmount);
		deadFrame.GetComponent<Renderer>().material.SetFloat("_Amnt", newAmmount);
		burntFrame.GetComponent<Renderer>().material.SetFloat("_Amnt", newAmmount);
	}

	/// <summary>
	/// Refused on a polymorphing player. Otherwise switches to material row 1 and applies the
	/// starting colours at once.
	/// </summary>
	public void EnableColorShifting(FrogColorShiftData frogColorShiftData)
	{
		if (usingPoly)
		{
			Debug.LogError("PLAYERSCRIPT ERROR - attempt to enable colorshifting on polymorphing character - these two abilities are incompatible!  Skipping colorshift enabling");
			return;
		}
		
		colorShiftData = frogColorShiftData;

		usingColorShift = true;
		
		ChangeMaterialsTo(1);
		ColorShift(true);  // set right colours for frog immediately
	}

	public bool CanColorShift()
	{
		return usingColorShift;
	}

	/// <summary>
	/// Entries 0, 1 and 2 of the pattern go to the R, G and B channels of every renderer in
	/// allRenderers; nothing is applied while colour shifting is off.
	/// </summary>
	public void ColorShift(bool forceStartingColors = false)
	{
		Color[] pattern = colorShiftData.GetColors(forceStartingColors);

		if (!usingColorShift)
			return;
		
		for (int i = 0; i < allRenderers.Length; i++)
		{
			allRenderers[i].material.SetColor("_ColorR", pattern[0]);
			allRenderers[i].material.SetColor("_ColorG", pattern[1]);
			allRenderers[i].material.SetColor("_ColorB", pattern[2]);
		}
	}

	public void PlaySound(PlayerAnimation soundType)
	{
		soundEffects[soundType].TryPlayCurrent(isAlive);
	}

	public void PlayAlternateSound(PlayerAnimation soundType)
	{
		soundEffects[soundType].TryPlayCurrentAlternate(isAlive);
	}

	public void StopSound(PlayerAnimation soundType)
	{
		soundEffects[soundType].TryStopAll();
	}

	public Material GetNormalMaterial()
	{
		return normalFrame.GetComponent<Renderer>().material;
	}

	// MATERIAL (not color) related functions
	void ChangeMaterialsTo(int materialNum)
	{
		Material[] mats = allMaterials[materialNum];
		
		for (int i=0; i<allRenderers.Length; i++)
		{
			allRenderers[i].material = mats[i];
		}
		
		// reset renderer
		SetFrames();
	}

	void SaveDeadlyHit(Collider other)
	{
		lastDeadlyHit = other.gameObject;
	}

	void ResetLastDeadlyHit()
	{
		lastDeadlyHit = null;
	}
	
	/// <summary>
	/// Tags that set extraHit, such as pickups, landings, walls, passable fires and unknown tags,
	/// are not remembered. Every other hit is stored in lastDeadlyHit, so touching the same object
	/// again is ignored until the next landing.
	/// </summary>
	public void OnTriggerEnter(Collider other)
	{
		// for backregions that overlap, or other registered hits, ignore the same 
		if (lastDeadlyHit != null && lastDeadlyHit == other.gameObject)
		{
			return;
		}

		bool extraHit = false;			

		switch( other.gameObject.tag )
		{
			case "PlayerExtraHead":
				return; // special case that returns but which needs no hit defining - not a trigger/hit but a head hit that's handled by collider

			case "Chopper":
				hitChopper = true;
				break;
			
			case "CopCar":
				hitCop = true;
				break;
			
			case "Bullet":
				hitBullet = true;
				break;
				
			case "Fence":
				hitFence = true;
				break;
				
			case "ParkFence":
				hitFencePark = true;
				break;

			case "PipeEntry":
				extraHit = true;
				hitSecretPipe = true;
				hitPipeObject = other.gameObject;
				break;
			
			case "Shark":
				hitShark = true;
				break;
			
			case "SharkMouth":
				hitSharkMouth = true;
				hitSharkMouthObject = other.gameObject;
				break;
			
			case "GemCollect":
				extraHit = true;
				hitGemObject = other.gameObject;
				hitGemCollect = true;
				break;
			
			case "Snake":
				hitSnake = true;
				break;
				
			case "Crab":
				hitCrab = true;
				break;
				
			case "Croc":
				hitCroc = true;
				break;
				
			case "Spider":
				hitSpider = true;
				break;
				
			case "Squid":
				hitSquid = true;
				break;
				
			case "Wall":
				extraHit = true;
				hitWall = true;
				break;
				
			case "Spear":
				hitSpear = true;
				break;
				
			case "Scorpion":
				hitScorpion = true;
				break;
			
			case "Eel":
				hitEel = true;
				break;
				
			case "Cat":
				hitCat = true;
				hitCatObject = other.gameObject;
				break;
				
			case "LakePipeSuction":
				extraHit = true;
				hitLakePipeSuction = true;
				hitLakePipeSuctionObject = other.gameObject;
				break;
			
			case "Fly":
				// A dead player does not eat the fly, but the touch still counts as non-deadly.
				if (!isDead)
					OnEatFly( other.gameObject );
				extraHit = true;
				break;
			
			case "Letter":
				hitLetter = true;
				hitLetterObject = other.gameObject;
				extraHit = true;
				break;
			
			case "Land":
				hasLandedOnGround = true;
				extraHit = true;
				hitGroundObject = other.gameObject;
				OnLand();
				break;

			case "Turtle":
				// Without the turtle enabled, this only counts as a non-deadly touch.
				if (GlobalSettings.hasTurtle)
				{
						hasLandedOnTurtle = true;
						hasLandedOnMovingPlatform = false;
				}
				extraHit = true;
				break;
				
			case "Rafter":
				hasLandedOnMovingPlatform = true;
				isOnRafter = true;
				hitRafterObject = other.gameObject;
				extraHit = true;
				OnLand();
				break;

			case "Steam":
			case "Fire":
				string tag = other.gameObject.tag;
				// Steam always burns; Fire burns only outside the gameplay jumping state. hitFire
				// is set even for a non-flammable frog, which shows no flames.
				if (tag == "Steam" || (tag == "Fire" && !gamePlayIsJumpingState))
				{
					hitFire = true;

					float onFireDuration;
					Vector2 flamesOffset;

					if (GlobalSettings.FrogIsFlamable(GetCurrentlyDisplayedFrogNum(), out onFireDuration, out flamesOffset))
						SetOnFire(onFireDuration, flamesOffset);

					break;
				}
				else
				// not a deadly hit - particularly useful when can jump over fires
				{
					extraHit = true;
				}
				break;

			default:
				extraHit = true;
				break;
		}

		if (!extraHit)
		{
			SaveDeadlyHit(other);
		}
	}

	/// <summary>
	/// A dead or arrested player is not marked grounded. A paracatch becomes the ground catch
	/// unless holdParacatch is set, and clearing lastDeadlyHit lets the same hazard hit again.
	/// </summary>
	void OnLand()
	{
		if (isAlive)
			isGrounded = true;
		
		if (isParacatching && !holdParacatch)
			SetFrame(PlayerAnimation.FRAME_CATCH_FLY, true);

		ResetLastDeadlyHit();
	}

	public void SetHasHitLetter(bool hasHit)
	{
		hitLetter = hasHit;
	}
	
	public void SetHasHitSecretPipe(bool hasHit)
	{
		hitSecretPipe = hasHit;
	}
	
	/// <summary>
	/// hitWall, hitLetter, hitGemCollect and the landing flags are not cleared here.
	/// </summary>
	public void ResetHits()
	{
		hitBullet = false;
		hitFence = false;
		hitFencePark = false;
		hitCop = false;
		hitChopper = false;
		hitCat = false;
		hitCroc = false;
		hitShark = false; // fish is shark type, these are for monitor choices, should not apply to fish
		hitSharkMouth = false; // fish is shark type, these are for monitor choices, should not apply to fish
		hitSecretPipe = false;
		hitSnake = false;
		hitCrab = false;
		hitSpider = false;
		hitSquid = false;
		hitFire = false;
		hitSpear = false;
		hitScorpion = false;
		hitEel = false;
		hitLakePipeSuction = false;
	}
	
	/// <summary>
	/// Read-once: returns the wall flag and clears it.
	/// </summary>
	public bool GetHitWall()
	{
		bool output = hitWall;
		
		hitWall = false;
		
		return output;
	}

	/// <summary>
	/// Turtle and rafter flags are left as they are.
	/// </summary>
	public void ResetCrash()
	{
		hasLandedOnMovingPlatform = false;
		hasLandedOnGround = false;
	}
}
