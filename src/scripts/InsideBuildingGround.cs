/*
 * Lands the player on indoor ground by setting their y to 1.95 units above this object's origin,
 * keeping x and z.
 */
using UnityEngine;

public class InsideBuildingGround : Ground 
{
	public InsideBuildingGround()
	{
	}
	
	public override void SnapPlayerToLandSurface(Transform thePlayer, Transform collisionPoint)
	{
        thePlayer.position = new Vector3(thePlayer.position.x, this.transform.position.y + 1.95f, thePlayer.position.z);
	}
}
