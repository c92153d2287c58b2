using UnityEngine;

/// <summary>
/// The main game class.
/// Handles player input, creates the chain, and etc.
/// </summary>
public class MainGame : MonoBehaviour
{
	/// Chain prefab for spawning the chains.
	public GameObject chainPrefab;

	/// Array of chains.
	private GameObject[] chains;

	/// Bit mask for broken chains.
	private byte brokenChainMask;

	/// Displays the broken chain count.
	public GUIText chainStatus;

	void Start ()
	{		
		// Show cursor
		Screen.showCursor = true;

		// Initialize chains
		chains = new GameObject[3];
		for (int i = 0; i < 3; ++i) {
			// Each chain spawns at height 24 with x in -130..110 and z in -150..150, so chains may
			// overlap.
			chains [i] = Instantiate (
				chainPrefab, new Vector3 (
					Random.Range (-130f, 110f), 24, Random.Range (-150f, 150f)),
				chainPrefab.transform.rotation) as GameObject;
		}

		// Set all chains to unbroken
		brokenChainMask = 0;
	}
	
	void Update ()
	{
		// Reset text
		chainStatus.text = string.Empty;

		// Check each chain
		for (int i = 0; i < 3; ++i) {
			// Grab down all hinges component and see if it
			// has fewer than 8 links
			HingeJoint[] hinges = chains [i].GetComponentsInChildren<HingeJoint> ();
			// A chain counts as broken once it has fewer than 8 hinges; bits are only ever set, so
			// a chain stays broken.
			if (hinges.Length < 8) {
				// Bit i marks chain i, e.g. chains 0 and 2 broken gives 0b101 = 5.
				brokenChainMask |= (byte)(1 << i);
			}
		}

		// Broken chain count
		chainStatus.text = string.Format (
			"Broken Chains: {0} / 3", CountOnes (brokenChainMask));

		// If all chains are broken, show that the player has won
		if (brokenChainMask == 0x07) {
			Application.LoadLevel ("Gameover_win");
		}
	}

	/// <summary>
	/// Counts the ones in a byte.
	/// </summary>
	/// <returns>The number of ones.</returns>
	/// <param name="mask">Byte mask.</param>
	private byte CountOnes (byte mask)
	{
		byte count = 0;
		for (int i = 0; i < 3; ++i) {
			// Only the low three bits are counted, matching the three chains.
			count += (byte)((mask & (1 << i)) >> i);
		}
		return count;
	}
}
