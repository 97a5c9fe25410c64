/*
 * Flickers a fire between two frame objects every 0.3 seconds and reports whether either frame is
 * on screen.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{

	public Transform fireFrame1;
	public Transform fireFrame2;
	
	private bool alternateFrame = true;
	private float fireFrameDelay = 0.3f;
	private float fireFrameTimer = 0.0f;

	private int collisionCount = 0;
	
	// Use this for initialization
	void Start ()
	{
		// Because alternateFrame starts true, this first toggle hides frame 1 and shows frame 2.
		ToggleFrame();
	}
	
	// Update is called once per frame
	void Update ()
	{
		fireFrameTimer += Time.smoothDeltaTime;
		if (fireFrameTimer >= fireFrameDelay) {
			ToggleFrame();
			fireFrameTimer = 0;
		}
		
	}
	
	void ToggleFrame() {
		
		if (alternateFrame) {
			Helpers.HideItem(fireFrame1);
			Helpers.ShowItem(fireFrame2);
		}
		else {
			Helpers.HideItem(fireFrame2);
			Helpers.ShowItem(fireFrame1);
		}
		alternateFrame = !alternateFrame;
		
	}
	
	void OnTriggerEnter(Collider other)
	{

	}
	
	public bool IsVisible() 
	{
		// Renderer.isVisible is true when any camera sees that renderer, so either frame counts.
		if (fireFrame1.GetComponent<Renderer>().isVisible || fireFrame2.GetComponent<Renderer>().isVisible)
		{
			return true;
		}
		return false;
	}
}
