/*
 * Lands the player on an indoor crate by setting their y to 1.2 units above the crate's origin,
 * keeping x and z.
 */
using UnityEngine;

public class InsideBuildingCrate : Ground 
{
	public InsideBuildingCrate()
	{
	}
	
	public override void SnapPlayerToLandSurface(Transform thePlayer, Transform collisionPoint)
	{
        thePlayer.position = new Vector3(thePlayer.position.x, this.transform.position.y + 1.2f, thePlayer.position.z);
	}
}
