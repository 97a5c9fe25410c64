/*
 * Runs the free-gift scene as a state machine driven from Update: Unopened, then Opened, then
 * PrizeShown. While unopened, the box pulses twice with a sound after every 2-second wait. A tap
 * on the box draws the prize at once, before any animation, and starts the opening sequence: the
 * box contracts, wobbles for 0.7 s, expands and fades out. Once the box has fully faded,
 * SetGiftBoxState(PrizeShown) records the draw in GlobalSettings, credits flies or gems and starts
 * the prize display. Any later tap that misses the box frame loads the start scene or the main
 * scene.
 */
using UnityEngine;
using System;


public class GiftBox : MonoBehaviour
{
	/// <summary>
	/// Set true whenever this scene credits flies or gems. Because it is static, it survives the
	/// scene load in LeaveGiftScene; nothing in this class clears it.
	/// </summary>
	public static bool flyOrGemChanged = false;

	// Sounds
	public Transform soundGiftUnopenedPulsate;
	public Transform soundGiftOpenFireworks;
	public Transform soundGemRevealed;
	public Transform soundGemRevealedRotating;
	public Transform soundFlyJackpot;
	public Transform soundGiftOpening;
	public Transform soundGiftClick;

	// Particle Systems
	public GameObject confettiExplosionParticles;
	public GameObject flyJackpotExplosionParticles;

	// Explode frames
	public Transform giftBoxFrame;
	public Transform giftBoxOpenBackLayerFrame;
	public Transform giftBoxOpenFrontLayerFrame;

	// gem revealed frames
	public GameObject gemFrameParent;
	public Transform gemFrame1;
	public Transform gemFrame2;
	public Transform gemFrame3;

	// you won frames
	public Transform youWonFrame1;
	public Transform youWonFrame2;
	public Transform youWonFrame3;

	// you won symbols
	public Transform youWonFliesSymbol;
	public Transform youWonGemsSymbol;

	// textmesh score text
	public GameObject prizeCountText;
	public GameObject prizeCountShadowText;


	/* ================================
	 * FRAME ANIMATION
	 * ================================ */
	
	// animated frame sequences (non loop)
	sequence youWon;
	sequence gem;


	/* ================================
	 * GIFT BOX
	 * ================================ */
	
	enum GiftBoxState { Unopened, Opened, PrizeShown };
	
	/// <summary>
	/// Changed only through SetGiftBoxState, which first runs the entry work for the new state.
	/// </summary>
	GiftBoxState currentGiftBoxState;
	
	/* GFTBOX UNOPENED */
	
	enum UnopenedAnimationState { Initial, FirstExpand, FirstContract, SecondExpand, SecondContract }
	
	/// <summary>
	/// Seconds, accumulated from Time.smoothDeltaTime, that the box waits between pulse cycles.
	/// </summary>
	float unopenedInitialDelay = 2.0f;
	float unopenedAnimationSpeed = 8.0f;
	/// <summary>
	/// Absolute tolerance used by both scale checks for every animation in this class, not only the
	/// unopened one.
	/// </summary>
	float unopenedAnimationReachedScaleBuffer = 0.1f;
	
	Vector3 giftBoxInitialScale;
	UnopenedAnimationState currentUnopenedAnimationState;
	
	float unopenedInitialDelayCounter;
	Vector3 unopenedScaleTo;

	
	
	/* GFTBOX OPENED */
	
	enum OpenAnimationState { Initial, Contract, ReadyToExplode, Explode };
	
	/// <summary>
	/// Reset to Initial by SetGiftBoxState(Opened) before it is first read, so this starting value
	/// is never used.
	/// </summary>
	OpenAnimationState currentOpenAnimationState = OpenAnimationState.Contract;
	
	Vector3 openScaleTo;
	
	float openAnimationSpeed = 3.0f;
	float openAnimationReadyToExplodeDelay = 0.7f;
	/// <summary>
	/// This counter is never reset, so the wobble runs only once per scene.
	/// </summary>
	float openAnimationReadyToExplodeDelayCounter;
	bool openAnimationReadyToExplodeExpanding = false;
	Vector3 openAnimationReadyToExplodeMaxScale;
	Vector3 openAnimationReadyToExplodeMinScale;

	

	/* PRIZE SHOWN */
	
	TextMesh prizeCountTextMesh;
	TextMesh prizeCountShadowTextMesh;
	
	enum PrizeType { Flies, Gem }
	
	struct Prize {
	    public PrizeType type;
		public int amount;
	}
	
	/// <summary>
	/// Drawn when the box is tapped, then read when PrizeShown is entered and on every frame
	/// afterwards.
	/// </summary>
	Prize prizeWon;

	/* GEM */

	enum GemDisplayAnimationState { Initial, Expanded }
	
	GemDisplayAnimationState currentGemDisplayAnimationState;
	
	float gemAnimationFrameCounter;
	float gemAnimationFrameDefaultDelay = 0.12f;
	/// <summary>
	/// Starts at 0.05 s per gem frame and creeps toward gemAnimationFrameDefaultDelay (0.12 s)
	/// while the gem expands, so the rotation slows down.
	/// </summary>
	float gemAnimationFrameDelay = 0.05f;
	Vector3 expandGemToScale;
	
	float youWonAnimationFrameCounter;
	float youWonAnimationFrameDelay = 0.05f;
	
	bool repeatJackpotSoundOffCompleted;
	float repeatJackpotSoundOffCounter;
	/// <summary>
	/// After 8 s in PrizeShown, the jackpot and rotating-gem sounds are stopped if they are still
	/// playing.
	/// </summary>
	float repeatJackpotSoundOffDelay = 8.0f;
	
	/// <summary>
	/// giftBoxInitialScale is captured here, and every scale target in the animations is derived
	/// from it. The open layers, count texts and prize symbols stay hidden until
	/// SetGiftBoxState(PrizeShown) shows the ones the prize needs.
	/// </summary>
	void Start () {
		
		Helpers.HideItem(giftBoxOpenBackLayerFrame.transform);
		Helpers.HideItem(giftBoxOpenFrontLayerFrame.transform);
		
		SetGiftBoxState(GiftBoxState.Unopened);

		giftBoxInitialScale = giftBoxFrame.transform.localScale;

		prizeCountTextMesh = prizeCountText.GetComponent<TextMesh>();
		prizeCountShadowTextMesh = prizeCountShadowText.GetComponent<TextMesh>();

		Helpers.HideItem(prizeCountText.transform);
		Helpers.HideItem(prizeCountShadowText.transform);
		
		float gemScaleMultiplier = 2.1f;
		// Only x and y are multiplied. For example, a parent scale of (1,1,1) gives a target of
		// (2.1,2.1,1).
		expandGemToScale = new Vector3(gemFrameParent.transform.localScale.x * gemScaleMultiplier, gemFrameParent.transform.localScale.y * gemScaleMultiplier, gemFrameParent.transform.localScale.z);

		Helpers.HideItem(youWonFliesSymbol);
		Helpers.HideItem(youWonGemsSymbol);

		youWon = new sequence(true, youWonFrame1, youWonFrame2, youWonFrame3);
		gem = new sequence(true, gemFrame1, gemFrame2, gemFrame3);
	}
	
	
	void Update ()
	{

		// A press that hits the box frame only matters while the box is Unopened. A press that
		// misses it only matters once the prize is shown; every other press does nothing.
		if (Input.GetMouseButtonDown(0))
		{
			if(Helpers.CheckButtonHit(giftBoxFrame))
			{
				if(currentGiftBoxState == GiftBoxState.Unopened)
				{
					// The draw happens here, so the GlobalSettings streak counters change at the
					// tap, before the opening animation plays.
					prizeWon = DrawPrize();
					SetGiftBoxState(GiftBoxState.Opened);

					if(GlobalSettings.soundEnabled)
					{
						soundGiftClick.GetComponent<AudioSource>().Play();
						soundGiftOpening.GetComponent<AudioSource>().Play();
					}
				}
			}	
			else if(currentGiftBoxState == GiftBoxState.PrizeShown)
			{
				LeaveGiftScene();
			}
		}

		if(currentGiftBoxState == GiftBoxState.Unopened) {
			AnimateUnOpenedState();
		}
		else if(currentGiftBoxState == GiftBoxState.Opened) {
			AnimateOpenState();
		}
		else if(currentGiftBoxState == GiftBoxState.PrizeShown) {
			AnimateYouWonDisplay();		

			if(prizeWon.type == PrizeType.Gem)
				AnimateGemDisplay();

			if(repeatJackpotSoundOffCompleted == false)
			{
				// Once the delay has passed, the completed flag stops this check from running
				// again.
				repeatJackpotSoundOffCounter += Time.smoothDeltaTime;
				if(repeatJackpotSoundOffCounter > repeatJackpotSoundOffDelay)
				{
					repeatJackpotSoundOffCompleted = true;
					
					if(soundFlyJackpot.GetComponent<AudioSource>().isPlaying)
						soundFlyJackpot.GetComponent<AudioSource>().Stop();
					
					if(soundGemRevealedRotating.GetComponent<AudioSource>().isPlaying)
						soundGemRevealedRotating.GetComponent<AudioSource>().Stop();
				}
			}
		
		}
	}

	
	/// <summary>
	/// Does the entry work for a state before recording it. Unopened restarts the pulse cycle and
	/// Opened restarts the opening sequence. PrizeShown commits the gift: it disables the free
	/// gift, counts the opening, schedules the next gift and credits the prize. A flies prize shows
	/// the opened box layers and the count text; a gem prize hides the box and starts the gem
	/// sequence, without showing a count.
	/// </summary>
	void SetGiftBoxState(GiftBoxState giftBoxState)
	{
		if(giftBoxState == GiftBoxState.Unopened)
		{
			currentUnopenedAnimationState = UnopenedAnimationState.Initial;
			unopenedInitialDelayCounter = 0;
		}
		else if(giftBoxState == GiftBoxState.Opened)
		{
			currentOpenAnimationState = OpenAnimationState.Initial;
		}
		else if(giftBoxState == GiftBoxState.PrizeShown)
		{
			GlobalSettings.DisableFreeGift();
			GlobalSettings.IncrementPrizeOpenCount();
			GiftRewardScheduler.ScheduleNextGiftDateTime();
			
			youWon.Show();
			
			if(prizeWon.type == PrizeType.Flies)
			{
				GlobalSettings.AddFlies(prizeWon.amount);
				flyOrGemChanged = true;
				Helpers.ShowItem(giftBoxOpenBackLayerFrame.transform);
				Helpers.ShowItem(giftBoxOpenFrontLayerFrame.transform);
				Helpers.HideItem(giftBoxFrame.transform);
				
				Helpers.ShowItem(youWonFliesSymbol);
				prizeCountTextMesh.text = prizeWon.amount.ToString();
				prizeCountShadowTextMesh.text = prizeWon.amount.ToString();
				Helpers.ShowItem(prizeCountText.transform);
    			Helpers.ShowItem(prizeCountShadowText.transform);
				
				ParticleSystem flyJackpotExplosionParticlesParticleSystem = flyJackpotExplosionParticles.GetComponent<ParticleSystem>();
				flyJackpotExplosionParticlesParticleSystem.Play();

				if(GlobalSettings.soundEnabled)
					soundFlyJackpot.GetComponent<AudioSource>().Play();
				
				
			}
			else if(prizeWon.type == PrizeType.Gem)
			{
				if(GlobalSettings.soundEnabled)
					soundGemRevealed.GetComponent<AudioSource>().Play();
				
				
				if(GlobalSettings.soundEnabled)
					soundGemRevealedRotating.GetComponent<AudioSource>().PlayScheduled(AudioSettings.dspTime + soundGemRevealed.GetComponent<AudioSource>().clip.length);
					
				
				
				GlobalSettings.AddGems(prizeWon.amount);
				flyOrGemChanged = true;
				Helpers.ShowItem(youWonGemsSymbol);
				Helpers.HideItem(giftBoxFrame.transform);

				gem.Show();
			}
		}
		
		
		currentGiftBoxState = giftBoxState;
	}
	
	// a tap once the prize is shown: back to where the gift was asked for (the menu sets the flag, the game does not)
	void LeaveGiftScene()
	{
		// The flag is cleared before the load, so a later visit to this scene returns to the main
		// scene unless the flag is set again.
		if(GlobalSettings.redirectToMainMenuAfterGiftScene)
		{
			GlobalSettings.redirectToMainMenuAfterGiftScene = false;
			Application.LoadLevel(GlobalSettings.sceneStart);
		}
		else
		{
			Application.LoadLevel(GlobalSettings.sceneMain);
		}
	}
	
	/// <summary>
	/// When the accumulated time passes the delay, the counter is reset to 0, not reduced by the
	/// delay, so leftover time is dropped.
	/// </summary>
	void AnimateYouWonDisplay()
	{
		youWonAnimationFrameCounter += Time.smoothDeltaTime;
		if(youWonAnimationFrameCounter > youWonAnimationFrameDelay)
		{
			youWonAnimationFrameCounter = 0;
			youWon.ShowNext();
		}
	}
	
	void AnimateGemDisplay()
	{
		gemAnimationFrameCounter += Time.smoothDeltaTime;
		if(gemAnimationFrameCounter > gemAnimationFrameDelay)
		{
			gemAnimationFrameCounter = 0;
			gem.ShowNext();
		}
		
		
		if(currentGemDisplayAnimationState == GemDisplayAnimationState.Initial)
		{
			// A Lerp with factor 5 × dt eases toward the target without ever reaching it exactly.
			// The frame delay rises by 0.01 per second, for example by 0.00016 in a 0.016 s frame,
			// and is set to 0.12 once the gem is Expanded.
			gemFrameParent.transform.localScale = Vector3.Lerp(gemFrameParent.transform.localScale, expandGemToScale, 5.0f * Time.smoothDeltaTime);
			if(gemAnimationFrameDelay < gemAnimationFrameDefaultDelay) {
				gemAnimationFrameDelay += 0.01f * Time.smoothDeltaTime;
			}
			
			if(HasGrownToEqualScale(gemFrameParent.transform.localScale, expandGemToScale))
			{
				currentGemDisplayAnimationState = GemDisplayAnimationState.Expanded;
			}
		}
		else if(currentGemDisplayAnimationState == GemDisplayAnimationState.Expanded)
		{
			gemAnimationFrameDelay = gemAnimationFrameDefaultDelay;
		}
	}
	
/// <summary>
/// Decides between a gem and flies. A first opening gives a gem when drawPrizeWinGemOnFirstOpen is
/// set. Once the non-gem streak reaches Min, a threshold is drawn from [Min, Max), since the
/// integer Random.Range excludes its maximum; a streak at or above that threshold wins a gem. For
/// example, with Min 3, Max 6 and a streak of 4, the threshold is 3, 4 or 5, and only 3 or 4 gives
/// a gem. Otherwise a 0–100 roll at or below the gem percentage wins. A gem resets the streak and
/// flies increase it.
/// </summary>
PrizeType CalculateDrawPrizeType()
{

	if( (GlobalSettings.GetPrizeOpenCount() == 0) && GlobalSettings.drawPrizeWinGemOnFirstOpen)
		return PrizeType.Gem;


	int prizeWinLosingRowCount = GlobalSettings.PrizeDrawGetNonGemWinCount();
	int randomRowAmountCatchUp;
	
	if(prizeWinLosingRowCount >= GlobalSettings.drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMin)
	{
		randomRowAmountCatchUp = UnityEngine.Random.Range(GlobalSettings.drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMin,GlobalSettings.drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMax);

		if(prizeWinLosingRowCount >= randomRowAmountCatchUp) // will always win gem
		{
			GlobalSettings.PrizeDrawResetNonGemWinCount();
			return PrizeType.Gem;
		}
	}
	

	// if no 'cath up' then do percentage
	float randomRoll = UnityEngine.Random.Range(0f,100f);
	if(randomRoll <= GlobalSettings.drawPrizeChanceToWinGemPercent) {
		GlobalSettings.PrizeDrawResetNonGemWinCount();
		return PrizeType.Gem;
	}
	else
	{
		GlobalSettings.PrizeDrawIncrementNonGemWinCount();
		return PrizeType.Flies;
	}
}

int CalculatePrizeFliesAmount()
{
	// The ceilings are cumulative and checked in ascending order. For example, with ceilings 50,
	// 80, 95, 99 and 100, a roll of 85 returns amount 3. A roll above ceiling 5 returns amount 1.
	float randomRoll = UnityEngine.Random.Range(0f,100f);

	if( randomRoll <= GlobalSettings.drawPrizeFliesRewardPercentCeiling1 )
		return GlobalSettings.drawPrizeFliesRewardAmount1;
	
	if( randomRoll <= GlobalSettings.drawPrizeFliesRewardPercentCeiling2 )
		return GlobalSettings.drawPrizeFliesRewardAmount2;
	
	if( randomRoll <= GlobalSettings.drawPrizeFliesRewardPercentCeiling3 )
		return GlobalSettings.drawPrizeFliesRewardAmount3;
	
	if( randomRoll <= GlobalSettings.drawPrizeFliesRewardPercentCeiling4 )
		return GlobalSettings.drawPrizeFliesRewardAmount4;

	if( randomRoll <= GlobalSettings.drawPrizeFliesRewardPercentCeiling5 )
		return GlobalSettings.drawPrizeFliesRewardAmount5;


	// just to default, should not get here
	return GlobalSettings.drawPrizeFliesRewardAmount1;
}

/// <summary>
/// A gem prize always gets the fixed gem amount; only a flies prize gets a random amount.
/// </summary>
Prize DrawPrize()
{	
	Prize prize = new Prize();
	prize.type = CalculateDrawPrizeType();

	if(prize.type == PrizeType.Gem)
	{
		prize.amount = GlobalSettings.drawPrizeGemRewardAmount;
	}
	else
	{
		prize.amount = CalculatePrizeFliesAmount();
	}
	
	
	return prize;
}
	
/// <summary>
/// The pulse cycle: wait 2 s, expand to 1.3×, contract to 0.85 of that, expand to 1.4× 15% faster,
/// return to 1× and wait again. For example, an initial scale of 1 goes 1.3, then 1.105, then 1.4,
/// then 1. The pulse sound plays at the start of each expansion.
/// </summary>
void AnimateUnOpenedState()
{
  if(currentUnopenedAnimationState == UnopenedAnimationState.Initial)
  {
      unopenedInitialDelayCounter += Time.smoothDeltaTime;

      if(unopenedInitialDelayCounter > unopenedInitialDelay)
      {
        unopenedInitialDelayCounter = 0;

		float unopenedScaleExpandMultiplier = 1.3f;
        unopenedScaleTo = new Vector3(giftBoxInitialScale.x * unopenedScaleExpandMultiplier, giftBoxInitialScale.y * unopenedScaleExpandMultiplier, giftBoxInitialScale.z);

	    currentUnopenedAnimationState = UnopenedAnimationState.FirstExpand;
	    
		if(GlobalSettings.soundEnabled)
			soundGiftUnopenedPulsate.GetComponent<AudioSource>().Play();
      }

  }
  else if(currentUnopenedAnimationState == UnopenedAnimationState.FirstExpand)
  {
      // The Lerp only approaches its target, so the switch to the next phase relies on the
      // buffered checks.
      giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, unopenedScaleTo, unopenedAnimationSpeed * Time.smoothDeltaTime);

      if(HasGrownToEqualScale(giftBoxFrame.transform.localScale, unopenedScaleTo))
      {
		float unopenedScaleUnexpandMultiplier = 0.85f;
        unopenedScaleTo = new Vector3(unopenedScaleTo.x * unopenedScaleUnexpandMultiplier, unopenedScaleTo.y * unopenedScaleUnexpandMultiplier, giftBoxInitialScale.z);
  	    currentUnopenedAnimationState = UnopenedAnimationState.FirstContract;
      }
  }
  
  else if(currentUnopenedAnimationState == UnopenedAnimationState.FirstContract)
  {
      giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, unopenedScaleTo, unopenedAnimationSpeed * Time.smoothDeltaTime);

      if(HasShrunkToEqualScale(giftBoxFrame.transform.localScale, unopenedScaleTo))
      {
  		float unopenedScaleExpandMultiplier = 1.4f;
        unopenedScaleTo = new Vector3(giftBoxInitialScale.x * unopenedScaleExpandMultiplier, giftBoxInitialScale.y * unopenedScaleExpandMultiplier, giftBoxInitialScale.z);
  	    currentUnopenedAnimationState = UnopenedAnimationState.SecondExpand;
		
		if(GlobalSettings.soundEnabled)
			soundGiftUnopenedPulsate.GetComponent<AudioSource>().Play();
      }
  }
  
  else if(currentUnopenedAnimationState == UnopenedAnimationState.SecondExpand)
  {
      giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, unopenedScaleTo, unopenedAnimationSpeed * 1.15f * Time.smoothDeltaTime);

      if(HasGrownToEqualScale(giftBoxFrame.transform.localScale, unopenedScaleTo))
      {
        unopenedScaleTo = new Vector3(giftBoxInitialScale.x, giftBoxInitialScale.y, giftBoxInitialScale.z);
  	    currentUnopenedAnimationState = UnopenedAnimationState.SecondContract;
      }
  }
  
  else if(currentUnopenedAnimationState == UnopenedAnimationState.SecondContract)
  {
      giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, unopenedScaleTo, unopenedAnimationSpeed * 1.15f  * Time.smoothDeltaTime);

      if(HasShrunkToEqualScale(giftBoxFrame.transform.localScale, unopenedScaleTo))
      {
  	    currentUnopenedAnimationState = UnopenedAnimationState.Initial;
      }
  }
  
  
}

/// <summary>
/// Each call advances one step of the opening sequence. Initial sets the target to 0.7×. Contract
/// shrinks toward it at speed 9. ReadyToExplode wobbles between 0.8× and 1.2× at speed 7.5 for 0.7
/// s. Explode grows toward 1.5× at speed 22.5 and, once there, fades the alpha by 20 per second
/// before entering PrizeShown.
/// </summary>
void AnimateOpenState()
{
  if(currentOpenAnimationState == OpenAnimationState.Initial)
  {
	float openScaleXYMultiplier = 0.7f;
    openScaleTo = new Vector3(giftBoxInitialScale.x * openScaleXYMultiplier, giftBoxInitialScale.y * openScaleXYMultiplier, giftBoxInitialScale.z);
    currentOpenAnimationState = OpenAnimationState.Contract;
  }
  else if(currentOpenAnimationState == OpenAnimationState.Contract)
  {
      giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, openScaleTo, openAnimationSpeed * 3 * Time.smoothDeltaTime);

      if(HasShrunkToEqualScale(giftBoxFrame.transform.localScale, openScaleTo))
      {
		  Vector3 readyToExplodeScale = new Vector3(giftBoxInitialScale.x, giftBoxInitialScale.y, giftBoxInitialScale.z);
		  
		  float readyToExplodeScaleMinMultiplier = 0.8f;
		  openAnimationReadyToExplodeMinScale =  new Vector3(readyToExplodeScale.x * readyToExplodeScaleMinMultiplier, readyToExplodeScale.y * readyToExplodeScaleMinMultiplier, readyToExplodeScale.z);
		  
		  float readyToExplodeScaleMaxMultiplier = 1.2f;
		  openAnimationReadyToExplodeMaxScale =  new Vector3(readyToExplodeScale.x * readyToExplodeScaleMaxMultiplier, readyToExplodeScale.y * readyToExplodeScaleMaxMultiplier, readyToExplodeScale.z);
		  
  	      currentOpenAnimationState = OpenAnimationState.ReadyToExplode;
      }
  }
  else if(currentOpenAnimationState == OpenAnimationState.ReadyToExplode)
  {
	    // While the timer runs, the box bounces between the min and max scales, flipping direction
	    // whenever a buffered check passes.
	    if(openAnimationReadyToExplodeDelayCounter < openAnimationReadyToExplodeDelay)
		{
			openAnimationReadyToExplodeDelayCounter += Time.smoothDeltaTime;
			
			
			if(openAnimationReadyToExplodeExpanding)
		    {
				
			       giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, openAnimationReadyToExplodeMaxScale, openAnimationSpeed * 2.5f * Time.smoothDeltaTime);
			       if(HasGrownToEqualScale(giftBoxFrame.localScale, openAnimationReadyToExplodeMaxScale))
			       {
						openAnimationReadyToExplodeExpanding = !openAnimationReadyToExplodeExpanding;
			       }
		    }
		    else if(!openAnimationReadyToExplodeExpanding)
		    {
		        giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, openAnimationReadyToExplodeMinScale, openAnimationSpeed * 2.5f * Time.smoothDeltaTime);

		        if(HasShrunkToEqualScale(giftBoxFrame.localScale, openAnimationReadyToExplodeMinScale))
		        {
			  	    openAnimationReadyToExplodeExpanding = !openAnimationReadyToExplodeExpanding;
		        }
		    }
			
		}
		else 
		{
			float scaleXYMultiplier = 1.5f;
  		    openScaleTo = new Vector3(giftBoxInitialScale.x * scaleXYMultiplier, giftBoxInitialScale.y * scaleXYMultiplier, giftBoxInitialScale.z);
  		    currentOpenAnimationState = OpenAnimationState.Explode;
		}
  }
  else if(currentOpenAnimationState == OpenAnimationState.Explode)
  {
      giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, openScaleTo, openAnimationSpeed * 7.5f * Time.smoothDeltaTime);

	  float alphaFadeSpeed = 20;	  
	  bool particlesExploded = false;
      if(HasGrownToEqualScale(giftBoxFrame.localScale, openScaleTo))
      {

		  Color color = giftBoxFrame.GetComponent<Renderer>().material.color;

          if(color.a > 0)
          {
              // Starting from alpha 1 with a 0.016 s frame, each step removes 0.32, so the fade
              // takes about four frames; the state changes on the first frame where alpha is no
              // longer above 0.
              color.a -= alphaFadeSpeed * Time.smoothDeltaTime;
              giftBoxFrame.GetComponent<Renderer>().material.color = color;

			  if(!particlesExploded && color.a < 15)
			  {	
				  particlesExploded = true;
					// GetComponentsInChildren collects every particle system under the confetti
					// object, so all of them start together.
					ParticleSystem[] confettiExplosionParticlesParticleSystems = confettiExplosionParticles.GetComponentsInChildren<ParticleSystem>();
					foreach (ParticleSystem confettiExplosionParticlesParticleSystem in confettiExplosionParticlesParticleSystems)
					{
						confettiExplosionParticlesParticleSystem.Play();
					}
				}

          }
          else 
          {
              SetGiftBoxState(GiftBoxState.PrizeShown);
          }
      }
  }
}

/* Annoyingly there is a floating point precision issue where the current scale rarely equals the target scale, 
 * so to overcome this we check if it's within a value buffer range */
bool HasGrownToEqualScale(Vector3 scale1, Vector3 scale2)
{
    // Returns true as soon as either x or y comes within the absolute 0.1 of its target. For
    // example, current (1.21,1.1) against target (1.3,1.3) passes, because 1.21 + 0.1 ≥ 1.3.
    if((scale1.x + unopenedAnimationReachedScaleBuffer >= scale2.x) || (scale1.y + unopenedAnimationReachedScaleBuffer >= scale2.y))
        return true;

    return false;
}

bool HasShrunkToEqualScale(Vector3 scale1, Vector3 scale2)
{
    // The shrinking counterpart works the same way: either axis falling to within 0.1 above its
    // target is enough.
    if((scale1.x - unopenedAnimationReachedScaleBuffer <= scale2.x) || (scale1.y - unopenedAnimationReachedScaleBuffer  <= scale2.y))
        return true;

    return false;
}
}
