/*
 * Flaps a fly by swapping two frames every 0.05 seconds. Once BeginMagnetToFrog is called, it also
 * pulls the fly toward the player until the magnet is turned off or the player dies.
 */
using UnityEngine;

public class Fly : MonoBehaviour
{
	private float flapDelay = 0.05f;
	private float flapTimer = 0.0f;
	private bool flapping = true;
	
	public Transform flyFrame1;
	public Transform flyFrame2;
	
	PlayerScript playerFrog;
	bool magnet = false;
	
	void Start()
	{
		Helpers.ShowItem(flyFrame1);
		Helpers.HideItem(flyFrame2);
	}
	
	public void BeginMagnetToFrog(PlayerScript player)
	{
		playerFrog = player;
		magnet = true;
	}
	
	public bool GetIsMagnet()
	{
		return magnet;
	}
	
	public void DisableMagnet()
	{
		magnet = false;
	}
	
	void Update()
	{
		flapTimer += Time.smoothDeltaTime;
		if (flapTimer >= flapDelay)
		{
			flapTimer = 0;
			FlapWings();
		}
		
		
		if (magnet && playerFrog != null && !playerFrog.isDead)
		{
			// Targets a point 0.2 to the right of the player at the player's height, keeps the
			// fly's own z, and moves at most 8 units per second.
			transform.position = Vector3.MoveTowards(transform.position,
					new Vector3(playerFrog.transform.position.x + 0.2f , 
					playerFrog.transform.position.y, transform.position.z), 
					8 * Time.smoothDeltaTime);
		}
		
	}
	
	void FlapWings()
	{
		if (flapping)
		{
			Helpers.HideItem(flyFrame1);
			Helpers.ShowItem(flyFrame2);
		} 
		else 
		{
			Helpers.ShowItem(flyFrame1);
			Helpers.HideItem(flyFrame2);
		}
		
		flapping = !flapping;
	}
}
