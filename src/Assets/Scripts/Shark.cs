/*
 * Drives a shark that, once StartShark is called and a one-second delay passes, swims right at the
 * speed chosen by SetSharkSpeed. If SetSharkUnderwaterAttack has set a maximum x, reaching it
 * clamps the position and triggers StartAttack. The attack rises until it is jumpDistance above
 * the start height or a frog is caught, then sinks back. A normal attack lands at the start height
 * and shows the fin again. An underwater attack sinks slower and halts the shark. Pause freezes
 * all of Update.
 */
using UnityEngine;

public class Shark : MonoBehaviour {

	private float currentSharkSpeed = 0;
	private float sharkSpeedSlow = 2;
	private float sharkSpeedMedium = 7;
	private float sharkSpeedFast = 10;
	private float sharkJumpSpeed = 6;



	
	private float sharkStartTimer = 0;
	private float sharkStartDelay = 1;
	private float jumpDistance = 5;  // for normal atack
	private float underwaterAttackJumpDistance = 2;
	private float normalAttackJumpDistance = 4;
	
	public Transform sharkFin;
	public Transform sharkAttack;
	public Transform sharkAttackCaught;
	public Transform sharkLegs;
	
	
	
	private Transform currentJumpTransform;
	
	private bool started = false;
	private bool attacking = false;
	private bool jumpingUp = true;
	private bool noMoreJumps = false;
	
	
	private Vector3 sharkStartPos;
	
	private bool paused = false;
	
	private bool setMaxXPos = false;
	private bool underwaterAttack = false;
	private float maxXPos;
	public enum SharkSpeed
	{ 
		SPEED_PAUSED, SPEED_SLOW, SPEED_MED, SPEED_FAST
		
	}

	private bool frogCaught = false;
	private bool hasUnderwaterAttacked = false;
	// Use this for initialization
	void Start () {
	
		currentJumpTransform = sharkAttack;
		
		HideItem(sharkAttackCaught);
		HideItem(sharkAttack);
		ShowItem(sharkFin);
		
		sharkStartPos = transform.position;
		
		currentSharkSpeed = sharkSpeedSlow;
		
		// Start replaces the field's initial 5 with the normal distance of 4;
		// SetSharkUnderwaterAttack switches it to 2.
		jumpDistance = normalAttackJumpDistance;
		int currentFrog = GlobalSettings.GetCurrentFrog();
		// The texture name is built from the current frog index, so frog 3 loads "LEGS_3".
		Texture2D legTexture = (Texture2D)Resources.Load("LEGS_"+currentFrog, typeof(Texture2D));
		sharkLegs.GetComponent<Renderer>().material.mainTexture = legTexture;
 	}
	
	public void StartShark() {
		started = true;
	}
	
	public void SetSharkUnderwaterAttack(float sharkX) {
		setMaxXPos = true;
		maxXPos = sharkX;
		underwaterAttack = true;
		jumpDistance = underwaterAttackJumpDistance;
	}
	
	public void CatchFrog() {
		
		HideItem(sharkFin);
		HideItem(sharkAttack);
		ShowItem(sharkAttackCaught);
		currentJumpTransform = sharkAttackCaught;
		frogCaught = true;
	}
	
	public void SetSharkSpeed(SharkSpeed theSpeed) {
		if(theSpeed == SharkSpeed.SPEED_SLOW) {
			currentSharkSpeed = sharkSpeedSlow;
		}
		else if(theSpeed == SharkSpeed.SPEED_MED) {
			currentSharkSpeed = sharkSpeedMedium;
		}
		else if(theSpeed == SharkSpeed.SPEED_FAST) {
			currentSharkSpeed = sharkSpeedFast;
		}
		else if(theSpeed == SharkSpeed.SPEED_PAUSED) {
			currentSharkSpeed = 0;
		}
	}	
	
	public void ResetShark() {
		
	}
	
	public void StopShark() {
		
	}
	
	/// <summary>
	/// Reports an underwater attack at most once, because the flag is cleared as it is read.
	/// </summary>
	public bool HasUnderwaterAttacked() {
		if(hasUnderwaterAttacked) {
			hasUnderwaterAttacked = false;
			return true;
		}
		return false;
	}
	
	public void StartAttack() {
		
		if(underwaterAttack) {
			ShowItem(sharkAttackCaught);
			HideItem(sharkFin);
			attacking = true;
			hasUnderwaterAttacked = true;
		}
		else {
			ShowItem(sharkAttack);
			HideItem(sharkFin);
			attacking = true;
		}
	}
	
	/// <summary>
	/// Hiding shifts the item 999999 units left; the -500 test keeps a second hide from shifting it
	/// again, and ShowItem reverses it.
	/// </summary>
	private void HideItem(Transform theItem) {
		if(theItem.position.x > -500) {
			theItem.position = new Vector3(theItem.position.x - 999999, theItem.position.y, theItem.position.z);
		}
	}

	private void ShowItem(Transform theItem) {
		if(theItem.position.x < -500) {
			theItem.position = new Vector3(theItem.position.x + 999999, theItem.position.y, theItem.position.z);
		}
	}
	
	public void Pause()
	{
		paused = true;
	}
	
	public void Resume()
	{
		paused = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(paused) {
			return;	
		}
	
		if(started) {
			if(attacking) {
				if(jumpingUp) {
					transform.Translate(new Vector3(0, sharkJumpSpeed * Time.smoothDeltaTime, 0));
					// A caught frog ends the climb at once, whatever height has been reached.
					if(frogCaught || transform.position.y - sharkStartPos.y > jumpDistance) {
						jumpingUp = false;
					}
				}
				else {
					// Come back down
					if(underwaterAttack) {
						// An underwater attack descends at a third of the jump speed, so 6 / 3 = 2
						// units per second.
						transform.Translate(new Vector3(0, -(sharkJumpSpeed / 3) * Time.smoothDeltaTime, 0));
					}
					else {
						transform.Translate(new Vector3(0, -sharkJumpSpeed * Time.smoothDeltaTime, 0));
					}
					
					// check if back at start position
					if(underwaterAttack) {
						// The shark sinks to 3 units below its start before snapping back;
						// clearing started keeps it still until StartShark runs again.
						if(transform.position.y < sharkStartPos.y-3) {
							transform.position = new Vector3(transform.position.x, sharkStartPos.y, transform.position.z);
							attacking = false;
							started = false;
						}
					}					
					
					if(!underwaterAttack) {
						if(transform.position.y < sharkStartPos.y) {
							transform.position = new Vector3(transform.position.x, sharkStartPos.y, transform.position.z);
							attacking = false;
							if(!underwaterAttack) {
								// Resetting jumpingUp lets the next attack climb again, and the
								// fin replaces both attack visuals.
								jumpingUp = true;
								HideItem(sharkAttackCaught);
								HideItem(sharkAttack);
								ShowItem(sharkFin);
							}
							else {
								jumpingUp = false;
							}
						}
					}
				}
			}
			else {
				// The delay accumulates smoothed frame time, so with a delay of 1 the motion
				// begins about a second after StartShark.
				if(sharkStartTimer > sharkStartDelay) {
				// Begin shark motion
				
				
				
				transform.Translate(currentSharkSpeed * Time.smoothDeltaTime, 0, 0);
				if(setMaxXPos) {
					if(transform.position.x > maxXPos) {
						// The shark is clamped to maxXPos before attacking. While attacking is
						// true, this movement branch is skipped.
						transform.position = new Vector3( maxXPos, transform.position.y, transform.position.z);
						StartAttack();
					}
				}
				}
				else {
					sharkStartTimer += Time.smoothDeltaTime;
				}
			}
			
		}
		
	}
}
