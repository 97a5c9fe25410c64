/*
 * An EnemySimple enemy whose only own setting is a 0.25 s frame time, set in OnInitialize; the
 * public methods just call the base, and the other hooks add nothing.
 */
using UnityEngine;

public class Snake : EnemySimple
{
	// Frame settings
	const float snakeFrameTime = 0.25f;

	public void InitSnake (Vector3 startPosition, int currentScore)
	{
		Initialize (startPosition, currentScore);
	}

	public void EnableSnakeSounds ()
	{
		EnableSounds ();
	}

	public void DisableSnakeSounds ()
	{
		DisableSounds ();
	}

	protected override void OnInitialize ()
	{
		SetFrameTime (snakeFrameTime);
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
