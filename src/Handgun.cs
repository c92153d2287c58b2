using UnityEngine;

/// <summary>
/// All the states the gun can be in.
/// </summary>
enum GunState {
	IDLE,
	FIRE,
	RECOIL,
	ADJUST
}

/// <summary>
/// A first-person shooter weapon.
/// Holds the speed of the bullets nad the weapon
/// inherits the transform of whatever transform
/// it is attached to. Normally, the main camera is
/// intended to be attached.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Handgun : MonoBehaviour
{
	/// <summary>
	/// Indexed by curBullet, which the number keys 1 to 9 set, so this and gunColors need nine
	/// entries each.
	/// </summary>
	public Rigidbody[] bullets = new Rigidbody[9];
	public Color[] gunColors = new Color[9];
	
	/// <summary>
	/// One shot kicks 8 degrees per frame until the total reaches 20, i.e. 3 frames up (24 degrees)
	/// and 3 frames back down.
	/// </summary>
	private const float RECOIL_STEP = 8.0f;
	private const float MAX_RECOIL = 20.0f;
	
	private int curBullet;
	private int speed = 50;

	private GunState state;
	private float recoilAmount;

	void Start ()
	{
		//Give the gun a Starting state
		state = GunState.IDLE;
		curBullet = 0;
	}
	
	/// <summary>
	/// Changes the gun's state.
	/// </summary>
	/// <param name="newState">New gun state.</param>
	private void ChangeState (GunState newState)
	{
		state = newState;
	}

	void Update ()
	{
		switch (state) {
		case GunState.IDLE:
			Idle ();
			break;
		case GunState.FIRE:
			Fire ();
			break;
		case GunState.RECOIL:
			Recoil ();
			break;
		case GunState.ADJUST:
			Adjust ();
			break;
		}
	}
	
	/// <summary>
	/// The idle state.
	/// </summary>
	private void Idle ()
	{
		//Check for mouse click
		//if true, change state to FIRE
		if (Input.GetButtonDown ("Fire1")) {
			// Fire runs on the next frame, not this one, so a shot lags the click by one frame.
			ChangeState (GunState.FIRE);
		}
		
		//Check for key presses to change bullet/stand behavior
		for (int i = 0; i < 9; i++) {
			// Key "1" maps to index 0, "9" to index 8; if several are pressed in one frame, the
			// highest wins.
			if (Input.GetKeyDown ((i + 1).ToString ())) {
				renderer.material.color = gunColors [i];
				curBullet = i;
			}
		}
	}

	/// <summary>
	/// The fire state.
	/// </summary>
	private void Fire ()
	{
		//Instantiate the bullet (find its transform and rotation first)
		Rigidbody instantiatedBullet = Instantiate(
			bullets[curBullet],
			transform.position,
			transform.rotation * bullets[curBullet].transform.rotation)
			as Rigidbody;
		
		//Destination and way to get there
		instantiatedBullet.velocity =
			transform.TransformDirection (new Vector3 (0, 0, -speed));
		//Collider control
		Physics.IgnoreCollision (
			instantiatedBullet.collider,
			transform.root.collider);
		
		//Reset the recoil
		recoilAmount = 0.0f;
		
		//play audio
		audio.Play ();
		
		//Change the state
		ChangeState (GunState.RECOIL);
	}

	/// <summary>
	/// Recoil state.
	/// </summary>
	private void Recoil ()
	{
		// The sum is checked after adding, so recoil overshoots MAX_RECOIL to the next multiple of
		// the step.
		recoilAmount += RECOIL_STEP;
		transform.Rotate (Vector3.right, RECOIL_STEP);
		if (recoilAmount >= MAX_RECOIL) {
			ChangeState (GunState.ADJUST);
		}
	}

	private void Adjust ()
	{
		// Adjust undoes exactly the steps Recoil applied, so the gun returns to its pre-shot
		// rotation.
		recoilAmount -= RECOIL_STEP;
		transform.Rotate (Vector3.right, -RECOIL_STEP);
		// New clicks are ignored until the gun is back in IDLE.
		if (recoilAmount <= 0) {
			ChangeState (GunState.IDLE);
		}
	}
}
