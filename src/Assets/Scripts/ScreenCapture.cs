using UnityEngine;

/// <summary>
/// The game's own screen capture: reads the whole screen into a new texture.
/// Call it at the end of a frame (after WaitForEndOfFrame), when the frame has been drawn.
/// </summary>
public static class ScreenCapture
{
	public static Texture2D Capture()
	{
		Texture2D capture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGBA32, false);
		capture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		capture.Apply();
		return capture;
	}
}
