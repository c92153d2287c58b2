using UnityEngine;

/// <summary>
/// Represents the game scene.
/// Currently only contains a list of light strips so the number of
/// lights can be tuned.
/// </summary>
public class Scene : MonoBehaviour
{
	/// <summary>
	/// Gets or sets the strips.
	/// Most of these objects will contain lights.
	/// </summary>
	/// <value>The strips.</value>
	public GameObject[] strips;

	/// <summary>
	/// Monitors the mouse wheel for up/down scrolling movements
	/// and changes the lighting in strips.
	/// </summary>
	private void Update ()
	{
		// A scroll down dims every active light by 1 intensity and 1 range, a scroll up brightens
		// by 1.
		if (Input.GetAxis ("Mouse ScrollWheel") < 0) {
			ChangeLights (-1);
		}
		if (Input.GetAxis ("Mouse ScrollWheel") > 0) {
			ChangeLights (1);
		}
	}

	/// <summary>
	/// Changes the light intensity and range of each available light
	/// in each strip.
	/// </summary>
	/// <param name="dir">Direction.</param>
	private void ChangeLights (int dir)
	{
		foreach (GameObject go in strips) {
			Light[] lights = go.GetComponentsInChildren<Light> ();
			foreach (Light l in lights){
				// Lights turned off by StreetLamp are skipped, so a later scroll does not change
				// them.
				if (l != null && l.gameObject.active) {
					// There is no clamp, so repeated scrolling can drive intensity and range to
					// any value.
					l.intensity += dir;
					l.range += dir;
				}
			}
		}
	}
}
