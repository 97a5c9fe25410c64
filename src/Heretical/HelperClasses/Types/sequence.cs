using UnityEngine;

// Frames (Transforms, Renderers, TextMeshes...) of which one at a time is shown
public class sequence
{
	private const int normalFrame = 0;
	private const int pressedFrame = 1;

	private Component[] frames;

	private int current;

	public bool hidden { get; private set; }

	public bool shown
	{
		get
		{
			return !hidden;
		}
	}

	// Shows the first frame and hides the others
	public sequence( params Component[] frames )
	{
		Configure( false, frames );
	}

	public sequence( bool startHidden, params Component[] frames )
	{
		Configure( startHidden, frames );
	}

	private void Configure( bool startHidden, Component[] frames )
	{
		this.frames = frames ?? new Component[0];
		current = 0;

		if( startHidden )
			Hide();
		else
			Show( current );
	}

	#region for sequenceSet

	internal int frameIndex
	{
		get
		{
			return current;
		}
	}

	internal int frameCount
	{
		get
		{
			return frames.Length;
		}
	}

	internal Component[] frameComponents
	{
		get
		{
			return frames;
		}
	}

	#endregion

	// Shows a frame and hides the others
	public void Show( int index )
	{
		if( !HelpProof.VerifyIndex( index, frames.Length ) )
		{
			if( frames.Length > 0 )
				Debug.LogError( HelpProof.ErrorRange( index, "sequence frame", frames.Length - 1 ) );
			return;
		}

		for( int i = 0; i < frames.Length; i++ )
		{
			if( i != index )
				hidable.SetShown( frames[i], false );
		}
		hidable.SetShown( frames[index], true );

		current = index;
		hidden = false;
	}

	// Shows the current frame again
	public void Show()
	{
		Show( current );
	}

	public void Hide()
	{
		foreach( Component frame in frames )
			hidable.SetShown( frame, false );

		hidden = true;
	}

	public void ShowFirst()
	{
		Show( 0 );
	}

	// Shows the next frame, wrapping from the last to the first
	public void ShowNext()
	{
		ShowNext( 0 );
	}

	// Shows the frame after the next framesToSkip frames, wrapping around (e.g. with 2 rows of 4 frames, ShowNext(3) goes from a frame to the one below it)
	public void ShowNext( int framesToSkip )
	{
		ShowWrapped( current + 1 + framesToSkip );
	}

	// Shows the frame before the previous framesToSkip frames, wrapping around
	public void ShowPrevious( int framesToSkip )
	{
		ShowWrapped( current - 1 - framesToSkip );
	}

	// Buttons of two frames: the first is normal, the second pressed
	public void ShowNormal()
	{
		Show( normalFrame );
	}

	public void ShowPressed()
	{
		Show( pressedFrame );
	}

	private void ShowWrapped( int index )
	{
		if( frames.Length == 0 )
			return;

		index %= frames.Length;
		if( index < 0 )
			index += frames.Length;

		Show( index );
	}
}
