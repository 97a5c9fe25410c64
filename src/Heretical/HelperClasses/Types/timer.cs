using UnityEngine;

// A one-shot timer: Update() advances it by the frame's time until its length has passed
public class timer
{
	private float elapsed;

	private float length;

	public timer( float length )
	{
		this.length = length;
	}

	public void Update()
	{
		if( !hasElapsed )
			elapsed += Time.smoothDeltaTime;
	}

	public bool hasElapsed
	{
		get
		{
			return elapsed >= length;
		}
	}

	public float percentElapsed
	{
		get
		{
			return length <= 0f ? 1f : HelpMath.Clamp01( elapsed / length );
		}
	}

	public float percentLeft
	{
		get
		{
			return 1f - percentElapsed;
		}
	}

	public void Reset()
	{
		elapsed = 0f;
	}

	public void SetLength( float length )
	{
		this.length = length;
	}
}
