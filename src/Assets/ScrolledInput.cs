using UnityEngine;

// The shop's drag-to-scroll state. It reads the drag from the input itself, once a frame, whenever it is asked,
// so that the frog list follows the finger (FrogButtonManager.scrollMax world units make the whole scroll: negative,
// as the list runs downwards).
public static class ScrolledInput
{
	private const float scrollStartDistance = 0.03f; // of the screen's height, before a press counts as a scroll
	private const float smoothing = 0.3f; // part of the way to the finger's position covered each frame
	private const float settledDistance = 0.001f;

	private static int lastReadFrame = -1;
	private static bool pressed;
	private static float pressY;
	private static float pressPercent;
	private static float scrollPercent;
	private static float smoothedPercent;
	private static bool scrolled;

	public static float scrollPercentSmoothed { get { Read(); return smoothedPercent; } }
	public static bool isScrollingSmoothed { get { Read(); return !IsSettled() || (pressed && scrolled); } }
	public static bool hasScrolled { get { Read(); return scrolled; } }
	public static bool hasntScrolled { get { Read(); return !scrolled && IsSettled(); } }

	public static void SetStartingPercent(float percent)
	{
		scrollPercent = smoothedPercent = Mathf.Clamp01(percent);
		scrolled = false;
	}

	// a click only comes through while the list is at rest
	public static bool TryClick()
	{
		Read();
		return IsSettled();
	}

	// the click ends this press: the next drag begins a new scroll
	public static void OnClick()
	{
		scrolled = false;
		pressY = Input.mousePosition.y;
		pressPercent = scrollPercent;
	}

	private static bool IsSettled()
	{
		return Mathf.Abs(smoothedPercent - scrollPercent) < settledDistance;
	}

	private static void Read()
	{
		if (lastReadFrame == Time.frameCount)
		{
			return;
		}
		lastReadFrame = Time.frameCount;

		if (Input.GetMouseButtonDown(0))
		{
			pressed = true;
			scrolled = false;
			pressY = Input.mousePosition.y;
			pressPercent = scrollPercent;
		}
		if (pressed)
		{
			float dragged = (Input.mousePosition.y - pressY) / Screen.height;
			if (Mathf.Abs(dragged) > scrollStartDistance)
			{
				scrolled = true;
			}
			if (scrolled && FrogButtonManager.scrollMax != 0 && Camera.main != null)
			{
				float draggedWorld = dragged * 2 * Camera.main.orthographicSize;
				scrollPercent = Mathf.Clamp01(pressPercent - draggedWorld / FrogButtonManager.scrollMax);
			}
			if (!Input.GetMouseButton(0))
			{
				pressed = false;
			}
		}
		smoothedPercent = IsSettled() ? scrollPercent : smoothedPercent + (scrollPercent - smoothedPercent) * smoothing;
	}
}
