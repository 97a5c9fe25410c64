using UnityEngine;

// Rows of GlobalSettings' per-frog ability tables.

public struct FrogFlightData
{
	public readonly int FrogNumber;
	public readonly float? FlyingForce; //null: the standard force
	
	public FrogFlightData(int frogNumber, float? flyingForce)
	{
		FrogNumber = frogNumber;
		FlyingForce = flyingForce;
	}
}

public struct FrogFlapData
{
	public readonly int FrogNumber;
	public readonly float FlapDuration;
	public readonly bool InstantFlapping;
	public readonly bool HasAltFlapFrame;
	public readonly bool UseFlapFrameFirst;
	
	public FrogFlapData(int frogNumber, float flapDuration, bool instantFlapping, bool hasAltFlapFrame, bool useFlapFrameFirst)
	{
		FrogNumber = frogNumber;
		FlapDuration = flapDuration;
		InstantFlapping = instantFlapping;
		HasAltFlapFrame = hasAltFlapFrame;
		UseFlapFrameFirst = useFlapFrameFirst;
	}
}

public struct FrogSwimData
{
	public readonly int FrogNumber;
	public readonly float? SwimForceMultiplier; //null: the standard force
	public readonly bool HasAltSwimFrame;
	
	public FrogSwimData(int frogNumber, float? swimForceMultiplier, bool hasAltSwimFrame)
	{
		FrogNumber = frogNumber;
		SwimForceMultiplier = swimForceMultiplier;
		HasAltSwimFrame = hasAltSwimFrame;
	}
}

public struct FrogFlamabilityData
{
	public readonly int FrogNumber;
	public readonly float OnFireDuration;
	public readonly Vector2 FlamesOffset;
	
	public FrogFlamabilityData(int frogNumber, float onFireDuration, float flamesOffsetX, float flamesOffsetY)
	{
		FrogNumber = frogNumber;
		OnFireDuration = onFireDuration;
		FlamesOffset = new Vector2(flamesOffsetX, flamesOffsetY);
	}
}

//the game over score frog's tongue: its colours (white: unchanged, as GlobalSettings' own default) and the frog's height
public struct frogTongueData
{
	//the height most frogs share (the value the table repeats), for rows that give none
	const float defaultBodyHeight = 8.004018f;
	
	public readonly int FrogNumber;
	public readonly Color TongueColorUpper;
	public readonly Color TongueColorLower;
	public readonly Color LipColor;
	public readonly float BodyHeight;
	public readonly bool ShowTongue;
	
	public frogTongueData(int frogNumber, bool showTongue)
		: this(frogNumber, Color.white, Color.white, Color.white, defaultBodyHeight, showTongue) {}
	
	public frogTongueData(int frogNumber, float bodyHeight)
		: this(frogNumber, Color.white, Color.white, Color.white, bodyHeight, true) {}
	
	public frogTongueData(int frogNumber, int upperR, int upperG, int upperB, int lowerR, int lowerG, int lowerB, float bodyHeight, bool showTongue)
		: this(frogNumber, ToColor(upperR, upperG, upperB), ToColor(lowerR, lowerG, lowerB), Color.white, bodyHeight, showTongue) {}
	
	public frogTongueData(int frogNumber, int upperR, int upperG, int upperB, int lowerR, int lowerG, int lowerB, int lipR, int lipG, int lipB, float bodyHeight, bool showTongue)
		: this(frogNumber, ToColor(upperR, upperG, upperB), ToColor(lowerR, lowerG, lowerB), ToColor(lipR, lipG, lipB), bodyHeight, showTongue) {}
	
	frogTongueData(int frogNumber, Color upper, Color lower, Color lip, float bodyHeight, bool showTongue)
	{
		FrogNumber = frogNumber;
		TongueColorUpper = upper;
		TongueColorLower = lower;
		LipColor = lip;
		BodyHeight = bodyHeight;
		ShowTongue = showTongue;
	}
	
	static Color ToColor(int r, int g, int b)
	{
		return new Color(r / 255f, g / 255f, b / 255f);
	}
}

//a frog whose three colour channels cycle through patterns (each pattern: the colours for R, G and B)
public struct FrogColorShiftData
{
	public readonly int FrogNumber;
	readonly Color[][] patterns;
	int current;
	
	public FrogColorShiftData(int frogNumber, params Color[][] patterns)
	{
		FrogNumber = frogNumber;
		this.patterns = patterns;
		current = 0;
	}
	
	//the first pattern, or else the next one
	public Color[] GetColors(bool startingColors)
	{
		if(patterns == null || patterns.Length == 0)
		{
			return null;
		}
		current = startingColors ? 0 : (current + 1) % patterns.Length;
		return patterns[current];
	}
}
