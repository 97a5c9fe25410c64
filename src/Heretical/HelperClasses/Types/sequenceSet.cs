using UnityEngine;

// A set of frame sequences (e.g. a character's animations) of which one at a time is shown;
// going forwards a sequence starts at its first frame, going backwards at its last
public class sequenceSet
{
	private sequence[] sequences;

	private int current;

	private bool hidden;

	public sequenceSet( params Component[][] frames )
	{
		int count = frames == null ? 0 : frames.Length;
		sequence[] newSequences = new sequence[count];
		for( int i = 0; i < count; i++ )
			newSequences[i] = new sequence( frames[i] );

		Configure( newSequences );
	}

	public sequenceSet( params sequence[] sequences )
	{
		Configure( sequences );
	}

	// The first sequence stays as it is; the others are hidden
	private void Configure( sequence[] sequences )
	{
		this.sequences = sequences ?? new sequence[0];
		current = 0;

		for( int i = 1; i < this.sequences.Length; i++ )
			this.sequences[i].Hide();

		hidden = this.sequences.Length == 0 || this.sequences[0].hidden;
	}

	private sequence currentSequence
	{
		get
		{
			return sequences[current];
		}
	}

	public int currentFrame
	{
		get
		{
			return currentSequence.frameIndex;
		}
	}

	public bool isFirstFrame
	{
		get
		{
			return currentFrame == 0;
		}
	}

	public bool isLastFrame
	{
		get
		{
			return currentFrame == currentSequence.frameCount - 1;
		}
	}

	// True when a frame's renderer is on screen
	public bool isVisible
	{
		get
		{
			if( hidden )
				return false;

			foreach( sequence frames in sequences )
			{
				foreach( Component frame in frames.frameComponents )
				{
					foreach( Renderer renderer in RenderersOf( frame ) )
					{
						if( renderer.isVisible )
							return true;
					}
				}
			}
			return false;
		}
	}

	// Shows a sequence from its first frame, and hides the others
	public void Show( int sequenceIndex )
	{
		ShowSequence( sequenceIndex, false );
	}

	public void ShowFirst()
	{
		ShowSequence( 0, false );
	}

	public void ShowLast()
	{
		ShowSequence( sequences.Length - 1, true );
	}

	// Shows the next sequence from its first frame, wrapping from the last to the first
	public void ShowNext()
	{
		ShowSequence( Wrapped( current + 1 ), false );
	}

	// Shows the previous sequence from its last frame, wrapping from the first to the last
	public void ShowPrevious()
	{
		ShowSequence( Wrapped( current - 1 ), true );
	}

	// Shows the next frame of the current sequence, wrapping around
	public void ShowNextFrame()
	{
		if( sequences.Length == 0 )
			return;

		currentSequence.ShowNext();
		hidden = false;
	}

	// Shows the previous frame of the current sequence, wrapping around
	public void ShowPreviousFrame()
	{
		if( sequences.Length == 0 )
			return;

		currentSequence.ShowPrevious( 0 );
		hidden = false;
	}

	public void Hide()
	{
		foreach( sequence frames in sequences )
			frames.Hide();

		hidden = true;
	}

	// Puts a texture on the material of every frame (the shared material, or each renderer's own)
	public void Retexture( Texture texture, bool useSharedMaterial )
	{
		foreach( sequence frames in sequences )
		{
			foreach( Component frame in frames.frameComponents )
			{
				foreach( Renderer renderer in RenderersOf( frame ) )
				{
					Material material = useSharedMaterial ? renderer.sharedMaterial : renderer.material;
					if( material != null )
						material.mainTexture = texture;
				}
			}
		}
	}

	private void ShowSequence( int sequenceIndex, bool fromLastFrame )
	{
		if( !HelpProof.VerifyIndex( sequenceIndex, sequences.Length ) )
		{
			if( sequences.Length > 0 )
				Debug.LogError( HelpProof.ErrorRange( sequenceIndex, "sequenceSet sequence", sequences.Length - 1 ) );
			return;
		}

		for( int i = 0; i < sequences.Length; i++ )
		{
			if( i != sequenceIndex )
				sequences[i].Hide();
		}

		current = sequenceIndex;
		sequence frames = currentSequence;
		frames.Show( fromLastFrame ? frames.frameCount - 1 : 0 );
		hidden = false;
	}

	private int Wrapped( int sequenceIndex )
	{
		if( sequences.Length == 0 )
			return 0;

		sequenceIndex %= sequences.Length;
		return sequenceIndex < 0 ? sequenceIndex + sequences.Length : sequenceIndex;
	}

	private static Renderer[] RenderersOf( Component frame )
	{
		if( frame == null )
			return new Renderer[0];

		Renderer renderer = frame as Renderer;
		if( renderer != null )
			return new Renderer[] { renderer };

		return frame.GetComponentsInChildren<Renderer>() ?? new Renderer[0];
	}
}
