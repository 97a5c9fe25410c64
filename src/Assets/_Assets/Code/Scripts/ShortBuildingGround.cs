using UnityEngine;

public class ShortBuildingGround : Ground {

	/// <summary>
	/// Puts the player 1.3 units above this ground's origin, keeping x and z.
	/// </summary>
	public override void SnapPlayerToLandSurface(Transform thePlayer, Transform collisionPoint)
	{
		// Force the player to be exactly on top of the street.
		thePlayer.position = new Vector3(thePlayer.position.x, transform.position.y + 1.3f, thePlayer.position.z);
	}
}
