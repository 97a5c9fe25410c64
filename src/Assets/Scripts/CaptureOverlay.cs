using UnityEngine;

// The overlay over the game-over screen's capture: Begin fades it in from the value given (0 clear, 1 full)
public class CaptureOverlay : MonoBehaviour
{
	const float fadeTime = 0.5f;

	public Renderer overlay;

	private float value;
	private bool fading;

	void OnEnable()
	{
		overlay.enabled = false;
	}

	public void Begin(float startValue)
	{
		value = Mathf.Min(startValue, 1f);
		fading = true;
		overlay.enabled = true;
		SetAlpha(value);
	}

	void Update()
	{
		if (!fading)
			return;

		value += Time.smoothDeltaTime / fadeTime;
		if (value >= 1f)
		{
			value = 1f;
			fading = false;
		}
		SetAlpha(value);
	}

	private void SetAlpha(float alpha)
	{
		Color color = overlay.material.color;
		overlay.material.color = new Color(color.r, color.g, color.b, alpha);
	}
}
