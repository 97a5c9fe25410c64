/*
 * Crocodile chaser run by a state machine in OnUpdateMovement. It waits until the player is ahead
 * within range, then chases while matching the player's height, and switches to near frames when
 * close. Touching the player sets isTryingToEat, after which ConfirmEat chooses between eating, a
 * harmless bite or death. Eating plays a timed suck animation on the victim's renderer, after
 * which the croc slows and sinks until grounded. If the player dies mid-chase the croc swims
 * straight on, and a lake-end trigger parks it in a state with no movement branch.
 */
using UnityEngine;

public class Croc : EnemyChaser
{
	private enum State
	{
		Waiting = 0,
		Chasing = 1,
		ChasingNear = 2,
		Eating = 3,
		Eaten = 4,
		Grounded = 5,
		ContinueingStraight = 6,
		StoppedAtEnd = 7,
		Dead = 8
	}

	private const string endOfLakeTag = "LakeEnd";
	private const string playerTag = "Player";

	private static HelpMath.Range verticalTrackingSpeedRange = new HelpMath.Range (1f, 6f);
	private static HelpMath.Range yPositionRange = new HelpMath.Range (-7.7f, -2.8f);

	private const float frameTime = 0.2f;
	private const float frameTimeAfterEating = 0.5f;
	private const float eatingTime = 0.5f;
	private const int eatingSucks = 2;
	private const float suckFoodInAmmount = 1f;
	private const float eatenDecceleration = 1f;
	private const float sinkingAcceleration = 1f;

	/// <summary>
	/// Horizontal speed tiers by distance to the player: beyond 5 units the speed is 6/s, beyond 4
	/// it is 4/s, beyond 2 it is 3/s, otherwise 2/s. Under 1.5 the near frames show, and at 1 or
	/// less the croc stops.
	/// </summary>
	private const float farthestDistance = 5f;
	private const float fartherDistance = 4f;
	private const float farDistance = 2f;
	private const float nearDistance = 1.5f;
	private const float aboveDistance = 1f;
	private const float farthestVelocityMultiplier = 3f;
	private const float fartherVelocityMultiplier = 2f;
	private const float farVelocityMultiplier = 1.5f;
	private const float normalVelocity = 2f;
	private const float verticalSmoothTrackingPercent = 0.05f;

	private const float playerOffsetY = 0.206f;
	private const float activationDistance = 2.3f;

	private Vector2 velocity;
	private float sinkingVelocity;
	private State state;
	private bool isTryingToEat;

	private timer eatingTimer;
	private Renderer playerInMouth;

	private bool isNear { get { return state == State.ChasingNear; } }
	private bool isEatingPlayer { get { return state == State.Eating; } }
	private bool hasEatenPlayer { get { return state == State.Eaten; } }
	private bool isChasing { get { return state == State.Chasing || state == State.ChasingNear; } }
	private bool isNotNear { get { return !isNear; } }
	private bool isNotEatingPlayer { get { return !isEatingPlayer; } }
	private bool hasNotEatenPlayer { get { return !hasEatenPlayer; } }
	private bool isNotChasing { get { return !isChasing; } }
	private bool isNotTryingToEat { get { return !isTryingToEat; } }

	protected override void OnInitialize ()
	{
		// nothing to initialize
	}

	protected override void OnReset ()
	{
		velocity.x = 0f;
		sinkingVelocity = 0f;
		// Cleared only here, so after one player contact ConfirmEat stays live until the next
		// reset.
		isTryingToEat = false;
		if (eatingTimer == null) {
			eatingTimer = new timer (eatingTime);
		} else {
			eatingTimer.Reset ();
		}
		state = State.Waiting;
		SetFrameTime (frameTime);
		ShowWaitingFrames ();
	}

	private void OnNonDeadlyBite ()
	{
		ShowMovingFrames ();
	}

	protected override void OnUpdateFrame ()
	{
		
	}

	protected override void OnUpdateMovement (Transform thePlayer)
	{
		switch (state) {
		case State.Waiting:
			// Chasing starts only when the croc is between 2.3 and 12.3 units behind the player.
			// For example, with the player at x 10, a croc at x 0 qualifies while one at x 9 does
			// not.
			if (transform.position.x < thePlayer.position.x - activationDistance) {
				if (transform.position.x > thePlayer.position.x - activationDistance - 10f) {
					state = State.Chasing;
					velocity.x = normalVelocity;
					ShowMovingFrames ();
				}
			}
			break;
		case State.Chasing:
		case State.ChasingNear:
			if (GlobalSettings.playerAlive) {
				// Check vertical position of player;
				float playerPercent = yPositionRange.ToPercent01 (thePlayer.position.y + playerOffsetY);
				bool clampedAtMax;
				bool clampedAtMin;
				float currentPercent = yPositionRange.ToPercent01 (transform.position.y, out clampedAtMax, out clampedAtMin);

				float percentDifference = (playerPercent - currentPercent);
				bool needToGoDown;
				percentDifference = HelpMath.Abs (percentDifference, out needToGoDown);
				// Stops vertical motion when the croc is already at an edge of yPositionRange and
				// the player lies further past that edge.
				if ((clampedAtMax && needToGoDown) || (clampedAtMin && !needToGoDown)) {
					velocity.y = 0f;
				} else {
					float smoothTracking = 1f;
					float direction = needToGoDown ? -1f : 1f;
					// The vertical speed is taken from verticalTrackingSpeedRange according to the
					// height gap as a fraction of yPositionRange, and is signed toward the player.
					velocity.y = verticalTrackingSpeedRange.FromPercent (percentDifference) * direction * smoothTracking;
				}

				// Example: a player 4.5 units ahead falls in the second tier, giving 2 × 2 = 4
				// units per second.
				float distance = thePlayer.position.x - transform.position.x;
				bool setNormalVelocity = true;
				if (distance > farthestDistance) {
					velocity.x = normalVelocity * farthestVelocityMultiplier;
				} else if (distance > fartherDistance) {
					velocity.x = normalVelocity * fartherVelocityMultiplier;
				} else if (distance > farDistance) {
					velocity.x = normalVelocity * farVelocityMultiplier;
				} else {
					setNormalVelocity = false;
					velocity.x = normalVelocity;
					if (distance < nearDistance) {
						// "Near" sprites
						if (isNotNear) {
							state = State.ChasingNear;
							ShowNearFrames ();
						}

						if (distance <= aboveDistance) {
							velocity.x = 0f;
						}
					}
				}

				// Only distances over 2 set setNormalVelocity, so leaving the close band restores
				// the moving frames. Between 1.5 and 2, the current frames are kept.
				if (setNormalVelocity && isNear) {
					state = State.Chasing;
					ShowMovingFrames ();
				}
			} else {
				// Player is dead - just keep heading the same way at a normal speed.
				velocity.x = normalVelocity;
				velocity.y = 0f;
				if (isNear) {
					state = State.Chasing;
					ShowMovingFrames ();
				}
				// This overrides the Chasing state just set, so the moving frames stay but from
				// now on the croc only drifts forward.
				state = State.ContinueingStraight;
			}

			if (velocity != Vector2.zero) {
				HelpUnity.SpeedXY (transform, velocity.x, velocity.y);
			}
			break;
		case State.Eaten:
		case State.Dead:
			// Horizontal speed bleeds off at 1 unit/s² down to 0, while the sinking velocity grows
			// more negative by 1 unit/s each second.
			velocity.x = Mathf.Max(0f, velocity.x - Time.deltaTime * eatenDecceleration);
			sinkingVelocity -= Time.deltaTime * sinkingAcceleration;
			HelpUnity.SpeedXY (transform, velocity.x, sinkingVelocity);
			// Snapped to the floor of yPositionRange, so the croc rests at exactly -7.7.
			if (transform.position.y <= yPositionRange.Min) {
				HelpUnity.SetY (transform, yPositionRange.Min, false);
				state = State.Grounded;
			}
			break;
		case State.Eating:
			eatingTimer.Update ();
			if (eatingTimer.hasElapsed) {
				eatingTimer.Reset ();
				state = State.Eaten;
				ShowEatenFrames ();
				SetFrameTime (frameTimeAfterEating);
			} else {
				// Moved directly rather than through SpeedXY, carrying the victim forward at
				// normal speed while the eating timer runs.
				transform.position = new Vector3 (transform.position.x + velocity.x * Time.smoothDeltaTime, transform.position.y, transform.position.z);
				if (playerInMouth != null) {
					// Animates the swallowed renderer's texture offset in two stepped in-and-out
					// pulses across the 0.5 s eating time.
					float suckPercentInOrOut = HelpMath.SteppedWave01 (eatingTimer.percentElapsed, eatingSucks);
					float suckPercentTowardsMouth = HelpMath.FromPercent (suckPercentInOrOut, 0f, 1f);
					playerInMouth.material.SetTextureOffset ("_MainTex", new Vector2 (0f, suckPercentTowardsMouth));
				}
			}
			break;
		case State.ContinueingStraight:
			if (velocity.x > 0f) {
				HelpUnity.SpeedX (transform, velocity.x);
			}
			break;
		case State.Grounded:
			break;
		}
	}

	public void SetAttacking (bool isAttacking, Vector3 victimPosition)
	{
		// Moves the croc halfway toward the victim horizontally, and down to whichever of the two
		// is lower.
		float y = Mathf.Min (transform.position.y, victimPosition.y);
		transform.position = new Vector3 ((victimPosition.x + transform.position.x) / 2f, y, transform.position.z);
	}

	public void ConfirmEat (bool isDeadlyBite, bool canEatPlayerNow = true)
	{
		// Ignored unless a player trigger contact has set isTryingToEat. Passing canEatPlayerNow
		// as false kills the croc instead.
		if (isTryingToEat) {
			if (canEatPlayerNow) {
				if (isDeadlyBite) {
					state = State.Eating;
					ShowEatingFrame ();
					velocity.x = normalVelocity;
					playerInMouth = GetFoodRenderer ();
				} else {
					OnNonDeadlyBite ();
				}
			} else {
				state = State.Dead;
				ShowDeadFrame ();
			}
		}
	}

	public void ShowScubaInMouth ()
	{
		ShowOverlays ();
	}

	public void HideScubaInMouth ()
	{
		HideOverlays ();
	}

	public bool IsChasing ()
	{
		return isChasing;
	}

	private void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag.Equals (endOfLakeTag)) {
			Debug.Log ("CROC: DEBUG: Reached end of lake here, stopping movement");
			state = State.StoppedAtEnd;
		}

		// Arms eating only once per reset, and only while the player lives and the croc is neither
		// eating nor done eating.
		if (isNotTryingToEat && GlobalSettings.playerAlive && other.gameObject.tag.Equals (playerTag) &&
			isNotEatingPlayer && hasNotEatenPlayer) {
			isTryingToEat = true;
		}
	}
}
