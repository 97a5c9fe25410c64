/*
 * Bobs a chopper up and down above a start height. UpdateMovement rises at chopperVelocity until
 * moveRadius above the start, then sinks back to the start and repeats. Update flips the blade
 * frames every 0.1 seconds and restarts the looping sound. InitChopper must run before
 * UpdateMovement, since it sets the start height and picks the radius from the score. The sound
 * stays off after each reset until EnableChopperSounds is called.
 */
using UnityEngine;

// A chopper over the water: rises from where it is placed and sinks back, again and again
public class Chopper : MonoBehaviour
{
	/// <summary>
	/// Only y is ever changed, so the x term in UpdateMovement adds nothing.
	/// </summary>
	Vector3 moveVector = new Vector3(0, 5, 0);
	Vector3 chopperStartPos;
	bool movingUp = true;
	float chopperVelocity = 5.0f;
	float moveRadius = 2.9f;

	float hardMoveRadius = 3.1f;
	float mediumMoveRadius = 2.7f;
	float easyMoveRadius = 2.1f;

	float chopperFrameDelay = 0.1f;
	float chopperFrameTimer = 0.0f;

	public Transform chopperSound;
	public Renderer[] chopperFrames = new Renderer[2];
	sequence blades;

	private bool chopperSoundDisabled = true;

	public void ResetChopper() {
		chopperSoundDisabled = true;

		moveVector = new Vector3(0, chopperVelocity, 0);
		movingUp = true;
		chopperFrameTimer = 0.0f;
	}

	public void InitChopper(Vector3 startPos, int currentScore) {
		ResetChopper();

		chopperStartPos = startPos;

		// Strictly greater, so a score exactly at the hard threshold falls through to the medium
		// check.
		if (currentScore > GlobalSettings.hardDifficultyScore) {
			moveRadius = hardMoveRadius;
		} else if (currentScore > GlobalSettings.mediumDifficultyScore) {
			moveRadius = mediumMoveRadius;
		} else {
			moveRadius = easyMoveRadius;
		}
	}

	void OnEnable () {
		// Shows the first blade frame and hides the other.
		blades = new sequence(chopperFrames);
	}

	void Update () {
		chopperFrameTimer += Time.smoothDeltaTime;
		// The timer restarts at zero instead of subtracting the delay, so any overshoot is
		// dropped.
		if (chopperFrameTimer >= chopperFrameDelay) {
			blades.ShowNext();
			// The sound is only started here; DisableChopperSounds just keeps it from being
			// started again.
			if (GlobalSettings.soundEnabled && !chopperSoundDisabled && !chopperSound.GetComponent<AudioSource>().isPlaying) {
				chopperSound.GetComponent<AudioSource>().Play();
			}
			chopperFrameTimer = 0.0f;
		}
	}

	/// <summary>
	/// True while either blade frame is drawn by some camera.
	/// </summary>
	public bool IsVisible () {
		foreach (Renderer frame in chopperFrames) {
			if (frame.isVisible) {
				return true;
			}
		}
		return false;
	}

	public void DisableChopperSounds() {
		chopperSoundDisabled = true;
	}

	public void EnableChopperSounds() {
		chopperSoundDisabled = false;
	}

	public void UpdateMovement(Transform thePlayer) {
		transform.position = new Vector3(transform.position.x + moveVector.x * Time.smoothDeltaTime,
		                                 transform.position.y + moveVector.y * Time.smoothDeltaTime,
		                                 transform.position.z);

		float yStart = chopperStartPos.y;
		float yCur = transform.position.y;
		if (movingUp) {
			// The chopper is clamped to exactly start plus radius, so a long frame can't raise the
			// peak: with start 0 and radius 2.1, reaching 2.3 puts it back at 2.1 and turns it
			// down.
			if (yCur - yStart >= moveRadius) {
				moveVector.y = -chopperVelocity;
				transform.position = new Vector3(transform.position.x, yStart + moveRadius, transform.position.z);
				movingUp = false;
			}
		} else {
			// The chopper is clamped to the start height on the way down in the same way.
			if (yCur <= yStart) {
				moveVector.y = chopperVelocity;
				transform.position = new Vector3(transform.position.x, yStart, transform.position.z);
				movingUp = true;
			}
		}
	}
}
