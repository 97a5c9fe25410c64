using UnityEngine;

// A repeating timer: each read of tick advances it by the frame's time, and it ticks (then restarts) each time its length has passed
public class ticker
{
	private float elapsed;
	private int ticks;

	public float length { get; private set; }

	public ticker( float length )
	{
		this.length = length;
	}

	// Advances by this frame's time; true when the length has passed (the timer then restarts)
	public bool tick
	{
		get
		{
			elapsed += Time.smoothDeltaTime;
			if( elapsed < length )
				return false;

			elapsed = 0f;
			ticks++;
			return true;
		}
	}

	// True when the last tick was the first since the start (or since ResetTicks)
	public bool wasFirstTick
	{
		get
		{
			return ticks == 1;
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

	// Restarts the time and the count of ticks
	public void Reset()
	{
		elapsed = 0f;
		ticks = 0;
	}

	// Restarts the count of ticks only
	public void ResetTicks()
	{
		ticks = 0;
	}

	public void SetLength( float length )
	{
		this.length = length;
	}

	public void SetLength( float length, bool reset )
	{
		SetLength( length );
		if( reset )
			Reset();
	}
}
