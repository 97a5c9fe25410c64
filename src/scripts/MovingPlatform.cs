/*
 * Moves a platform left-right or up-down, drops it once stepped on, or keeps it still;
 * InitPlatform picks the kind and a score-based speed. UpdateMovement is called from outside each
 * frame with the player. It advances the position by platformMoveVector times Time.smoothDeltaTime
 * and reverses at fixed distances from the start position recorded at init. While the player is
 * locked, it carries them at the x offset captured by SetLockedToPlatform. A pause between
 * horizontal reversals is governed by static settings shared by all instances, and ResetPlatform
 * restores starting values at the start of each InitPlatform.
 */
using UnityEngine;

public class MovingPlatform : Platform 
{
    private enum Moving
    {
        Left, Right, Up, Down, Waiting
	}
	
    private bool movingLeft { get { return movingState == Moving.Left; } }
    private bool movingRight { get { return movingState == Moving.Right; } }
    private bool movingUp { get { return movingState == Moving.Up; } }
    private bool movingDown { get { return movingState == Moving.Down; } }
	
	/// <summary>
	/// Shared by every MovingPlatform; when true, horizontal platforms enter Waiting at each end
	/// and stay until moveWaitTimer elapses.
	/// </summary>
	static bool moveWaitingEnabled;
	
	Quaternion startRotation;
    Vector3 startPos;
    public Material dropPlatformMaterial;
    public Material normalPlatformMaterial;
	private Vector3 initPlatformVelocity = new Vector3(15, -15, 0);
	
	/// <summary>
	/// Downward speed used once a fall platform has been landed on; InitPlatform replaces this
	/// default with the easy, medium or hard value.
	/// </summary>
	private float platformDropYSpeed = -3;
	private float platformDropYSpeedEasy = -2.75f;
	private float platformDropYSpeedMedium = -4;
	private float platformDropYSpeedHard = -5;

	bool platformActivated = false;
	bool platformBlocked = false;
	
	Vector3 platformVelocity;
	Rect platformCollisionRect;
	BoxCollider platformCollider;
	Vector3 platformStartPos;
	Ray collisionPointRay;
	Ray collisionPointRayHigher;
	Ray collisionPointRayHigher2;
	Bounds colliderBounds;
	bool onceLockedToPlatform = false;
	bool platformFrozen = false;
	RaycastHit colliderHit;
	Transform skaterTransform;
	Transform collisionPoint;
	public bool prevCollision = false;
	/// <summary>
	/// Player x minus platform x, captured in SetLockedToPlatform so a carried player keeps the
	/// same horizontal spot on the platform.
	/// </summary>
	public float xLockOffset;
	
	private Vector3 returnPos = Vector3.zero;
	
	/// <summary>
	/// Height above the platform origin at which a locked player is placed.
	/// </summary>
	private float collisionOffset = 0.825f;
	
	private float platformUpVelocity = 45f;
	private float platformDownVelocity = -65f;
	
	private float platformAcceleration = 450f;
	
	private float maxPlatformUpVelocity = 45f;
	private float maxPlatformDownVelocity = 45f;
	
	protected float initPlatformMoveTimer = 0f;
	private float platformMoveTimer = 0;
	
	protected Vector3 initPlatformMoveVector = new Vector3(-5.0f, 0, 0);
	protected Vector3 platformMoveVector = new Vector3(-5.0f, 0, 0);

	protected float initPlatformHorizontalVelocity = 2f;
	protected float platformHorizontalVelocity = 1f;
	
	protected float initPlatformVerticalVelocity = 2f;
	protected float platformVerticalVelocity = 2f;
	
	private Moving movingState = Moving.Left;
	private Moving lastMovingState;
	
	Platform.PlatformType platformType;
	
	private float moveDelay = 1f;
    /// <summary>
    /// Static, so SetMoveWaitTime changes it for all platforms; ResetPlatform copies the current
    /// value into this instance's timer when waiting is enabled.
    /// </summary>
    private static float moveWaitTime = 0.5f;
    private timer moveWaitTimer = new timer(moveWaitTime);

    /// <summary>
    /// Starts with ResetPlatform, so any previous use is cleared before the new type is applied.
    /// The start position is read after setup, so travel limits are measured from where the
    /// platform now stands.
    /// </summary>
    public void InitPlatform(Platform.PlatformType thePlatformType, int currentScore)
	{
	    ResetPlatform();
	
		platformType = thePlatformType;
		
		if (platformType == Platform.PlatformType.PLATFORM_UP_DOWN)
		{
			platformType = Platform.PlatformType.PLATFORM_UP_DOWN;
	        
	        // Scores above hardDifficultyScore use the hard speed range, above
	        // mediumDifficultyScore the medium range, otherwise the easy one; the same pattern is
	        // used for the other types.
	        if (currentScore > GlobalSettings.hardDifficultyScore)
			   platformVerticalVelocity = GetRandomSpeedHard();
			else if (currentScore > GlobalSettings.mediumDifficultyScore)
			   platformVerticalVelocity = GetRandomSpeedMedium();
			else
			   platformVerticalVelocity = GetRandomSpeed();
	        platformMoveVector = new Vector3(0.0f, platformVerticalVelocity, 0);
			 
			// The speed helpers here return positive values, so with them the platform starts
			// moving up; Down is chosen only for a zero or negative speed.
			if (platformVerticalVelocity > 0)
				movingState = Moving.Up;
			else
				movingState = Moving.Down;
		}
		else if (platformType == Platform.PlatformType.PLATFORM_LEFT_RIGHT)
		{
			platformType = Platform.PlatformType.PLATFORM_LEFT_RIGHT;
	        
	        if (currentScore > GlobalSettings.hardDifficultyScore)
				platformHorizontalVelocity = GetRandomSpeedHard();
			else if (currentScore > GlobalSettings.mediumDifficultyScore)
				platformHorizontalVelocity = GetRandomSpeedMedium();
			else
				platformHorizontalVelocity = GetRandomSpeed();
			
			platformMoveVector = new Vector3(platformHorizontalVelocity, 0f, 0);
			
			if (platformHorizontalVelocity > 0)
				movingState = Moving.Right;
			else
				movingState = Moving.Left;
		}
		else if (platformType == Platform.PlatformType.PLATFORM_FALL)
		{				
			if (currentScore > GlobalSettings.hardDifficultyScore)
			   platformDropYSpeed = platformDropYSpeedHard;
			else if (currentScore > GlobalSettings.mediumDifficultyScore)
			   platformDropYSpeed = platformDropYSpeedMedium;
			else
			   platformDropYSpeed = platformDropYSpeedEasy;
			
			platformMoveVector = new Vector3(0, 0f, 0);
			// Fall platforms show dropPlatformMaterial until ResetPlatform switches back to
			// normalPlatformMaterial.
			GetComponent<Renderer>().material = dropPlatformMaterial;
		}
		else if (platformType == Platform.PlatformType.PLATFORM_NONE)
		{
			platformMoveVector = new Vector3(0, 0, 0);
		}
		
		platformStartPos = base.transform.position;
		
		// Marks the platform as moving, so UpdateMovement advances it even before the player locks
		// on.
		platformActivated = true;
	}
	
	public override bool GetLockedToPlatform()
	{
		return lockedToPlatform;
	}
	
	public Vector3 GetPlatformVelocity()
	{
		return platformVelocity;
	}
	
	public void SetPlatformType(Platform.PlatformType theType)
	{
		platformType = theType;
	}

    void Start()
    {
	    startPos = transform.position;
	    startRotation = transform.rotation;
		platformCollider = (BoxCollider)gameObject.GetComponent(typeof(BoxCollider));
		// Bounds are captured once here and are not refreshed as the platform moves.
		colliderBounds = platformCollider.bounds;
	}
    
    public Vector3 GetMoveVector()
    {
    	return platformMoveVector;
    }

    public override void UpdateMovement(Transform thePlayer)
    {
	    // Nothing moves until InitPlatform has activated the platform or the player has locked on.
	    // Locking also sets platformActivated, so movement continues after the player leaves.
	    if (lockedToPlatform || platformActivated)
	    {
		    // Stays true until ResetPlatform, which keeps a fall platform dropping after the
		    // player is gone.
		    if (lockedToPlatform == true)
		    	onceLockedToPlatform = true;

    		platformActivated = true;
	    
			if (!platformFrozen)
			{
				// In Waiting the position and move timer hold still, but the left-right branch
				// below still runs so the wait timer can count down.
				if (!platformWaiting)
				{
					// Frame-rate independent step: speed 1.5 with a smoothDeltaTime of 0.02 moves
					// the platform 0.03 units.
					transform.position = new Vector3(transform.position.x + platformMoveVector.x * Time.smoothDeltaTime, transform.position.y + platformMoveVector.y * Time.smoothDeltaTime, transform.position.z);
		    		platformMoveTimer += Time.smoothDeltaTime;
				}
				
			    if (platformType == Platform.PlatformType.PLATFORM_LEFT_RIGHT)
			    {
				    float startPosX = platformStartPos.x;
				    float currentX = transform.position.x;
				    // Horizontal platforms swing 0.7 units either side of their start x.
				    float moveWidth = 0.7f;
				    
				    bool didTheWave = false;
					
				    if (movingLeft)
				    {
					    didTheWave = true;
				    	// Past the left limit, the position is clamped back onto it and the x
				    	// speed turned positive, so one frame's overshoot never builds up.
				    	if (startPosX - currentX >= moveWidth)
				    	{
				    		platformMoveTimer = 0;
					    	platformMoveVector.x = platformHorizontalVelocity;
							transform.position = new Vector3(startPosX - moveWidth, transform.position.y, transform.position.z);
							platformMoveVector.y = 0;
							if (moveWaitingEnabled)
							{
								lastMovingState = movingState;
								movingState = Moving.Waiting;
							}
							else
					 			movingState = Moving.Right;
				    	}
				    }
				    else if (movingRight)
				    {
				    	// Mirror of the left case: clamp to start plus 0.7 and turn the x speed
				    	// negative.
				    	if (currentX - startPosX >= moveWidth)
				    	{
				    		platformMoveTimer = 0;
					    	platformMoveVector.x = -platformHorizontalVelocity;
							transform.position = new Vector3(startPosX + moveWidth, transform.position.y, transform.position.z);
							platformMoveVector.y = 0;
							if (moveWaitingEnabled)
							{
								lastMovingState = movingState;
								movingState = Moving.Waiting;
							}
							else
					 			movingState = Moving.Left;
				    	}
				    }
				    else if (moveWaitTimer.hasElapsed == true)
				    {
				    	moveWaitTimer.Reset();
				    	if (lastMovingState == Moving.Left)
				    		movingState = Moving.Right;
				    	else
				    		movingState = Moving.Left;
				    }
				    else
				    {
						moveWaitTimer.Update();
					}
				}
			    else if (platformType == Platform.PlatformType.PLATFORM_UP_DOWN)
			    {
				    float startPosY = platformStartPos.y;
				    float currentY = transform.position.y;
				    // Vertical platforms rise to 2.5 units above their start y and sink to 1.5
				    // below it, a total travel of 4 units.
				    float moveWidth = 2.5f;
				    float moveWidth2 = 1.5f;
				    
				    bool didTheWave = false;
				    
				    if (movingUp)
				    {
					    didTheWave = true;
				    	if (currentY - startPosY >= moveWidth)
				    	{
				    		platformMoveTimer = 0;
					    	platformMoveVector.y = -platformVerticalVelocity;
					    	platformMoveVector.x = 0;
							transform.position = new Vector3(transform.position.x, startPosY + moveWidth, transform.position.z);
				    		movingState = Moving.Down;
				    	}
				    }
				    else
				    {
				    	if (startPosY - currentY >= moveWidth2)
				    	{
				    		platformMoveTimer = 0;
					    	platformMoveVector.y = platformVerticalVelocity;
					    	platformMoveVector.x = 0;
							transform.position = new Vector3(transform.position.x, startPosY - moveWidth2, transform.position.z);
				    		movingState = Moving.Up;
				    	}
				    }
			    }
				else if (platformType == PlatformType.PLATFORM_FALL)
				{
					// Fall platforms stay put until the player has landed once. The drop speed set
					// here moves the position from the next frame, because this frame's step has
					// already run.
					if (onceLockedToPlatform)
					{
						platformMoveVector.x = 0;
						platformMoveVector.y = platformDropYSpeed;
						platformMoveVector.z = 0;
					}
					else
					{
						platformMoveVector.x = 0;
						platformMoveVector.y = 0;
						platformMoveVector.z = 0;
					}
				}
			}
		    
		    // if the platform have a collision, we lock the player to the platform
		    // make it move with the platform
		    if (lockedToPlatform)
		    {
		    	platformFrozen = false;
		    	// Passes the collisionPoint field, which SnapPlayerToPlatformSurface does not
		    	// read.
		    	SnapPlayerToPlatformSurface(thePlayer, collisionPoint);
	    	}
	    }
    }

    public bool IsValidCarTile(int tileID)
	{
		// Only tile id 1 counts; every other id gives false.
		if (tileID == 1)
		{
			return true;
		}

		return false;
	}

    public void StopMotion()
    {
    	platformFrozen = true;
    }

    public override void SetLockedToPlatform(bool locked, Transform thePlayer)
	{
		lockedToPlatform = locked;
		// The offset is recorded on every call, unlocking included.
		xLockOffset = thePlayer.position.x - transform.position.x;
	}

    public void SnapPlayerToPlatformSurface(Transform thePlayer, Transform collisionPoint)
	{
        // Puts the player at platform x plus the lock offset and collisionOffset above its origin,
        // leaving z as it was.
        thePlayer.position = new Vector3(transform.position.x + xLockOffset, transform.position.y + collisionOffset, thePlayer.position.z);
	}

    public Vector3 GetPlatformMoveVector()
    {
    	return platformMoveVector;
    }

    public void ResetPlatform()
	{
		onceLockedToPlatform = false;
		platformActivated = false;
		platformBlocked = false;
		// Uses the type from the previous use, because InitPlatform assigns the new platformType
		// only after this call; other types keep their movingState.
		if (platformType == Platform.PlatformType.PLATFORM_LEFT_RIGHT)
			movingState = Moving.Left;
		else if (platformType == Platform.PlatformType.PLATFORM_UP_DOWN)
	    	movingState = Moving.Down;
	    
		lockedToPlatform = false;
		
		platformFrozen = false;
		platformHorizontalVelocity = initPlatformHorizontalVelocity;
		platformVerticalVelocity = initPlatformVerticalVelocity;
		// Vector3 is a struct, so this copies the initial vector and later edits to
		// platformMoveVector leave initPlatformMoveVector intact.
		platformMoveVector = initPlatformMoveVector;
		
        startPos = transform.position;
	    startRotation = transform.rotation;
	    
	    // platformVelocity is assigned only here in this class, so GetPlatformVelocity returns the
	    // initial (15, -15, 0).
	    platformVelocity = initPlatformVelocity;
		GetComponent<Renderer>().material = normalPlatformMaterial;
	    
	    if (moveWaitingEnabled)
	    {
		    moveWaitTimer.Reset();
		    moveWaitTimer.SetLength(moveWaitTime);
	    }
	}
	
	public static void SetMoveWaitTime(float newMoveWaitTime)
	{
		moveWaitTime = newMoveWaitTime;
		// A zero or negative time turns waiting off; a positive time does not turn it back on,
		// which takes SetMoveWaitingEnabled.
		if (moveWaitTime <= 0)
			moveWaitingEnabled = false;
	}
	
	public static void SetMoveWaitingEnabled(bool newMoveWaitingEnabled)
	{
		moveWaitingEnabled = newMoveWaitingEnabled;
	}
	
	bool platformWaiting
	{
		get { return movingState == Moving.Waiting; }
	}
	
    public virtual float GetRandomSpeed()
    {
        // Returns (7 + n) / 10, with n an integer from 5 to 14 because integer Random.Range
        // excludes its maximum, giving 1.2 to 2.1.
        int maxRange = Random.Range(5, 15);
        float standardSpeed = 7;
        float speed = standardSpeed + maxRange;
        return speed/10;
    }
    
    public virtual float GetRandomSpeedMedium()
    {
        // n runs from 9 to 17, giving 1.6 to 2.4.
        int maxRange = Random.Range(9, 18);
        float standardSpeed = 7;
        float speed = standardSpeed + maxRange;
        return speed/10;
    }
    
    public virtual float GetRandomSpeedHard()
    {
        // n runs from 12 to 19, giving 1.9 to 2.6.
        int maxRange = Random.Range(12, 20);
        float standardSpeed = 7;
        float speed = standardSpeed + maxRange;
        return speed/10;
    }
    
    /// <summary>
    /// Has an empty body, so calling it changes nothing on the platform.
    /// </summary>
    public virtual void InitPlaftorm(Platform.PlatformType thePlatformType, int currentScore)
    {
    	
    }
}
