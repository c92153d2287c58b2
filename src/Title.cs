using UnityEngine;

/// <summary>
/// Handles input for advancing to main game.
/// </summary>
public class Title : MonoBehaviour
{
	void Start ()
	{
		// The intro hides the cursor, so it is shown again here.
		Screen.showCursor = true;
	}

	void Update ()
	{
		// Return works as well as clicking the TitleStart object.
		if (Input.GetKeyDown (KeyCode.Return)) {
			Application.LoadLevel ("main");
		}
	}
}
