using UnityEngine;

/// <summary>
/// Shows how much time is left.
/// </summary>
public class Timer : MonoBehaviour
{	
	/// Total amount of time.
	private float maxTime;
	
	/// How many seconds are left.
	private float secsLeft;
	
	void Start ()
	{
		// 421 seconds shows 7:01 at the start.
		maxTime = 421.0f;
		secsLeft = maxTime;
	}
	
	//Update the timer to count down
	void Update ()
	{
		//Normalized time.
		float normTime = secsLeft / maxTime;
		
		// Font size at 50 is default
		float diff = guiText.fontSize - 50f;
		
		//Handle secret keypress
		if (Input.GetKey (KeyCode.F)) {
			// Holding F runs the clock 12 times faster.
			secsLeft -= Time.deltaTime * 12;
		} else {
			secsLeft -= Time.deltaTime;
		}
		
		//When the timer runs out, load a new screen	
		if (secsLeft <= 0.5) {
			Application.LoadLevel ("gameover_lose");
			return;
		}
		
		//Calc time display.
		int minutesLeft = (int)(secsLeft / 60);
		// For example, 421 seconds gives 7 minutes and 1 second.
		int secs = (int)(secsLeft - minutesLeft * 60);
		guiText.text = string.Format ("Time:\n{0}:{1:00}", minutesLeft, secs);
		
		//Update style
		guiText.material.color = new Color (1, normTime, normTime);
		// The font grows from 30 to 44 as time runs out, while the colour fades from white to red.
		guiText.fontSize = (int)(30 + 14 * (1 - normTime));
		guiText.pixelOffset = new Vector2 (diff / 2.3f, diff / 2.1f);
	}
}
