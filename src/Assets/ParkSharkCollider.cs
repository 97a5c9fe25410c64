/*
 * Tells the linked ParkShark to stop moving when this trigger touches a WallEnd-tagged collider.
 */
using UnityEngine;

public class ParkSharkCollider : MonoBehaviour
{
	public ParkShark parentSharksScript;

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "WallEnd")
		{
			parentSharksScript.StopMoving();
		}
	}
}
