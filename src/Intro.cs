using UnityEngine;

/// <summary>
/// The intro script for the first screen.
/// This class handles fading the intro in/out for a
/// specified duration.
/// </summary>
public class Intro : MonoBehaviour
{
	/// How many seconds to fade in.
	private const float fadeInTime = 2.0f;

	/// How many seconds to stay on screen.
	private const float stayTime = 0.2f;

	/// How many seconds to fade out.
	private const float fadeOutTime = 1.5f;

	/// Time that has passed
	private float timer;

	/// 0 = fade in, 1 = stay, 2 = fade out
	private int fadeState;

	void Start ()
	{
		// Hide the cursor while the intro is playing.
		Screen.showCursor = false;

		fadeState = 0;
		timer = 0.0f;
	}

	void Update ()
	{
		// timer restarts at zero on each phase change, so each duration is measured from that
		// phase's start.
		timer += Time.deltaTime;

		// Fade in
		if (fadeState == 0) {
			// Alpha climbs from 0 to 1 over fadeInTime; the next branch clamps it to exactly 1.
			guiTexture.color = new Color (1, 1, 1, timer / fadeInTime);
			if (timer >= fadeInTime) {
				guiTexture.color = new Color (1, 1, 1, 1);
				fadeState = 1;
				timer = 0.0f;
			}
		} else if (fadeState == 1) { // Stay
			if (timer >= stayTime) {
				fadeState = 2;
				timer = 0.0f;
			} 
		} else { // Fade out
			// Alpha may go slightly negative on the last frame before the title scene loads.
			guiTexture.color = new Color (1, 1, 1, 1 - timer / fadeOutTime);
			if (timer >= fadeOutTime) {
				Application.LoadLevel ("title");
			}
		}
	}
}
