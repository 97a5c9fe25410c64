using UnityEngine;

// A range of floats from a minimum to a maximum
public struct range
{
	private float min;
	private float max;

	public range( float min, float max )
	{
		this.min = min;
		this.max = max;
	}

	// A random value in the range
	public float random
	{
		get
		{
			return Random.Range( min, max );
		}
	}

	// The value at a percent (0 to 1) of the range (not clamped)
	public float FromPercent( float percent )
	{
		return HelpMath.FromPercent( percent, min, max );
	}
}
