using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the colour of a full-screen overlay; clear (alpha 0) shows the game.
/// </summary>
public class HM_screenFader : MonoBehaviour {

	public static HM_screenFader instance;

	public Color currentColor = new Color(0, 0, 0, 0);
	public bool fading;

	Color fromColor;
	Color targetColor;
	float fadeTime;
	float t;

	// Awake, not Start: scripts may fade in their own Start.
	void Awake () {
		instance = this;
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Moves the overlay to target over time seconds; fading stays true until it arrives.
	/// </summary>
	public void setDamageMask (Color target, float time) {
		fromColor = currentColor;
		targetColor = target;
		fadeTime = time;
		t = 0;
		fading = true;
	}

	void Update () {
		if (!fading)
			return;

		t = fadeTime > 0 ? t + Time.deltaTime / fadeTime : 1;
		currentColor = Color.Lerp(fromColor, targetColor, t);
		if (t >= 1) {
			currentColor = targetColor;
			fading = false;
		}
	}

	/// <summary>
	/// Shows the colour at once, then fades back to clear.
	/// </summary>
	public IEnumerator blinkScreen (Color color) {
		currentColor = color;
		setDamageMask(new Color(color.r, color.g, color.b, 0), 0.5f);
		while (fading)
			yield return null;
	}
}
