/*
 * Crab enemy that only sets a 0.15-second animation frame time when initialized; its reset,
 * movement and frame hooks do nothing.
 */
using UnityEngine;

public class Crab : EnemySimple
{
	// Frame settings
	const float crabFrameTime = 0.15f;

	protected override void OnInitialize ()
	{
		SetFrameTime (crabFrameTime);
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
