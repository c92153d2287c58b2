using UnityEngine;

public class Bullet : MonoBehaviour
{
	/// <summary>
	/// How long until the bullet is destroyed.
	/// </summary>
	public float life = 10.0f;
	
	// Destroy the bullet after 10 seconds if it does		
	// not hit anything by then
	void Update ()
	{
		// Counts down by frame time, so the bullet lives about life seconds whatever the frame
		// rate.
		life -= Time.deltaTime;
		if (life <= 0) {
			Destroy(gameObject);
		}	
	}
}
