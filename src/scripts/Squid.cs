/*
 * An EnemySimple enemy whose only own setting is a 0.3 s frame time; its other hooks add nothing.
 */
using UnityEngine;

public class Squid : EnemySimple
{
	// Frame settings
	const float squidFrameTime = 0.3f;

	protected override void OnInitialize ()
	{
		SetFrameTime (squidFrameTime);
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
