/*
 * Lake ground. Landing sets the player 2.07 units below this object's origin. Both checks require
 * the player's x to lie strictly inside a span of platformWidth centred here; the water check also
 * requires y below origin plus 3.
 */
using UnityEngine;

public class LakeGround : Ground 
{
	public LakeGround()
	{
		
	}
	
	override public void SnapPlayerToLandSurface(Transform thePlayer, Transform collisionPoint)
	{
        thePlayer.position = new Vector3(thePlayer.position.x, this.transform.position.y - 2.07f, thePlayer.position.z);
	}
	
	/// <summary>
	/// The bounds are exclusive: with origin x 10 and width 4, x 8 or 12 gives false and 9.5 gives
	/// true.
	/// </summary>
	override public bool IsInLakeTerrain(Transform thePlayer, float platformWidth)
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
	
	override public bool IsInLakeWater(Transform thePlayer, float platformWidth)
	{
		if (thePlayer.position.x > transform.position.x - platformWidth/2)
		{
			if (thePlayer.position.x < transform.position.x + platformWidth/2)
			{
				if (thePlayer.position.y < transform.position.y + 3.0f)
				{
					return true;
				}
			}
		}
		
		return false;
	}
}
