/*
 * Moves a character in from one side, turns it, holds it with an optional vertical hover, turns it
 * back and moves it out, all driven by polling isFinishedPeaking. Each read first advances the
 * sprite-frame timer, then steps the state machine from Offscreen through Entering, TurningToPeak,
 * Peaking, TurningToExit and Exiting. The read where the character gets back to its start x
 * returns true and leaves the state at Offscreen, so the next read starts a new peak. Start
 * positions are taken from the children of an optional group transform, picked by a randIndex
 * unless ForceNextPositionTo chose one. The sign of the start x picks the side, which sets both
 * the move direction and whether the frame set is walked forward or backward.
 */
using UnityEngine;

// A class to store the movement rules for a peaking object
public class peaker
{
	private enum State
	{
		Offscreen,
		Entering,
		TurningToPeak,
		Peaking,
		TurningToExit,
		Exiting
	}
	
	private const bool debugMode = false;
	
	private State state;
	
	private ticker peakTimer;
	private ticker turnTimer;
	private ticker frameTimer;
	
	/// <summary>
	/// Only x is read in this class, as horizontal speed scaled by moveDirection.
	/// </summary>
	private Vector2 velocities;
	
	private float hoverAmmount;
	private float peakPos;
	
	private bool isHovering;
	
	private Transform animationTransform;
	
	private Vector3[] startPositions;
	
	private sequenceSet frames;
	
	private randIndex positionIndex;
	private const float defaultPeakTime = 2.0f;
	private const float defaultTurnTime = 0.15f;
	private const float defaultFrameTime = 0.1f;
	
	private const float defaultVelocityX = 0.75f;
	private const float defaultVelocityY = 0.04f;
	
	private const float defaultHoverAmmount = 0.0f;
	/// <summary>
	/// Negated in Configure, so the default target x is 0.5 when entering from the left and -0.5
	/// from the right.
	/// </summary>
	private const float defaultPeakPos = -0.5f;

	/// <summary>
	/// +1 when entering from the left and -1 from the right; it scales the speed both while
	/// entering and while exiting.
	/// </summary>
	private float moveDirection;
	
	private float peakPosCurrent;

	private const string defaultName = "Peaking character";
	
	private bool isEnteringFromLeft;

	/// <summary>
	/// Sentinel meaning no forced position; ForceNextPositionTo only accepts indices that
	/// positionIndex contains.
	/// </summary>
	private const int notForcedFlag = -1;
	private int nextPositionForcedTo;

	private string nameStored;

	private bool isNamed;

	/// <summary>
	/// Texture restored when a peak started with RetextureThisPeak finishes exiting.
	/// </summary>
	private Texture originalTexture;

	private bool isTemporarilyRetextured;
	private bool usedSharedToRetexture;
	
	/// <summary>
	/// The frame arrays must come in the order entering, turn to peak, peaking, turn to exit,
	/// exiting, because ShowNextState walks the set in that order.
	/// </summary>
	public peaker( Transform transformToAnimate, Component[] enteringFrames, Component[] enteringToPeakingFrames, Component[] peakingFrames, Component[] peakingToExitingFrames, Component[] exitingFrames)
	{
		Configure( transformToAnimate, new sequenceSet( new Component[][]{ enteringFrames, enteringToPeakingFrames, peakingFrames, peakingToExitingFrames, exitingFrames }), null, defaultPeakPos, defaultPeakTime, defaultTurnTime, defaultFrameTime, defaultVelocityX, defaultVelocityY, defaultHoverAmmount );
	}

	public peaker( Transform transformToAnimate, Component[] enteringFrames, Component[] enteringToPeakingFrames, Component[] peakingFrames, Component[] peakingToExitingFrames, Component[] exitingFrames, 
	               float peakPos, float peakTime, float turnTime, float frameTime )
	{
		Configure( transformToAnimate, new sequenceSet( new Component[][]{ enteringFrames, enteringToPeakingFrames, peakingFrames, peakingToExitingFrames, exitingFrames }), null, peakPos, peakTime, turnTime, frameTime, defaultVelocityX, defaultVelocityY, defaultHoverAmmount );
	}

	public peaker( Transform transformToAnimate, Component[] enteringFrames, Component[] enteringToPeakingFrames, Component[] peakingFrames, Component[] peakingToExitingFrames, Component[] exitingFrames, 
	               float peakPos, float peakTime, float turnTime, float frameTime, float velocityX )
	{
		Configure( transformToAnimate, new sequenceSet( new Component[][]{ enteringFrames, enteringToPeakingFrames, peakingFrames, peakingToExitingFrames, exitingFrames }), null, peakPos, peakTime, turnTime, frameTime, velocityX, defaultVelocityY, defaultHoverAmmount );
	}

	public peaker( Transform transformToAnimate, Component[] enteringFrames, Component[] enteringToPeakingFrames, Component[] peakingFrames, Component[] peakingToExitingFrames, Component[] exitingFrames, 
	               float peakPos, float peakTime, float turnTime, float frameTime, float velocityX, float hoverAmmount )
	{
		Configure( transformToAnimate, new sequenceSet( new Component[][]{ enteringFrames, enteringToPeakingFrames, peakingFrames, peakingToExitingFrames, exitingFrames }), null, peakPos, peakTime, turnTime, frameTime, velocityX, defaultVelocityY, hoverAmmount );
	}

	public peaker( Transform transformToAnimate, Component[] enteringFrames, Component[] enteringToPeakingFrames, Component[] peakingFrames, Component[] peakingToExitingFrames, Component[] exitingFrames, 
	               Transform startPositionsGroup )
	{
		Configure( transformToAnimate, new sequenceSet( new Component[][]{ enteringFrames, enteringToPeakingFrames, peakingFrames, peakingToExitingFrames, exitingFrames }), startPositionsGroup,
		          defaultPeakPos, defaultPeakTime, defaultTurnTime, defaultFrameTime, defaultVelocityX, defaultVelocityY, defaultHoverAmmount );
	}

	public peaker( Transform transformToAnimate, Component[] enteringFrames, Component[] enteringToPeakingFrames, Component[] peakingFrames, Component[] peakingToExitingFrames, Component[] exitingFrames, 
	               Transform startPositionsGroup, float peakPos, float peakTime, float turnTime, float frameTime )
	{
		Configure( transformToAnimate, new sequenceSet( new Component[][]{ enteringFrames, enteringToPeakingFrames, peakingFrames, peakingToExitingFrames, exitingFrames }), startPositionsGroup,
		          peakPos, peakTime, turnTime, frameTime, defaultVelocityX, defaultVelocityY, defaultHoverAmmount );
	}

	public peaker( Transform transformToAnimate, Component[] enteringFrames, Component[] enteringToPeakingFrames, Component[] peakingFrames, Component[] peakingToExitingFrames, Component[] exitingFrames, 
	               Transform startPositionsGroup, float peakPos, float peakTime, float turnTime, float frameTime, float velocityX )
	{
		Configure( transformToAnimate, new sequenceSet( new Component[][]{ enteringFrames, enteringToPeakingFrames, peakingFrames, peakingToExitingFrames, exitingFrames }), startPositionsGroup,
		          peakPos, peakTime, turnTime, frameTime, velocityX, defaultVelocityY, defaultHoverAmmount );
	}

	public peaker( Transform transformToAnimate, Component[] enteringFrames, Component[] enteringToPeakingFrames, Component[] peakingFrames, Component[] peakingToExitingFrames, Component[] exitingFrames, 
	               Transform startPositionsGroup, float peakPos, float peakTime, float turnTime, float frameTime, float velocityX, float hoverAmmount )
	{
		Configure( transformToAnimate, new sequenceSet( new Component[][]{ enteringFrames, enteringToPeakingFrames, peakingFrames, peakingToExitingFrames, exitingFrames }), startPositionsGroup, 
		          peakPos, peakTime, turnTime, frameTime, velocityX, defaultVelocityY, hoverAmmount );
	}

	#region isState

	private bool isTurning
	{
		get
		{
			return state == State.TurningToPeak || state == State.TurningToExit;
		}
	}
	
	private bool isntTurning
	{
		get
		{
			return !isTurning;
		}
	}

	private Vector3 startPosition
	{
		get
		{
			// Indexes by positionIndex.value; the result gives the exit target x and the hover
			// base y.
			return startPositions[positionIndex.value];
		}
	}

	private bool isEnteringFromRight
	{
		get
		{
			return !isEnteringFromLeft;
		}
	}

	private bool nextPositionForced
	{
		get
		{
			return nextPositionForcedTo != notForcedFlag;
		}
	}

	private string name
	{
		get
		{
			return isNamed ? nameStored : defaultName;
		}
	}

	#endregion
	
	#region configuration

	private void Configure( Transform transformToAnimate, sequenceSet frames, Transform startPositionsGroup, 
	                       float peakPos, float peakTime, float turnTime, float frameTime, float velocityX, float velocityY, float hoverAmmount )
	{
		animationTransform = transformToAnimate;
		this.frames = frames;
		// For example, the default -0.5 is stored as 0.5.
		this.peakPos = -peakPos;
		velocities = new Vector2( velocityX, velocityY );
		this.hoverAmmount = hoverAmmount;
		// Hover is on only for a non-zero amount, so the default of 0 leaves it off.
		isHovering = hoverAmmount != 0;
		peakTimer = new ticker( peakTime );
		turnTimer = new ticker( turnTime );
		frameTimer = new ticker( frameTime );

		// Positions are captured once here, so moving the child objects later has no effect. If no
		// child array comes back, the transform's current position becomes the only start
		// position.
		Transform[] startPositionGameObjects = HelpUnity.GetChildren( startPositionsGroup );
		int numberOfPositions;
		if( startPositionGameObjects != null )
		{
			numberOfPositions = startPositionGameObjects.Length;
			startPositions = new Vector3[numberOfPositions];
			for( int i=0; i<numberOfPositions; i++ )
				startPositions[i] = startPositionGameObjects[i].position;
		}
		else
		{
			numberOfPositions = 1;
			startPositions = new Vector3[1];
			startPositions[0] = animationTransform.position;
		}
		positionIndex = new randIndex( numberOfPositions );

		// Cleared so no position is forced until ForceNextPositionTo is called.
		nextPositionForcedTo = notForcedFlag;
	}

	#endregion

	#region configurationForThisPeak

	public void Name( string newName )
	{
		nameStored = newName;
		isNamed = true;
	}

	public void Retexture( Texture newTexture, bool useSharedMaterial = false )
	{
		frames.Retexture( newTexture, useSharedMaterial );
	}

	/// <summary>
	/// The new texture applies now. The caller supplies oldTexture, which is put back when this
	/// peak finishes exiting.
	/// </summary>
	public void RetextureThisPeak( Texture newTexture, Texture oldTexture, bool useSharedMaterial = false )
	{
		frames.Retexture( newTexture, useSharedMaterial );
		originalTexture = oldTexture;
		isTemporarilyRetextured = true;
		usedSharedToRetexture = useSharedMaterial;
	}

	public bool ForceNextPositionTo( int forcedPositionNum )
	{
		// Out-of-range numbers return false and change nothing. An accepted number applies only to
		// the next Offscreen step and is then cleared.
		if( !positionIndex.Contains( forcedPositionNum ) )
			return false;

		nextPositionForcedTo = forcedPositionNum;
		return true;
	}

	#endregion
	
	public bool isFinishedPeaking
	{
		get
		{
			// Frames advance on the frame timer except while turning, when TurnTowards steps the
			// frames itself.
			if( isntTurning && frameTimer.tick )
				frames.ShowNextFrame();
			
			switch( state )
			{
				#region Offscreen
			case State.Offscreen:

				int positionIndexToUse;
				if( nextPositionForced )
				{
					positionIndexToUse = positionIndex.ForcedTo( nextPositionForcedTo );
					nextPositionForcedTo = notForcedFlag;
				}
				else
				{
					positionIndexToUse = positionIndex.next;
				}
				// The character jumps straight to the chosen start position.
				animationTransform.position = startPositions[ positionIndexToUse ];

				// A negative start x means entering from the left and moving in +x; otherwise it
				// enters from the right and moves in -x.
				isEnteringFromLeft = HelpMath.IsNegative( animationTransform.position.x );
				moveDirection = isEnteringFromLeft ? 1 : -1;				

				if( isNamed )
				{
					Debug.Log( string.Format( "{0} entering from position: {1} of {2} (Screen {3})", name, positionIndexToUse + 1, startPositions.Length, isEnteringFromLeft ? "Left" : "Right" ) );
				}

				// The target is mirrored so both sides stop the same distance from x = 0.
				peakPosCurrent = isEnteringFromLeft ? peakPos : -peakPos;

				state = State.Entering;
				ShowStartingState();
				break;
				#endregion

				#region Entering
			case State.Entering:
				
				HelpUnity.SpeedX( animationTransform, velocities.x * moveDirection );
				
				// Snapping to the target removes any overshoot; for example, x at 0.52 after a
				// step becomes 0.5.
				if( HasReached( peakPosCurrent, true ) )
				{
					HelpUnity.SetX( animationTransform, peakPosCurrent, false );
					state = State.TurningToPeak;
					ShowNextState();
				}
				break;
				#endregion
				
				#region TurningToPeak
			case State.TurningToPeak:
				
				TurnTowards( State.Peaking );

				break;
				#endregion

				#region Peaking
			case State.Peaking:

				// Only the y position changes while hovering; x stays at the peak position.
				if(isHovering)
					HelpUnity.SetY( animationTransform, hoverHeightCurrent, true );

				// peakTimer also drives the hover wave through percentElapsed.
				if( peakTimer.tick )
				{
					state = State.TurningToExit;
					ShowNextState();
				}
				break;
				#endregion
				
				#region TurningToExit
			case State.TurningToExit:
				
				TurnTowards( State.Exiting );
				
				break;
				#endregion
				
				#region Exiting
			case State.Exiting:

				HelpUnity.SpeedX( animationTransform, velocities.x * moveDirection, true );
				
				// Exiting is complete once x is back at the start x, checked in the direction
				// opposite to entry.
				if( HasReached( startPosition.x, false ) )
				{
					state = State.Offscreen;
					// Frames are hidden while offscreen, and any temporary texture is restored
					// before true is returned.
					frames.Hide();

					if( isTemporarilyRetextured )
					{
						frames.Retexture( originalTexture, usedSharedToRetexture );
						isTemporarilyRetextured = false;
					}

					return true;
				}
				break;
				#endregion

			default:
				// Only reached for a value outside the six states.
				Debug.LogError( HelpProof.ErrorUnexpected<State>( state, "peaker State" ) );
				break;
			}
			
			return false;
		}
	}
	
	/// <summary>
	/// On the first tick of the turn timer, one in-between frame is shown. On the next tick the
	/// state switches and the ticks are reset, so the following turn again gets its in-between
	/// frame.
	/// </summary>
	private void TurnTowards( State turnTowards )
	{
		if( turnTimer.tick )
		{
			if( turnTimer.wasFirstTick )
			{
				ShowNextFrame();
			}
			else
			{
				state = turnTowards;
				ShowNextState();
				turnTimer.ResetTicks();
			}
		}
	}

	private bool HasReached( float xDestination, bool enteringScreen )
	{
		// Uses >= when entering from the left or exiting after a right entry, and <= otherwise.
		// For example, a left entry with target 0.5 finishes at x >= 0.5, and exiting back to a
		// start x of -3 finishes at x <= -3.
		if( ( isEnteringFromLeft && enteringScreen ) || ( isEnteringFromRight && !enteringScreen ) )
			return animationTransform.position.x >= xDestination;

		return animationTransform.position.x <= xDestination;
	}

	/// <summary>
	/// The set is walked forward for a left entry and backward for a right entry, so a right entry
	/// plays the sequences in reverse, starting from the last one.
	/// </summary>
	private void ShowNextState()
	{
		if( isEnteringFromLeft )
			frames.ShowNext();
		else
			frames.ShowPrevious();
	}

	private void ShowNextFrame()
	{
		if( isEnteringFromLeft )
			frames.ShowNextFrame();
		else
			frames.ShowPreviousFrame();
	}

	/// <summary>
	/// Leaves the first sequence shown for a left entry and the last for a right entry, matching
	/// the direction ShowNextState walks.
	/// </summary>
	private void ShowStartingState()
	{
		if( isEnteringFromLeft )
			frames.ShowFirst();
		else
			frames.ShowLast();

		frames.Hide();

		if( isEnteringFromLeft )
			frames.ShowFirst();
		else
			frames.ShowLast();
	}

	private float hoverHeightCurrent
	{
		get
		{
			// Offsets the start y by hoverAmmount times HelpMath.Wave11 of the peak timer's
			// elapsed fraction, so the hover follows the peak timing; with hoverAmmount 0 this is
			// just the start y.
			return startPosition.y + hoverAmmount * HelpMath.Wave11( peakTimer.percentElapsed );
		}
	}
}
