using UnityEngine;

public class Ground : Platform 
{
	Transform collisionPoint;

	public void SetLanded(bool landed, Transform thePlayer)
	{
		if (landed)
		{
			SnapPlayerToLandSurface(thePlayer, collisionPoint);
		}
	}
	
	public virtual void SnapPlayerToLandSurface(Transform thePlayer, Transform collisionPoint)
	{
	}
}
