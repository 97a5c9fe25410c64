/*
 * Park ground: landing places the player 1.59 units below its origin, and IsInLowerTerrain tests
 * whether the player's x lies strictly inside platformWidth centred on it.
 */
using UnityEngine;

public class ParkGround : Ground 
{
	public ParkGround()
	{
		
	}
	
	override public void SnapPlayerToLandSurface(Transform thePlayer, Transform collisionPoint)
	{
        thePlayer.position = new Vector3(thePlayer.position.x, this.transform.position.y - 1.59f, thePlayer.position.z);
	}
	
	override public bool IsInLowerTerrain(Transform thePlayer, float platformWidth)
	{
		if (thePlayer.position.x > transform.position.x - platformWidth/2)
		{
			if (thePlayer.position.x < transform.position.x + platformWidth/2)
			{
				return true;
			}
		}
		
		return false;
	}
}
