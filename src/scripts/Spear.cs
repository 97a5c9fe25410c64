/*
 * InitSpear records the start height, resets the cycle and picks the speed from the score; the
 * owner then calls UpdateMovement each frame for a one-second wait, a 1.5-unit rise and a fall
 * back. The sound plays at each rise only while sound is on and EnableSpearSounds was called since
 * the last init.
 */
using UnityEngine;

// A spear trap: thrusts up out of where it is placed, draws back and waits, again and again
public class Spear : MonoBehaviour
{
	Vector3 spearStartPos;
	bool thrusting = false;
	bool movingUp = true;

	float thrustVelocity = 8.0f;
	float thrustVelocityEasy = 6.0f;
	float thrustVelocityMedium = 8.0f;
	float thrustVelocityHard = 10.0f;
	float thrustHeight = 1.5f;

	float waitDelay = 1.0f;
	float waitTimer = 0.0f;

	public Transform thrustSound;
	public Transform spearFrame;

	private bool spearSoundDisabled = true;

	public void InitSpear(Vector3 startPos, int currentScore)
	{
		spearStartPos = startPos;
		spearSoundDisabled = true;
		thrusting = false;
		movingUp = true;
		waitTimer = 0.0f;

		// A score equal to a threshold stays in the slower tier; above hard gives speed 10, above
		// medium 8, else 6.
		if (currentScore > GlobalSettings.hardDifficultyScore)
		{
			thrustVelocity = thrustVelocityHard;
		}
		else if (currentScore > GlobalSettings.mediumDifficultyScore)
		{
			thrustVelocity = thrustVelocityMedium;
		}
		else
		{
			thrustVelocity = thrustVelocityEasy;
		}
	}

	public bool IsVisible()
	{
		if (spearFrame.GetComponent<Renderer>().isVisible)
		{
			return true;
		}
		return false;
	}

	public void DisableSpearSounds()
	{
		spearSoundDisabled = true;
	}

	public void EnableSpearSounds()
	{
		spearSoundDisabled = false;
	}

	public void UpdateMovement(Transform thePlayer)
	{
		if (!thrusting)
		{
			waitTimer += Time.smoothDeltaTime;
			if (waitTimer >= waitDelay)
			{
				waitTimer = 0.0f;
				thrusting = true;
				movingUp = true;
				if (GlobalSettings.soundEnabled && !spearSoundDisabled)
				{
					thrustSound.GetComponent<AudioSource>().Play();
				}
			}
			return;
		}

		float direction = movingUp ? 1.0f : -1.0f;
		// At speed 10 and a 0.02 s frame the spear moves 0.2 a step, reaching 1.5 in about 8
		// frames.
		transform.position = new Vector3(transform.position.x, transform.position.y + direction * thrustVelocity * Time.smoothDeltaTime, transform.position.z);

		if (movingUp && transform.position.y - spearStartPos.y >= thrustHeight)
		{
			transform.position = new Vector3(transform.position.x, spearStartPos.y + thrustHeight, transform.position.z);
			movingUp = false;
		}
		else if (!movingUp && transform.position.y <= spearStartPos.y)
		{
			transform.position = new Vector3(transform.position.x, spearStartPos.y, transform.position.z);
			thrusting = false;
		}
	}
}
