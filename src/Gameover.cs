/*
 * Reloads the main scene when the player presses Return on the game-over screen.
 */
using UnityEngine;

public class Gameover : MonoBehaviour
{
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Return)) {
			Application.LoadLevel ("main");
		}
	}
}
