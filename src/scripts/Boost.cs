using UnityEngine;

// A springboard: the frog that lands on it is launched (GamePlay does the launch while IsBoosting)
public class Boost : MonoBehaviour
{
	private const string playerTag = "Player";

	// the board at rest, then sprung
	public Renderer[] boostFrames = new Renderer[2];
	private sequence frames;

	private bool boosting = false;
	private bool sprung = false;
	private float sprungDelay = 0.3f;
	private float sprungTimer = 0.0f;

	void OnEnable()
	{
		frames = new sequence(boostFrames);
	}

	public void InitBoost(Vector3 startPos, int currentScore)
	{
		boosting = false;
		ShowFrame(false);
	}

	public bool IsBoosting()
	{
		return boosting;
	}

	public void FinishBoosting()
	{
		boosting = false;
		ShowFrame(true);
	}

	public void UpdateMovement(Transform thePlayer)
	{
		if (sprung)
		{
			sprungTimer += Time.smoothDeltaTime;
			if (sprungTimer >= sprungDelay)
			{
				ShowFrame(false);
			}
		}
	}

	private void ShowFrame(bool showSprung)
	{
		sprung = showSprung;
		sprungTimer = 0.0f;
		frames.Show(sprung ? 1 : 0);
	}

	void OnTriggerEnter(Collider other)
	{
		if (GlobalSettings.playerAlive && other.gameObject.tag == playerTag)
		{
			boosting = true;
		}
	}
}
