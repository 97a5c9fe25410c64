/*
 * Blinks this object's renderer, flipping it between shown and hidden each time accumulated
 * smoothed frame time passes half a second, so each phase lasts about 0.5 s.
 */
using UnityEngine;

public class CounterFlasher : MonoBehaviour {

		private float flashTimer = 0.0f;
		private float flashDelay = 0.5f;
		private bool flashOn = true;	 
	 
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
				flashTimer += Time.smoothDeltaTime;	
				if(flashTimer > flashDelay){
						flashTimer = 0.0f;
						flashOn = !flashOn;
				}	 

				if (flashOn) {
						transform.GetComponent<Renderer>().enabled = true;
				} else {
						transform.GetComponent<Renderer>().enabled = false;
				}
		}
}
