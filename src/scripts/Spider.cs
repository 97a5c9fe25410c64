/*
 * An EnemySimple enemy whose only own setting is a 0.2 s frame time, set in OnInitialize; the
 * public methods just call the base, and the other hooks add nothing.
 */
using UnityEngine;

public class Spider : EnemySimple
{
	// Frame settings
	const float spiderFrameTime = 0.2f;

	public void InitSpider (Vector3 startPosition, int currentScore)
	{
		Initialize (startPosition, currentScore);
	}

	public void EnableSpiderSounds ()
	{
		EnableSounds ();
	}

	public void DisableSpiderSounds ()
	{
		DisableSounds ();
	}

	protected override void OnInitialize ()
	{
		SetFrameTime (spiderFrameTime);
	}

	protected override void OnReset ()
	{
	}

	protected override void OnUpdateMovement (Transform thePlayer)
	{
	}

	protected override void OnUpdateFrame ()
	{
	}
}
