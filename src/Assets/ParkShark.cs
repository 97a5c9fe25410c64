/*
 * Drives an enemy shark that waits, chases the player along x, lunges or chomps, then pauses and
 * plays its lunge animation backwards before chasing again. Each UpdateMovement call first
 * advances timers through UpdateState. UpdateState steps the current frame sequence through
 * UpdateFrame once FrameElapsed reports that the state's delay has passed. UpdateMovement then
 * decides from the player's position whether to start moving, chomp or lunge. ChangeTo is the only
 * method that switches the displayed sequence. Initialize must follow Awake before UpdateMovement
 * does anything.
 */
using UnityEngine;

public class ParkShark : MonoBehaviour
{
    public enum State
    {
        Waiting,
        Moving,
        Lunging,
        Lunged,
        Chomping,
        Cooldown,
        Resetting,
        Disabled
    }

    /// <summary>
    /// Per-frame delays in seconds, indexed by the current frame of the moving (4 entries) and
    /// chomping (5 entries) sequences. Resetting reuses the lunging delay times the multiplier, 0.1
    /// * 1 = 0.1 s per frame.
    /// </summary>
    static float[] frameDelaysMoving = new float[] { 0.3f, 0.1f, 0.1f, 0.2f };
    static float frameDelayLunging = 0.1f;
    static float[] frameDelayChomping = new float[] { 0.1f, 0.2f, 0.2f, 0.3f, 0.3f };
    static float frameDelayResettingMult = 1;

    private const bool lungeEnabled = true;
    private const bool alwaysReset = true;

	public State state = State.Waiting;

    /// <summary>
    /// PlayerWithin only counts the player as in reach for a lunge while the player's y is below
    /// this value.
    /// </summary>
    public const float groundRange = -0.85f;
	private const float frameDelayWaiting = 0.15f;
	private const float postLungeDelay = 0.35f;
	private const float lungeDistance = 0.9f;
	private const float chompDistance = 1f;
	private const float chompRange = 1.5f;
	private const int lungeCloseFrame = 4;
	private const int chompCloseFrame = 3;

    // velocity
	private const float velocityEasy = 1.1f;
	private const float velocityMedium = 1.3f;
	private const float velocityHard = 1.4f;
	private const float velocityLunging = 1f;

    private float cooldownTimer = 0;
    private float frameTimer = 0;
    private float velocity = 0;
    private int currentScore = 0;

    private bool isWaiting { get { return state == State.Waiting; } }
    private bool isMoving { get { return state == State.Moving; } }
    private bool isLunging { get { return state == State.Lunging; } }
    private bool hasLunged { get { return state == State.Lunged; } }
    private bool inCooldown { get { return state == State.Cooldown; } }
    private bool isResetting { get { return state == State.Resetting; } }
    private bool isDisabled { get { return state == State.Disabled; } }
    private bool isChomping { get { return state == State.Chomping; } }

    /// <summary>
    /// Reports frame 2 of the chomp sequence or frame 3 of the lunge sequence, the same frames at
    /// which UpdateFrame calls CloseMouth before stepping on.
    /// </summary>
    public  bool mouthClosed { get { return (isChomping && frames.currentFrame == 2) || (isLunging && frames.currentFrame == 3); } }

    sequenceSet frames = null;

    private hidable bones = null;
    private hidable playerEaten = null;

    private PlayerScript player = null;

    private bool hasChomped = false;

    public Renderer[] waitingFrames = new Renderer[2];
    public Renderer[] movingFrames = new Renderer[4];
    public Renderer[] lungingFrames = new Renderer[3];
    public Renderer[] chompingFrames = new Renderer[3];
    public Renderer[] bonesFrames = new Renderer[4];
    public Renderer[] playerEatenFrames = new Renderer[2];
    
    bool initialized = false;

    bool reachedEndOfPark = false;

    /// <summary>
    /// Clears the end-of-park flag and the chomped flag, so the shark can chomp again, and returns
    /// to the waiting sequence. It needs the frames built by Awake.
    /// </summary>
    public void Reset()
    {
        reachedEndOfPark = false;
        hasChomped = false;
        ChangeTo(State.Waiting);
    }

    /// <summary>
    /// Every state except Waiting counts as chasing, including Chomping, Cooldown and Disabled.
    /// </summary>
    public bool IsChasing()
    {
        return state == State.Waiting ? false : true;
    }

    public void ResetAfterLunge()
    {
        ChangeTo(State.Resetting);
        SetVelocity();
    }

    /// <summary>
    /// Lunging overrides the score tiers, and the tiers use strict greater-than. For example, a
    /// score above mediumDifficultyScore but not above hardDifficultyScore gives 1.3, while a score
    /// equal to mediumDifficultyScore still gives 1.1. Callers must set the state first, as Lunge
    /// and ResetAfterLunge do.
    /// </summary>
    public void SetVelocity()
    {
        if (isLunging)
        {
            velocity = velocityLunging;
        }
        else if (currentScore > GlobalSettings.hardDifficultyScore)
        {
            velocity = velocityHard;
        }
        else if (currentScore > GlobalSettings.mediumDifficultyScore)
        {
            velocity = velocityMedium;
        }
        else
        {
            velocity = velocityEasy;
        }
    }

    /// <summary>
    /// Sets the state directly without changing frames, so the current image stays on screen, and
    /// UpdateMovement returns at once until Reset.
    /// </summary>
    public void Disable()
    {
        state = State.Disabled;
    }

    public void ShowBones()
    {
        bones.Show();
    }

    public void ShowPlayerEaten()
    {
        playerEaten.Show();
    }

    public void Awake()
    {
        sequence waiting = new sequence(waitingFrames);
        sequence moving = new sequence(true, movingFrames);
        sequence lunging = new sequence(true, lungingFrames);
        sequence chomping = new sequence(true, chompingFrames);

        frames = new sequenceSet(waiting, moving, lunging, chomping);

        bones = new hidable(true, bonesFrames);
        playerEaten = new hidable(true, playerEatenFrames);

        state = State.Waiting;
    }

    /// <summary>
    /// Awake must have run, because Reset shows frame sequences. Only after this call does
    /// UpdateMovement act.
    /// </summary>
    public void Initialize(PlayerScript player, Vector3 startPos, int currentScore)
    {
        Reset();

        this.player = player;
        this.currentScore = currentScore;
        
        initialized = true;
    }

    /// <summary>
    /// Cooldown never reaches here, because UpdateState times it separately. Disabled never does
    /// either, because UpdateMovement returns first.
    /// </summary>
    private bool FrameElapsed()
    {
        switch (state)
        {
            case State.Waiting:
                return frameTimer >= frameDelayWaiting;
            case State.Moving:
                return frameTimer >= frameDelaysMoving[frames.currentFrame];
            case State.Lunging:
                return frameTimer >= frameDelayLunging;
            case State.Chomping:
                return frameTimer >= frameDelayChomping[frames.currentFrame];
            case State.Resetting:
                return frameTimer >= frameDelayLunging * frameDelayResettingMult;
            default:
                Debug.LogError(HelpProof.ErrorUnexpected(state, "shark state for ParkShark.FrameElapsed()"));
                return false;
        }
    }

    private void UpdateFrame()
    {
        switch (state)
        {
            case State.Waiting:
            case State.Moving:
                frames.ShowNextFrame();
                break;
            case State.Chomping:
                // On the last chomp frame the shark switches to Moving, and hasChomped then blocks
                // any further Chomp until Reset.
                if (frames.isLastFrame)
                {
                    StartMoving();
                    hasChomped = true;
                }
                else
                {
                    if (frames.currentFrame == 2)
                    {
                        CloseMouth();
                    }
                    frames.ShowNextFrame();
                }
                break;
            case State.Lunging:
                if (frames.isLastFrame)
                {
                    // Finishing the lunge starts the post-lunge pause, which UpdateState counts
                    // with cooldownTimer.
                    ChangeTo(State.Cooldown);
                }
                else 
                {
                    if (frames.currentFrame == 3)
                    {
                        CloseMouth();
                    }
                    frames.ShowNextFrame();
                }
                break;
            case State.Resetting:
                // ChangeTo shows nothing new for Resetting, so the lunging sequence stays on
                // screen. It plays backwards one frame per delay until the first frame, then
                // Moving resumes.
                if (frames.isFirstFrame)
                {
                    ChangeTo(State.Moving);
                }
                else
                {
                    frames.ShowPreviousFrame();
                }
                break;
            default:
                Debug.LogError(HelpProof.ErrorUnexpected(state, "shark state for ParkShark.UpdateFrame()"));
                break;
        }
    }

    /// <summary>
    /// Only Waiting, Moving, Lunging and Chomping pick a sequence, by its index (0 to 3) in the set
    /// built in Awake. Other states keep whatever is showing.
    /// </summary>
    private void ChangeTo(State newState)
    {
        switch (newState)
        {
            case State.Waiting:
                frames.Show(0);
                break;
            case State.Moving:
                frames.Show(1);
                break;
            case State.Lunging:
                frames.Show(2);
                break;
            case State.Chomping:
                frames.Show(3);
                break;
            default:
                break;
        }

        state = newState;
    }

    /// <summary>
    /// Halts horizontal travel in UpdateMovement while animation and state changes carry on. Only
    /// Reset clears the flag.
    /// </summary>
    public void StopMoving()
    {
        reachedEndOfPark = true;
    }

    public bool IsVisible()
    {
        return frames.isVisible;
    }

    /// <summary>
    /// Velocity is set before the state changes, so it comes from the score tier and not the lunge
    /// speed.
    /// </summary>
    public void StartMoving()
    {
        if (isMoving)
        {
            return;
        }

        SetVelocity();
        ChangeTo(State.Moving);
    }

    /// <summary>
    /// ChangeTo runs before SetVelocity so that isLunging is true and the lunge speed of 1 is used.
    /// </summary>
    public void Lunge()
    {
        if (isLunging || hasLunged)
        {
            return;
        }

        ChangeTo(State.Lunging);
        SetVelocity();

    }

    public void Chomp()
    {
        if (isChomping || hasChomped)
        {
            return;
        }
        
        ChangeTo(State.Chomping);
    }

    /// <summary>
    /// Calls SharkEat only when the player already reports wasEatenByShark, and hides the
    /// eaten-player frames in every case.
    /// </summary>
    public void CloseMouth()
    {
        if (player.wasEatenByShark)
        {
            player.SharkEat();
        }
        
        playerEaten.Hide();
    }

    public void OpenMouth()
    {
        frames.ShowPreviousFrame();
    }

	/// <summary>
	/// distance is signed (player x minus shark x), so a player behind the shark also satisfies
	/// distance &lt;= range.
	/// </summary>
	public bool PlayerWithin(float distance, float range)
	{
		return player.isAlive && GamePlay.playerPosition.y < groundRange && distance <= range;
	}

    public void UpdateMovement()
    {
        if (!initialized || isDisabled)
        {            
            return;
        }

        UpdateState();

        // During the pause and the rewind the shark neither moves nor starts a new chomp or lunge.
        if (inCooldown || isResetting)
        {            
            return;
        }

        // Positive when the player is ahead of the shark on x.
        float distance = GamePlay.playerPosition.x - transform.position.x;
		float distanceAbs = HelpMath.Abs(distance);

		// A waiting shark chomps at an airborne player within 1 unit horizontally and below y 1.5.
		// Otherwise it starts chasing once the player is ahead of it.
		if (!IsChasing())
        {
            if (player.isAirbourne && distanceAbs < chompDistance) 
            {
                if (GamePlay.playerPosition.y < chompRange)
                {
                    Chomp();
                }
            }
            else if (distance > 0 && distanceAbs < 55555)
            {
                StartMoving();
            }
        }

		// IsChasing is checked again so that a chase started in this call moves at once. A chomp
		// also counts as chasing.
		if (IsChasing() && !reachedEndOfPark)
        {
            HelpUnity.SpeedX(transform, velocity);

            if (PlayerWithin(distance, lungeDistance))
            {
                Lunge();
            }
        }
    }

    private void UpdateState()
    {
        if (inCooldown)
        {
            // Example: at a steady 1/60 s per call, the timer passes 0.35 at about the 22nd call,
            // then the rewind starts and the timer restarts.
            cooldownTimer += Time.smoothDeltaTime;
            if (cooldownTimer > postLungeDelay)
            {
                ResetAfterLunge();
                cooldownTimer = 0;
            }
        }
        else
        {
            // frameTimer carries over across state changes and is zeroed only after a frame step,
            // so the first frame of a new state can come early.
            frameTimer += Time.smoothDeltaTime;
            if (FrameElapsed())
            {
                UpdateFrame();
                frameTimer = 0;
            }
        }
    }
}
