using UnityEngine;

/// <summary>
/// Represents the game itself.
/// The gameobject this component is attached to is notified of
/// collisions.
/// </summary>
public class Game : MonoBehaviour
{
	/// <summary>
	/// Gets the maximum playing time.
	/// </summary>
	/// <value>The max time.</value>
	public static float MaxTime { get; private set; }

	private void Start ()
	{
		// 10 * 60 = 600 seconds; set in Start, so MaxTime reads 0 until this component has
		// started.
		MaxTime = 10 * 60; // 10 minutes	
	}
	
	private void Update ()
	{
		// Either q or Escape quits; outside a built player Application.Quit has no effect.
		if (Input.GetKeyDown ("q") || Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}
}
