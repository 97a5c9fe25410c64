/*
 * Snaps a landing player to the collision point's height, keeping its x and z; a false landing
 * changes nothing.
 */
using UnityEngine;

public class Ground : Platform 
{
	public Transform collisionPoint;

	public void SetLanded(bool landed, Transform thePlayer)
	{
		if (landed)
		{
			SnapPlayerToLandSurface(thePlayer, collisionPoint);
		}
	}
	
	public virtual void SnapPlayerToLandSurface(Transform thePlayer, Transform collisionPoint)
	{
		thePlayer.position = new Vector3(thePlayer.position.x, collisionPoint.position.y, thePlayer.position.z);
	}
}
