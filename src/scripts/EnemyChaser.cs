/*
 * Chaser enemy base that builds its animation sequence set from renderers assigned in the
 * inspector. Waiting frames go in slot 0 and moving frames in slot 1, then each optional group
 * that is fully assigned takes the next consecutive slot. Subclasses switch animations through the
 * Show methods, which do nothing for absent groups. They can also toggle an overlay group or fetch
 * the renderer of the food held in the eating frame.
 */
using UnityEngine;

public abstract class EnemyChaser : EnemySimple
{
	public Renderer[] waitingFrames = new Renderer[2];
	public Renderer[] optionalNearFrames = new Renderer[2];
	public Renderer optionalEatingFrame;
	public Renderer[] optionalEatenFrames = new Renderer[2];
	public Renderer optionalDeadFrame;
	public Renderer[] optionalFrameOverlays = new Renderer[8];

	/// <summary>
	/// Null when the matching optional group failed verification and so got no slot.
	/// </summary>
	private int? nearFramesIndex;
	private int? eatingFrameIndex;
	private int? eatenFramesIndex;
	private int? deadFrameIndex;
	private bool hasOverlays;
	private hidable overlays;

	protected override void InitializeFrames ()
	{
		// Example: valid near frames, no eating frame, valid eaten frames and a dead frame give
		// near 2, eaten 3, dead 4 and a five-slot array.
		int startingIndex = 2;

		// Verify the near frames - if valid, set the near frames index
		if (VerifyFrames (optionalNearFrames)) {
			nearFramesIndex = startingIndex; startingIndex++;
		}

		// Same with the eating frame
		if (optionalEatingFrame != null) {
			eatingFrameIndex = startingIndex; startingIndex++;
		}
		
		// Eaten frames
		if (VerifyFrames (optionalEatenFrames)) {
			eatenFramesIndex = startingIndex; startingIndex++;
		}

		// Dead Frame
		if (optionalDeadFrame != null) {
			deadFrameIndex = startingIndex; startingIndex++;
		}

		// Finally, create the sequence set
		sequence[] sequenceArray = new sequence[startingIndex];
		sequenceArray[0] = new sequence (waitingFrames);
		sequenceArray[1] = new sequence (movingFrames);
		if (nearFramesIndex != null) {
			sequenceArray[(int)nearFramesIndex] = new sequence (optionalNearFrames);
		}
		if (eatingFrameIndex != null) {
			sequenceArray[(int)eatingFrameIndex] = new sequence (new Component[] { optionalEatingFrame });
		}
		if (eatenFramesIndex != null) {
			sequenceArray[(int)eatenFramesIndex] = new sequence (optionalEatenFrames);
		}
		if (deadFrameIndex != null) {
			sequenceArray[(int)deadFrameIndex] = new sequence (new Component[] { optionalDeadFrame });
		}
		frames = new sequenceSet (sequenceArray);

		// Setup overlays
		hasOverlays = VerifyFrames (optionalFrameOverlays);
		// Overlays need every slot of their array filled; otherwise ShowOverlays and HideOverlays
		// do nothing.
		if (hasOverlays) {
			overlays = new hidable (true, optionalFrameOverlays);
		}
	}

	/// <summary>
	/// A group counts only if the array is non-empty and every entry is assigned; the default
	/// arrays hold nulls until the inspector fills them.
	/// </summary>
	private bool VerifyFrames (Renderer[] framesToVerify)
	{
		bool isValid = false;
		if (framesToVerify != null && framesToVerify.Length > 0) {
			// Check every frame for null...we already know the array is not null
			isValid = true;
			foreach (Renderer frame in framesToVerify) {
				if (frame == null) {
					isValid = false;
					break;
				}
			}
		}
		return isValid;
	}

	public void ShowWaitingFrames ()
	{
		frames.Show (0);
	}

	public void ShowMovingFrames ()
	{
		frames.Show (1);
	}

	public void ShowNearFrames ()
	{
		if (nearFramesIndex != null) {
			frames.Show ((int)nearFramesIndex);
		}
	}

	public void ShowEatingFrame ()
	{
		if (eatingFrameIndex != null) {
			frames.Show ((int)eatingFrameIndex);
		}
	}

	public void ShowEatenFrames ()
	{
		if (eatenFramesIndex != null) {
			frames.Show ((int)eatenFramesIndex);
		}
	}

	public void ShowDeadFrame ()
	{
		if (deadFrameIndex != null) {
			frames.Show ((int)deadFrameIndex);
		}
	}

	public void ShowOverlays ()
	{
		if (hasOverlays) {
			overlays.Show ();
		}
	}

	public void HideOverlays ()
	{
		if (hasOverlays) {
			overlays.Hide ();
		}
	}

	public Renderer GetFoodRenderer ()
	{
		// Returns the first child renderer of the eating frame that is not one of the overlays, or
		// null if there is no eating frame or no such child.
		Renderer foodRenderer = null;
		if (eatingFrameIndex != null) {
			foreach (Transform childTransform in HelpUnity.GetChildren (optionalEatingFrame.transform)) {
				// Check each child to see if it's not an overlay
				Renderer r = childTransform.GetComponent <Renderer> ();
				if (r != null) {
					bool isOverlay = false;
					if (hasOverlays) {
						foreach (Renderer overlay in optionalFrameOverlays) {
							if (r == overlay) {
								isOverlay = true;
								break;
							}
						}
					}
					if (!isOverlay) {
						foodRenderer = r;
						break;
					}
				}
			}
		}
		return foodRenderer;
	}
}
