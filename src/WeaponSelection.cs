using UnityEngine;

/// <summary>
/// Shows the player the weapon keys to pick.
/// </summary>
[RequireComponent(typeof(GUIText))]
[ExecuteInEditMode]
public class WeaponSelection : MonoBehaviour
{
	void Start ()
	{
		// The order must match the bullets array in Handgun, since key n selects bullets[n-1].
		guiText.text = 
			"1: Default\r\n" +
			"2: Flare\r\n" +
			"3: Camera\r\n" +
			"4: Gun\r\n" +
			"5: Diamond\r\n" +
			"6: Truck\r\n" +
			"7: Cafe\r\n" +
			"8: Street Lamp\r\n" +
			"9: Cannon Ball";
	}
}
