/*
 * Base for enemies that flip through renderer frames on a timer and pass reset, movement and
 * per-frame work to subclasses through four abstract hooks. OnEnable builds the frame set and
 * hides the object. Callers then run Initialize, which stores the start position and score and
 * then calls OnReset followed by OnInitialize. Update advances the animation and calls
 * OnUpdateFrame, while movement happens only when an outside caller passes the player to
 * UpdateMovement.
 */
using UnityEngine;

public abstract class EnemySimple : MonoBehaviour 
{
	/// <summary>
	/// Sounds start off for every enemy; only EnableSounds turns an instance's flag on.
	/// </summary>
	const bool SoundDisabled = true;

	public Transform soundEffect;
	private bool soundDisabled = SoundDisabled;
	
	protected abstract void OnReset();
	protected abstract void OnInitialize();
	protected abstract void OnUpdateFrame();
	protected abstract void OnUpdateMovement(Transform thePlayer);

	// Animation Frames

	public Renderer[] movingFrames = new Renderer[2];

	private const float defaultFrameTime = 0.3f;
	private float frameTime = defaultFrameTime;
	private float frameTimer = 0.0f;
	
	private bool frameAnimationDisabled = false;

	protected sequenceSet frames;

	// GENERAL
	
	private bool isDisabled = false;
	private bool isEnabled { get { return !isDisabled; } }
	
	private bool soundEffectVerified = false;
	
	protected Vector3 startPosition;
	
	/// <summary>
	/// Static, so one score value is shared by all enemies and is overwritten by each Initialize
	/// call.
	/// </summary>
	protected static int currentPlayerScore;
	
	protected EnemySimple() {}
	
	private bool soundEnabled {	get { return !soundDisabled; } }
	
	private bool frameAnimationEnabled { get { return !frameAnimationDisabled;
											} set { frameAnimationDisabled = !value; } }

	void OnEnable()
	{
		InitializeFrames();

		Helpers.HideItem(transform);

		soundEffectVerified = (soundEffect != null && soundEffect.GetComponent<AudioSource>() != null);
	}

	protected virtual void InitializeFrames() 
	{
		frames = new sequenceSet( new Component[][] { movingFrames } );
	}
	
	public void Initialize(Vector3 startPosition, int currentScore) 
	{
		this.startPosition = startPosition;
		currentPlayerScore = currentScore;

		OnReset();
		OnInitialize();
	}

	public void Reset()
	{
		OnReset();
	}

	public void Disable()
	{
		isDisabled = true;
	}

	void Update()
	{
		if (isEnabled && frameAnimationEnabled)
		{
			frameTimer += Time.smoothDeltaTime;
			// The timer is zeroed rather than reduced, so any overshoot is dropped: with 0.3 s
			// frames and a tick that lands at 0.32, the next frame still waits a full 0.3 s.
			if (frameTimer >= frameTime)
			{
				frames.ShowNextFrame();
				
				OnUpdateFrame();
				
				frameTimer = 0;
			}
		}
	}
	
	public void UpdateMovement(Transform thePlayer) 
	{
		OnUpdateMovement(thePlayer);
	}
	
	public void DisableSounds() { soundDisabled = true; }
	public void EnableSounds() { soundDisabled = false; }
	
	public bool IsVisible()
	{
		return frames.isVisible;
	}
	
	protected void SetFrameTime(float newFrameTime) { frameTime = newFrameTime; }
	
	protected void DisableAnimation()
	{
		frameAnimationEnabled = false;
		frames.ShowFirst();
	}
	
	protected void EnableAnimation()
	{
		frameAnimationEnabled = true;
		frames.ShowNext();
	}
	
	protected void PlaySound() 
	{	
		if (GlobalSettings.soundEnabled && soundEnabled && soundEffectVerified)
		{
			soundEffect.GetComponent<AudioSource>().Play();
		}
	}
}
