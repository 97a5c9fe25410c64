/*
 * Electric eel hazard that flickers between on and off frame objects every 0.3 s. It buzzes on
 * each switch to the on frame when sound is on globally and enabled for this eel. Its owner calls
 * InitEel to reset state and pick a swing radius from the score, then calls UpdateMovement each
 * frame to bounce the eel vertically around its start position. GroundEel stops the bounce at the
 * bottom, so the eel keeps descending.
 */
using UnityEngine;

public class Eel : MonoBehaviour
{
    	/// <summary>
    	/// The first climb uses this 5 units/s; every later reversal uses eelVelocity, which is 7.
    	/// </summary>
    	Vector3 moveVector = new Vector3(0, 5, 0);
		Vector3 eelStartPos;
    	bool movingUp = true;
    	float eelVelocity = 7.0f;
    	float moveRadius = 2.9f;

    	float hardMoveRadius = 3.1f;
    	float mediumMoveRadius = 2.7f;
    	float easyMoveRadius = 2.1f;

    	float eelFrameDelay = 0.30f;
    	float eelFrameTimer = 0.0f;
    	bool eelOn = true;

	    public Transform buzzSound;
		public Transform eelOnFrame,eelOffFrame;

		private int collisionCount = 0;
		private bool eelGrounded = false;

		/// <summary>
		/// Starts silent and is reset to silent, so EnableEelSounds must be called after each
		/// ResetEel for the eel to buzz.
		/// </summary>
		private bool eelSoundDisabled = true;

		public void ResetEel() {
			eelGrounded = false;
			eelSoundDisabled = true;

	    	moveVector = new Vector3(0, 5, 0);
	    	eelVelocity = 7.0f;
	    	moveRadius = 2.9f;
	    	movingUp = true;
	    	eelFrameTimer = 0.0f;
	    	eelFrameDelay = 0.30f;
	    	eelOn = true;
			collisionCount = 0;
		}

    	public void InitEel(Vector3 startPos, int cloudCount) {
			ResetEel();

	    	eelStartPos = startPos;	

	    	// The comparisons are strictly greater, so a cloudCount equal to a threshold gets the
	    	// easier radius.
	    	if (cloudCount > GlobalSettings.hardDifficultyScore) {
	    		moveRadius = hardMoveRadius;
	    	} else if (cloudCount > GlobalSettings.mediumDifficultyScore) {
	    		moveRadius = mediumMoveRadius;
	    	} else {
	    		moveRadius = easyMoveRadius;
	    	}
    	}

	 
		// Use this for initialization
		void Start () {
			// eelOn starts true, so the first toggle shows the on frame and flips eelOn to false.
			ToggleFrame();
		}
		
		// Update is called once per frame
		void Update () {
			eelFrameTimer += Time.smoothDeltaTime;
			if (eelFrameTimer >= eelFrameDelay) {
				ToggleFrame();
				eelFrameTimer = 0.0f;
			}
		}

		private void ToggleFrame()
		{
			if (eelOn) {
				Helpers.HideItem(eelOffFrame);
				Helpers.ShowItem(eelOnFrame);
				if (GlobalSettings.soundEnabled && !eelSoundDisabled) {
					buzzSound.GetComponent<AudioSource>().Play();			
				}
			} else {
				Helpers.HideItem(eelOnFrame);
				Helpers.ShowItem(eelOffFrame);
			}
			eelOn = !eelOn;
		}
		
		void OnTriggerEnter(Collider other)
		{
		}	

		public bool IsVisible () {
			if (eelOnFrame.GetComponent<Renderer>().isVisible || eelOffFrame.GetComponent<Renderer>().isVisible) {
				return true;
			}
			return false;
		}

		public void GroundEel() {
			eelGrounded = true;
		}

		public void DisableEelSounds() {
			eelSoundDisabled = true;
		}

		public void EnableEelSounds() {
			eelSoundDisabled = false;
		}

	    public void UpdateMovement(Transform theSkater) {
			transform.position = new Vector3(transform.position.x + moveVector.x * Time.smoothDeltaTime,
		                               transform.position.y + moveVector.y * Time.smoothDeltaTime,
		                               transform.position.z);

			float yMax = eelStartPos.y;
			float yCur = transform.position.y;
			bool alreadyMovingUp = false;
			if (movingUp) {
				alreadyMovingUp = true;
				//Eel OFF frame
				if (yCur - yMax >= moveRadius) {
					moveVector.y = -eelVelocity;
					moveVector.x = 0.0f;
					// Snapping to the turning point keeps overshoot from widening the swing. For
					// example, a radius of 2.1 around start y 0 turns at exactly 2.1 and -2.1.
					transform.position = new Vector3(transform.position.x,yMax + moveRadius, transform.position.z);
					movingUp = false;
				}
			} else {
				//Eel ON frame
				if (yMax - yCur >= moveRadius && !eelGrounded) {
					// When the eel is grounded this reversal never happens, and it keeps falling
					// at 7 units/s.
					moveVector.y = eelVelocity;
					moveVector.x = 0.0f;
					transform.position = new Vector3(transform.position.x,yMax - moveRadius, transform.position.z);
					movingUp = true;
				}
			}	
		}
}
