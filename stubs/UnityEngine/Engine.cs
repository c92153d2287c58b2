// A plain stand-in for the Unity engine's components and services: see Object.cs. The sound
// played and the collisions ignored are only recorded; input and the level to load are the host's.
namespace UnityEngine
{
	public class Material
	{
		public Color color = new (1, 1, 1);
	}

	public class Renderer : Component
	{
		public Material material = new ();
	}

	public class GUIText : Component
	{
		public string text = "";
		public int fontSize;
		public Material material = new ();
		public Vector2 pixelOffset;
	}

	public class GUITexture : Component
	{
		public Color color = new (1, 1, 1);
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play () => isPlaying = true;
	}

	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class HingeJoint : Component
	{
	}

	public class Light : Component
	{
		public float intensity = 1, range = 10;
	}

	public static class Physics
	{
		public static readonly List<(Collider, Collider)> ignored = new ();

		public static void IgnoreCollision (Collider a, Collider b) => ignored.Add ((a, b));
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode
	{
		Return,
		Escape,
		F
	}

	/// <summary>
	/// Keys and buttons by Unity's names ("return", "f", "Fire1"), and axes by name.
	/// </summary>
	public static class Input
	{
		public static readonly HashSet<string> down = new (), held = new ();
		public static readonly Dictionary<string, float> axes = new ();

		public static bool GetKeyDown (string name) => down.Contains (name);
		public static bool GetKeyDown (KeyCode key) => GetKeyDown (key.ToString ().ToLower ());
		public static bool GetKey (KeyCode key) => held.Contains (key.ToString ().ToLower ());
		public static bool GetButtonDown (string name) => down.Contains (name);
		public static float GetAxis (string name) => axes.GetValueOrDefault (name);
	}

	public static class Application
	{
		public static string loadedLevelName, levelToLoad;
		public static bool hasQuit;

		/// <summary>
		/// The host loads the level once the frame is over.
		/// </summary>
		public static void LoadLevel (string name) => levelToLoad = name;
		public static void Quit () => hasQuit = true;
	}

	public static class Screen
	{
		public static bool showCursor = true;
	}

	public static class Random
	{
		public static float Range (float min, float max) => min + System.Random.Shared.NextSingle () * (max - min);
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent (Type type)
		{
		}
	}

	public class ExecuteInEditMode : Attribute;
}
