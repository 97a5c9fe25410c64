/*
 * Holds colors and groups for lit building windows along with a per-window state machine; Start
 * and UpdateAnimation have empty bodies here. Each Window steps through On, HalfOn, Off and
 * HalfOff in enum order. Its delay timer's tick, read through isTimeToChange, tells the caller
 * when to call Change.
 */
using UnityEngine;

public class ForegroundAnimator : MonoBehaviour 
{
	const float windowTransitionTime = 0.25f;
	const float halfFadeValue = 0.25f;
	const float offScaleAmnt = 1.1f;

	public Transform windowsGroup;
	public Color windowOnColor;
	public Color windowOffColor;

	public Transform partyWindowsGroup;
	public Color[] partyWindowColors = new Color[3];

	private static Color windowOnColorStatic;
	private static Color windowOffColorStatic;
	private static Color windowHalfColorStatic;
	
	private bool hasWindows;
	private int windowsTotal;
	private Window[] windows;

	private bool initialized;
	
	void Start()
	{
	}

	public void UpdateAnimation() 
	{
	}
	
	/// <summary>
	/// Random wait ranges in seconds: one to three for off windows, 1.5 to five for lit ones.
	/// </summary>
	static range windowOffTimeRange = new range(1, 3);
	static range windowOnTimeRange = new range(1.5f, 5);
	
	private class Window
	{
		private Renderer renderer;
		private Vector3 onScale;
		private Vector3 offScale;
		private State state;
		private ticker delayTimer;
		
		public Window(Renderer renderer)
		{
			this.renderer = renderer;
			onScale = scale;
			offScale = onScale * offScaleAmnt;
			
			// Each window starts on or off at random with a matching random delay, so separate
			// windows change at different moments.
			state = HelpMath.RandomBool() ? State.On : State.Off;
			
			float startingDelay = isOn ? windowOnTimeRange.random : windowOffTimeRange.random;
			delayTimer = new ticker(startingDelay);
		}
		
		public float delay		{ get { return delayTimer.length; } 
								  set { delayTimer.SetLength(value); } }
		
		public bool isTimeToChange { get { return delayTimer.tick; } }
		
		private Vector3 scale	{ get { return renderer.transform.localScale; } 	
								  set { renderer.transform.localScale = value; } }
		
		private bool isOn 		{ get { return state == State.On; } }
		
		private enum State { On, HalfOn, Off, HalfOff }
		private bool inHalfState { get { return state == State.HalfOn || state == State.HalfOff; } }
		
		/// <summary>
		/// Half states last a fixed 0.25 seconds with the half color and keep the current scale.
		/// Full states pick a new random delay, set the on or off color, and use the normal scale
		/// when on or 1.1 times it when off.
		/// </summary>
		public void Change()
		{
			state = HelpMath.NextEnum<State>((int)state);
			if (inHalfState) 
			{
				delayTimer.SetLength(windowTransitionTime);
				renderer.material.color = windowHalfColorStatic;
			}
			else 
			{	
				delayTimer.SetLength(isOn ? windowOnTimeRange.random 
										  : windowOffTimeRange.random);
				renderer.material.color = isOn ? windowOnColorStatic
												: windowOffColorStatic;
				scale = isOn ? onScale : offScale;
			}
		}
	}
}
