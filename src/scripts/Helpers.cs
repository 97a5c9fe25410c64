/*
 * Static helpers that scenes call directly; apart from the sound switch in GlobalSettings they
 * keep and read no shared state. Hiding shifts an item's x far left and back across the -500 line,
 * so hide and show pair up without storing positions. Every button-hit overload funnels into
 * CheckButtonHit, which casts a ray from the current mouse position at one button's own collider,
 * and the first hit in collection order wins.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Helpers shared by every scene: hiding and showing items, button hits, GUI corners, alerts, app events.
/// </summary>
public static class Helpers
{
	public enum GUICorner
	{
		CORNER_TOP_LEFT,
		CORNER_TOP_RIGHT,
		CORNER_BOTTOM_LEFT,
		CORNER_BOTTOM_RIGHT
	}

	//items are hidden by moving them far off screen, so they can't be seen nor hit
	public static void HideItem (Transform theItem)
	{
		// An item already left of -500 counts as hidden and is not moved again, so a second
		// HideItem is harmless: x 2 becomes -999997 once.
		if (theItem.position.x > -500f) {
			theItem.position = new Vector3 (theItem.position.x - 999999f, theItem.position.y, theItem.position.z);
		}
	}

	public static void ShowItem (Transform theItem)
	{
		if (theItem.position.x < -500f) {
			// Adds back exactly what HideItem took, so -999997 returns to 2.
			theItem.position = new Vector3 (theItem.position.x + 999999f, theItem.position.y, theItem.position.z);
		}
	}

	//whether the tap goes through the button's collider, seen by the main camera
	public static bool CheckButtonHit (Transform button)
	{
		// A null button or a missing main camera counts as no hit instead of throwing.
		if (button == null || Camera.main == null) {
			return false;
		}
		Collider buttonCollider = button.GetComponent<Collider> ();
		RaycastHit hit;
		// Only this collider is tested, so nothing in front of it blocks the hit; a button without
		// a collider never hits.
		return buttonCollider != null && buttonCollider.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, 1000f);
	}

	public static bool CheckButtonHits (params Transform[] buttons)
	{
		int hitIndex;
		return GetButtonHits (buttons, out hitIndex);
	}

	public static bool GetButtonHits (Transform[] buttons, out int hitIndex)
	{
		for (hitIndex = 0; hitIndex < buttons.Length; hitIndex++) {
			if (CheckButtonHit (buttons [hitIndex])) {
				return true;
			}
		}
		// -1 when nothing is hit, an empty array included.
		hitIndex = -1;
		return false;
	}

	public static bool GetButtonHits (Transform[] buttons, out Transform hitButton)
	{
		int hitIndex;
		bool hit = GetButtonHits (buttons, out hitIndex);
		hitButton = hit ? buttons [hitIndex] : null;
		return hit;
	}

	public static bool GetButtonHits (Dictionary<Transform, int> buttons, out int hitValue)
	{
		foreach (KeyValuePair<Transform, int> button in buttons) {
			if (CheckButtonHit (button.Key)) {
				hitValue = button.Value;
				return true;
			}
		}
		// 0 also when nothing is hit, so the return value must be checked before hitValue is used.
		hitValue = 0;
		return false;
	}

	//places the item at an offset inwards from a corner of the camera's view
	public static void SetTransformRelativeToCorner (GUICorner corner, float offsetX, float offsetY, Transform item, Camera camera)
	{
		bool right = corner == GUICorner.CORNER_TOP_RIGHT || corner == GUICorner.CORNER_BOTTOM_RIGHT;
		bool top = corner == GUICorner.CORNER_TOP_LEFT || corner == GUICorner.CORNER_TOP_RIGHT;
		Vector3 cornerPos = camera.ViewportToWorldPoint (new Vector3 (right ? 1 : 0, top ? 1 : 0, item.position.z - camera.transform.position.z));
		// Offsets point inward: subtracted on right and top corners, added on left and bottom;
		// top-right with offsetX 1 sits one unit left of the right edge.
		item.position = new Vector3 (cornerPos.x + (right ? -offsetX : offsetX), cornerPos.y + (top ? -offsetY : offsetY), item.position.z);
	}

	public static void ShowAlert (string title, string buttonText)
	{
		ShowAlert (title, "", buttonText);
	}

	public static void ShowAlert (string title, string message, params string[] buttons)
	{
		// Only the first two button texts are used; with none, a single OK button shows.
		if (buttons.Length > 1) {
			Prime31.EtceteraAndroid.showAlert (title, message, buttons [0], buttons [1]);
		} else {
			Prime31.EtceteraAndroid.showAlert (title, message, buttons.Length > 0 ? buttons [0] : "OK");
		}
	}

	public static bool HasInternetConnection ()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public static void PlaySound (AudioSource sound)
	{
		if (GlobalSettings.soundEnabled) {
			sound.Play ();
		}
	}

	//app events go to the log: no analytics service is joined
	public static void RegisterAppEventWithParameters (string eventName, string paramKey, string paramVal, Dictionary<string, string> optionalParams)
	{
		string text = string.Format ("APP EVENT: {0} {1}={2}", eventName, paramKey, paramVal);
		if (optionalParams != null) {
			foreach (KeyValuePair<string, string> param in optionalParams) {
				text += string.Format (" {0}={1}", param.Key, param.Value);
			}
		}
		Debug.Log (text);
	}

	static readonly int[] textRangeBounds = { 0, 10, 50, 100, 500, 1000, 5000, 10000, 50000, 100000, 500000, 1000000 };

	//a number as the range it falls in, for app events: "11-50"
	public static string GetTextRangeFromNumericUpTo1000000 (int value, string suffix = "")
	{
		if (value <= 0) {
			return "0" + suffix;
		}
		for (int i = 1; i < textRangeBounds.Length; i++) {
			if (value <= textRangeBounds [i]) {
				// 37 finds bound 50 after 10 and gives "11-50"; exactly 10 gives "1-10".
				return string.Format ("{0}-{1}{2}", textRangeBounds [i - 1] + 1, textRangeBounds [i], suffix);
			}
		}
		return "1000000+" + suffix;
	}

	public static void LoadTextureNativePNG (string resourceName, Material material)
	{
		material.mainTexture = (Texture2D)Resources.Load (resourceName, typeof(Texture2D));
	}
}
