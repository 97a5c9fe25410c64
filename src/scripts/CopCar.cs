/*
 * Drives a chasing cop car and the bullet it fires. After StartCopCar, each Update moves the car
 * forward with the bullet riding along. StartAttack switches to a vertical phase in which the
 * bullet rises from the car. SetCopCarArrest switches to underwater mode, which has a shorter
 * rise, clamps the car's x and ends with a sink that clears started. The paused and started flags
 * gate Update entirely, and a siren timer replays the siren while the car is visible.
 */
using UnityEngine;

public class CopCar : MonoBehaviour
{
		public enum CopCarSpeed {
				SPEED_PAUSED = 0,
				SPEED_SLOWEST = 1,
				SPEED_SLOW = 2,
				SPEED_MED = 3,
				SPEED_FAST = 4
		}

		private float currentSpeed;

		private float speedSlowest = 1.4f;
		private float speedSlow = 2.0f;
		private float speedMedium = 7.0f;
		private float speedFast = 10.0f;
		private float bulletSpeed = 9.0f;
		private float bulletStartDelay = 1.0f;
		private float bulletStartTimer = 0.0f;

		/// <summary>
		/// This is the height the bullet must rise above bulletStartPos.y to end a rise: 6 for
		/// normal attacks, or 2 once SetCopCarArrest switches to underwater mode.
		/// </summary>
		private float jumpDistance = 15.0f;
		private float underwaterAttackJumpDistance = 2.0f;
		private float normalAttackJumpDistance = 6.0f;

		public Transform copCarFrame;

		public Transform bulletTransform;
		private Transform currentJumpTransform;
		public Transform bulletShootAudio;
		public Transform policeSirenAudio;
		private bool jumpingUp = true;
		private bool started = false;
		private bool attacking = false;
		private bool noMoreJumps = false;
		private Vector3 bulletStartPos;

		private bool paused = false;

		private bool setMaxXPos = false;
		private bool underwaterAttack = false;
		private float maxXPos;
	
		private bool frogCaught = false;
		private bool hasUnderwaterAttacked = false;

		void Start ()
		{
				
				ShowItem (copCarFrame);
				// Captured once; its y is the baseline for the bullet's rise height and for the
				// car's return and sink depth.
				bulletStartPos = transform.position;
				currentSpeed = speedSlowest;
				jumpDistance = normalAttackJumpDistance;

				int currentFrog = GlobalSettings.GetCurrentFrog ();
		}

		public void StartCopCar ()
		{
				started = true;
		}

		/// <summary>
		/// From here on, the car's x is clamped to bulletX while travelling, which is what lets
		/// GetCopCarReachedFrog's exact comparison succeed.
		/// </summary>
		public void SetCopCarArrest (float bulletX)
		{
				setMaxXPos = true;
				maxXPos = bulletX;
				underwaterAttack = true;
				jumpDistance = underwaterAttackJumpDistance;
		}

		public void CatchFrog ()
		{
				frogCaught = true;
		}

		/// <summary>
		/// SPEED_PAUSED only zeroes the forward speed. Unlike Pause, it leaves Update running, so
		/// the siren timer and attacks carry on.
		/// </summary>
		public void SetCopCarSpeed (CopCarSpeed theSpeed)
		{
				if (theSpeed == CopCarSpeed.SPEED_SLOWEST) {
						currentSpeed = speedSlowest;
				} else if (theSpeed == CopCarSpeed.SPEED_SLOW) {
						currentSpeed = speedSlow;
				} else if (theSpeed == CopCarSpeed.SPEED_MED) {
						currentSpeed = speedMedium;
				} else if (theSpeed == CopCarSpeed.SPEED_FAST) {
						currentSpeed = speedFast;
				} else if (theSpeed == CopCarSpeed.SPEED_PAUSED) {
						currentSpeed = 0.0f;
				}
		}

		public void ResetBullet ()
		{
				
		}

		public void StopBullet ()
		{
			
		}

		/// <summary>
		/// One-shot flag: returns true once per underwater StartAttack, then clears it.
		/// </summary>
		public bool HasUnderwaterAttacked ()
		{
				if (hasUnderwaterAttacked) {
						hasUnderwaterAttacked = false;
						return true;
				}
				return false;
		}

		/// <summary>
		/// A normal attack fires at once by snapping the bullet to the car and playing the shot. An
		/// underwater attack only raises the flag read by HasUnderwaterAttacked.
		/// </summary>
		public void StartAttack ()
		{
				if (underwaterAttack) {
						attacking = true;
						hasUnderwaterAttacked = true;
				} else {
						attacking = true;
						OnBulletShoot ();
				}
		}

		private void HideItem (Transform theItem)
		{
				// Shifting the item far to the left hides it without disabling it. The -500
				// threshold makes repeat calls harmless: x 3 becomes -999996 once and stays there.
				if (theItem.position.x > -500f) {
						theItem.position = new Vector3 (theItem.position.x - 999999f, theItem.position.y, theItem.position.z);
				}
		}

		private void ShowItem (Transform theItem)
		{
				if (theItem.position.x < -500f) {
						theItem.position = new Vector3 (theItem.position.x + 999999f, theItem.position.y, theItem.position.z);
				}
		}

		public void Pause ()
		{
				paused = true;
		}

		public void Resume ()
		{
				paused = false;
		}

		public bool GetFrogCaught ()
		{
				return frogCaught;
		}

		public bool GetIsAttacking ()
		{
				return attacking;
		}

		public void OnBulletHit ()
		{
				Helpers.HideItem (bulletTransform);
				Pause ();
		}

		public bool GetCopCarReachedFrog ()
		{
				// Exact float equality works because Update assigns maxXPos itself when it clamps
				// the car.
				if (transform.position.x == maxXPos) {
						return true;
				} else {
						return false;
				}
		}

		private void OnBulletShoot ()
		{
				bulletTransform.position = new Vector3 (transform.position.x, transform.position.y, bulletTransform.position.z);
				if (GlobalSettings.soundEnabled) {
						bulletShootAudio.GetComponent<AudioSource> ().Play ();	
				}
		}

		// Cop Car Siren Logic
		bool sirenEnabled = true;
		/// <summary>
		/// With the timer starting at 3 against an 8-second delay, the first siren plays about 5 s
		/// after the car starts running, then at most once every 8 s while the car is visible.
		/// </summary>
		float copCarSirenTimer = 3.0f;
		float copCarSirenDelay = 8.0f;

		public void DisableSiren ()
		{
				sirenEnabled = false;
		}

		void OnCopCarEnteredView ()
		{
				if (!sirenEnabled) {
						return;
				}
				if (copCarSirenTimer >= copCarSirenDelay) {
						copCarSirenTimer = 0.0f;
						if (GlobalSettings.soundEnabled) {
								policeSirenAudio.GetComponent<AudioSource> ().Play ();	
						}
				}
		}

		void Update ()
		{
				if (paused) {
						return;
				}
				if (!started) {
						return;
				}
				copCarSirenTimer += Time.smoothDeltaTime;

				if (transform.GetComponent<Renderer> ().isVisible) {
						OnCopCarEnteredView ();
				}

				if (attacking) {
						//Cop Car shooting down a bullet...

						if (jumpingUp) {
								
								//Move the bullet up
								bulletTransform.Translate (0, bulletSpeed * Time.smoothDeltaTime, 0);

								//Once we have reached our max jump distance with the bullet...stop the bullet jump
								if (frogCaught || bulletTransform.position.y - bulletStartPos.y > jumpDistance) {
										//Cancel Jump up
										jumpingUp = false;
										// Clearing attacking returns the next frame to travel,
										// with the bullet back on the car. The descent branch
										// below runs only if StartAttack sets attacking again
										// while jumpingUp is false.
										attacking = false;

										// Queued only when the rise ended without a catch, and
										// only if one is not already queued.
										if (!frogCaught && !AchievementManager.HasQueuedDodgedBulletAchievement()) {
												AchievementManager.QueueDodgedBulletAchievement();
										}
								}
						} else {
								//When we are coming back down
								//Move the cop car down
								if (underwaterAttack) {
										transform.Translate (0, -bulletSpeed / 3 * Time.smoothDeltaTime, 0);
								} else {
										transform.Translate (0, -bulletSpeed * Time.smoothDeltaTime, 0);
								}

								//Check to stop the cop car going under water for a underwater attack
								if (underwaterAttack && transform.position.y < bulletStartPos.y - 3.0f) {
										//Finish attacking for good since we have reached the end
										transform.position = new Vector3 (transform.position.x, bulletStartPos.y, transform.position.z);
										// Clearing started makes every later Update return early
										// until StartCopCar is called again.
										started = false;
								} else if (!underwaterAttack) {
										//Cop car returning from normal jump
										if (transform.position.y < bulletStartPos.y) {
												transform.position = new Vector3 (transform.position.x, bulletStartPos.y, transform.position.z);
												if (!underwaterAttack) {
														// Restores the rise for the next attack. Because
														// attacking stays true, the bullet starts climbing
														// again on the following frame.
														jumpingUp = true;
												}
										}
								}
						}
				} else {
						//Cop Car traveling forwards....
						//We are keeping our y position as well because if the cop car hits the ground it jumps 
						//so we need to make sure we keep following it 
						bulletTransform.position = new Vector3 (transform.position.x, transform.position.y, bulletTransform.position.z);
						if (bulletStartTimer > bulletStartDelay) {
								transform.Translate (currentSpeed * Time.smoothDeltaTime, 0f, 0f);
								if (setMaxXPos) {
										if (transform.position.x > maxXPos) {
												// Worked case: with maxXPos 10, a car at 9.98 moving
												// at 2 over a 0.02 s frame reaches 10.02 and is
												// snapped to exactly 10.
												transform.position = new Vector3 (maxXPos, transform.position.y, transform.position.z);
										}
								}
						} else {
								bulletStartTimer += Time.smoothDeltaTime;
						}
				}
		}
}
