/*
 * Makes one Renderer flicker by replacing its material colour with grey levels in the order dim,
 * partly bright, dim again, then full white. Callers poll isFinishedFlickering, and each read
 * advances a small state machine driven by two ticker timers. The read that restores full
 * brightness resets the state to On and returns true, so the next read starts a new flicker. The
 * constructors differ only in how they obtain the Renderer and which timings and levels use
 * defaults, and all of them end in Configure.
 */
using UnityEngine;

public class flickerer {
	
	private enum State {

	    On,
		FlickerOff,
		FlickerOn
	}

	private const bool debugMode = false;

	public AudioSource soundFlicker { get; set; }

	public bool soundEnabled = true;

	private ticker flickerOffTimer;
	private ticker flickerOnTimer;

	private float brightnessFlickeredOn;
	private float brightnessFlickeredOff;

	private const float defaultFlickerOffTime = 0.1f;
	/// <summary>
	/// The on time defaults to twice the off time, so an off time of 0.1 gives an on time of 0.2.
	/// </summary>
	private const float defaultFlickerOnTimeRatio = 2.0f;

	/// <summary>
	/// Grey multipliers out of 1.0: 0.75 for the dim steps and 0.95 for the partly bright step.
	/// </summary>
	private const float defaultBrightnessFlickeredOff = 0.75f;
	private const float defaultBrightnessFlickeredOn = 0.95f;

	private const string defaultName = "Flickering object";

	/// <summary>
	/// False when no Renderer was found; isFinishedFlickering then returns true at once, so callers
	/// never wait on it.
	/// </summary>
	public bool valid { get; private set; }

	private string nameStored;

	/// <summary>
	/// Logging of the flicker start happens only after Name has been called.
	/// </summary>
	private bool isNamed;

	private State state;

	private Renderer renderer;

	public flickerer( Renderer renderer )
	{
		Configure( renderer, defaultFlickerOffTime, defaultFlickerOffTime * defaultFlickerOnTimeRatio, 
		          defaultBrightnessFlickeredOff, defaultBrightnessFlickeredOn );
	}

	public flickerer( Renderer renderer, float flickerOffTime )
	{
		Configure( renderer, flickerOffTime, flickerOffTime * defaultFlickerOnTimeRatio, 
		          defaultBrightnessFlickeredOff, defaultBrightnessFlickeredOn );
	}

	public flickerer( Renderer renderer, float flickerOffTime, float flickerOnTime )
	{
		Configure( renderer, flickerOffTime, flickerOnTime, 
		          defaultBrightnessFlickeredOff, defaultBrightnessFlickeredOn );
	}

	public flickerer( Renderer renderer, float flickerOffTime, float flickerOnTime, float brightnessFlickeredOff, float brightnessFlickeredOn )
	{
		Configure( renderer, flickerOffTime, flickerOnTime, brightnessFlickeredOff, brightnessFlickeredOn );
	}

	public flickerer( Transform rendererTransform )
	{
		Configure( rendererTransform.GetComponent<Renderer>(), defaultFlickerOffTime, defaultFlickerOffTime * defaultFlickerOnTimeRatio, 
		          defaultBrightnessFlickeredOff, defaultBrightnessFlickeredOn );
	}

	public flickerer( Transform rendererTransform, float flickerOffTime )
	{
		Configure( rendererTransform.GetComponent<Renderer>(), flickerOffTime, flickerOffTime * defaultFlickerOnTimeRatio, 
		          defaultBrightnessFlickeredOff, defaultBrightnessFlickeredOn );
	}

	public flickerer( Transform rendererTransform, float flickerOffTime, float flickerOnTime )
	{
		Configure( rendererTransform.GetComponent<Renderer>(), flickerOffTime, flickerOnTime, 
		          defaultBrightnessFlickeredOff, defaultBrightnessFlickeredOn );
	}

	public flickerer( Transform rendererTransform, float flickerOffTime, float flickerOnTime, float brightnessFlickeredOff, float brightnessFlickeredOn )
	{
		Configure( rendererTransform.GetComponent<Renderer>(), flickerOffTime, flickerOnTime, brightnessFlickeredOff, brightnessFlickeredOn );
	}

	public flickerer( GameObject rendererGameObject )
	{
		Configure( rendererGameObject.GetComponent<Renderer>(), defaultFlickerOffTime, defaultFlickerOffTime * defaultFlickerOnTimeRatio, 
		          defaultBrightnessFlickeredOff, defaultBrightnessFlickeredOn );
	}

	public flickerer( GameObject rendererGameObject, float flickerOffTime )
	{
		Configure( rendererGameObject.GetComponent<Renderer>(), flickerOffTime, flickerOffTime * defaultFlickerOnTimeRatio, 
		          defaultBrightnessFlickeredOff, defaultBrightnessFlickeredOn );
	}

	public flickerer( GameObject rendererGameObject, float flickerOffTime, float flickerOnTime )
	{
		Configure( rendererGameObject.GetComponent<Renderer>(), flickerOffTime, flickerOnTime, 
		          defaultBrightnessFlickeredOff, defaultBrightnessFlickeredOn );
	}

	public flickerer( GameObject rendererGameObject, float flickerOffTime, float flickerOnTime, float brightnessFlickeredOff, float brightnessFlickeredOn )
	{
		Configure( rendererGameObject.GetComponent<Renderer>(), flickerOffTime, flickerOnTime, brightnessFlickeredOff, brightnessFlickeredOn );
	}

	private string name
	{
		get
		{
			return isNamed ? nameStored : defaultName;
		}
	}

	/// <summary>
	/// A null renderer is logged, but the timers and levels are still set, and valid stays false.
	/// </summary>
	void Configure( Renderer renderer, float flickerOffTime, float flickerOnTime, float brightnessFlickeredOff, float brightnessFlickeredOn )
	{
		this.renderer = renderer;
		valid = renderer != null;

		if( !valid )
			Debug.LogError( HelpProof.ErrorNull( renderer, "flickerer renderer component" ) );

		flickerOffTimer = new ticker( flickerOffTime );
		flickerOnTimer = new ticker( flickerOnTime );

		this.brightnessFlickeredOff = brightnessFlickeredOff;
		this.brightnessFlickeredOn = brightnessFlickeredOn;

		// Starting in On means the first poll begins a flicker.
		state = State.On;
	}

	public void Name( string newName )
	{
		nameStored = newName;
		isNamed = true;
	}

	public bool isFinishedFlickering
	{
		get
		{
			// Returning here also keeps SetBrightness from touching a null renderer.
			if( !valid )
				return true;

			switch( state )
			{
			// The first poll after a finished cycle lands here, dims the renderer and returns
			// false.
			case State.On:

				if( isNamed )
				{
					Debug.Log( string.Format( "{0} starting to flicker", name ) );
				}

				FlickerOff(); //immediately begin flickering
				break;

			case State.FlickerOff:
				if( flickerOffTimer.tick )
				{
					// The first expiry of the off timer moves to the partly bright level. A later
					// expiry, which comes after the FlickerOn pass, ends the cycle.
					if( flickerOffTimer.wasFirstTick )
					{
						FlickerOn();
					}
					else //on second tick, we have turned back on
					{
						TurnOn();
						// This is the only point that returns true.
						return true;
					}
				}
				break;

			case State.FlickerOn:
				// When the on timer expires the renderer goes back to dim, which plays the sound
				// again.
				if( flickerOnTimer.tick ) {
					FlickerOff();
				}
				break;
			}

			return false;
		}
	}

	void FlickerOff()
	{
		SetBrightness( brightnessFlickeredOff );
		state = State.FlickerOff;

		// Runs on each dim step, so the sound plays twice per cycle when it is set and enabled.
		if( soundFlicker != null && soundEnabled )
			soundFlicker.Play();
	}

	void FlickerOn()
	{
		SetBrightness( brightnessFlickeredOn );
		state = State.FlickerOn;
	}

	void TurnOn()
	{
		SetBrightness();
		state = State.On;
		// Resets the off timer's ticks so the next cycle again starts with the partly bright step.
		flickerOffTimer.ResetTicks();
	}

	void SetBrightness( float brightnessPercent = 1.0f )
	{
		// Replaces the whole colour with grey at alpha 1, so any earlier tint is lost; full
		// brightness is white. Reading renderer.material gives this renderer its own material
		// copy, so other objects sharing the material are not changed.
		renderer.material.color = new Color( brightnessPercent, brightnessPercent, brightnessPercent );
	}
}
