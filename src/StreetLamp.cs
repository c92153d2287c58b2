using UnityEngine;

/// <summary>
/// Turns a street lamp off.
/// </summary>
public class StreetLamp : MonoBehaviour
{
	/// <summary>
	/// When a bullet objects touches the game object, handle the behavior.
	/// </summary>
	private void OnTriggerEnter ()
	{
		// Fires on any trigger contact, not only bullets.
		renderer.material.color = new Color (0, 0, 0);
		
		if (GetComponentInChildren<Light> ()) {
			// Only the first Light found is disabled.
			GetComponentInChildren<Light> ().gameObject.active = false;
		}
	}
}
