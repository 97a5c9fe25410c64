/*
 * Moves a roof cat through four states. It waits until the living frog is between 1 and 8 units to
 * its right, then chases it, running faster when the frog is far ahead. It gives up for good once
 * the frog dies or gets more than 8 units away. OnReset puts it back to waiting, OnUpdateMovement
 * advances the states each time it is called, and SetAttacking moves it into and out of the
 * pounce.
 */
using UnityEngine;

// Waits on a roof; when the frog has jumped past it, it gives chase along the roof
public class Cat : EnemyChaser
{
	private enum State
	{
		Waiting = 0,
		Chasing = 1,
		Attacking = 2,
		GivenUp = 3
	}

	private const float waitingFrameTime = 0.4f;
	private const float chasingFrameTime = 0.15f;

	private const float activationDistance = 1f;
	private const float giveUpDistance = 8f;
	private const float farDistance = 3f;
	private const float normalVelocity = 3f;
	private const float farVelocityMultiplier = 1.5f;

	private State state;

	private bool isChasing { get { return state == State.Chasing; } }

	public void InitCat (Vector3 startPosition, int currentScore)
	{
		Initialize (startPosition, currentScore);
	}

	public void DisableCat ()
	{
		Disable ();
	}

	public void EnableCatSounds ()
	{
		EnableSounds ();
	}

	public void DisableCatSounds ()
	{
		DisableSounds ();
	}

	protected override void OnInitialize ()
	{
		// nothing to initialize
	}

	protected override void OnReset ()
	{
		state = State.Waiting;
		SetFrameTime (waitingFrameTime);
		ShowWaitingFrames ();
	}

	protected override void OnUpdateFrame ()
	{
	}

	protected override void OnUpdateMovement (Transform thePlayer)
	{
		// Positive when the frog is to the right of the cat, that is, has jumped past it; height
		// is ignored.
		float distance = thePlayer.position.x - transform.position.x;
		switch (state) {
		case State.Waiting:
			// A frog within 1 unit, or to the left, leaves the cat waiting.
			if (GlobalSettings.playerAlive && distance > activationDistance && distance < giveUpDistance) {
				state = State.Chasing;
				SetFrameTime (chasingFrameTime);
				ShowMovingFrames ();
				PlaySound ();
			}
			break;
		case State.Chasing:
			if (GlobalSettings.playerDead || distance > giveUpDistance) {
				// The frog got away (or is gone): sit back down
				state = State.GivenUp;
				SetFrameTime (waitingFrameTime);
				ShowWaitingFrames ();
			} else if (distance > 0f) {
				// The cat only moves while the frog is ahead: distance 5 gives 4.5 (3 × 1.5), and
				// distance 2 gives 3.
				HelpUnity.SpeedX (transform, distance > farDistance ? normalVelocity * farVelocityMultiplier : normalVelocity);
			}
			break;
		case State.Attacking:
		// GivenUp is left only through OnReset or SetAttacking(false), and Attacking only through
		// SetAttacking.
		case State.GivenUp:
			break;
		}
	}

	public void SetAttacking (bool isAttacking, Vector3 victimPosition)
	{
		if (isAttacking) {
			// Pounce on the frog
			state = State.Attacking;
			// Only x snaps to the frog; the cat keeps its own height and depth.
			transform.position = new Vector3 (victimPosition.x, transform.position.y, transform.position.z);
			ShowEatingFrame ();
		} else {
			state = State.Waiting;
			ShowWaitingFrames ();
		}
	}

	public bool IsChasing ()
	{
		return isChasing;
	}
}
