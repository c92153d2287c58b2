using UnityEngine;

/// <summary>
/// Attach to a 3d object to go to the main game.
/// Mouse over briefly highlights the object.
/// </summary>
public class TitleStart : MonoBehaviour
{
	void OnMouseDown ()
	{
		Application.LoadLevel ("main");
	}
	
	void OnMouseEnter ()
	{
		// Red while hovered, grey once the pointer leaves.
		renderer.material.color = new Color (1.0f, 0.0f, 0.0f);
	}
	
	void OnMouseExit ()
	{
		renderer.material.color = new Color (0.5f, 0.5f, 0.5f);
	}
}
