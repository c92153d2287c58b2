// A plain stand-in for the Unity engine, which no registry serves: the members the game's scripts
// call, and the little that the host's part (example/) needs to run them. It renders nothing and
// simulates no physics.
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of all that the scripts create and destroy.
	/// </summary>
	public class Object
	{
		public static implicit operator bool (Object o) => o != null;

		/// <summary>
		/// Clones a game object, or a component's game object, with its children and components
		/// into the level; given a component, returns the clone's matching component.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var part = original as Component;
			var source = part ? part.gameObject : (GameObject)original;
			var clone = Clone (source);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.scene.Add (clone);
			return part ? clone.components [source.components.IndexOf (part)] : clone;
		}

		static GameObject Clone (GameObject source)
		{
			var clone = new GameObject (source.name) { active = source.active };
			foreach (var part in source.components.Skip (1))
				clone.Add ((Component)part.MemberwiseClone ());
			foreach (var child in source.transform.children)
				Clone (child.gameObject).transform.parent = clone.transform;
			return clone;
		}

		/// <summary>
		/// Takes a game object out of the level, or a component off its game object.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (o is GameObject g) {
				Engine.scene.Remove (g);
				g.transform.parent = null;
			} else if (o is Component c) {
				c.gameObject.components.Remove (c);
			}
		}
	}

	public class GameObject : Object
	{
		public string name;
		public bool active = true;
		public readonly Transform transform;
		/// <summary>
		/// The components, the transform first.
		/// </summary>
		public readonly List<Component> components = new ();

		public GameObject (string name)
		{
			this.name = name;
			transform = Add (new Transform ());
		}

		public T AddComponent<T> () where T : Component, new () => Add (new T ());

		internal T Add<T> (T part) where T : Component
		{
			part.gameObject = this;
			components.Add (part);
			return part;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		/// <summary>
		/// The components of type T on this object and its descendants, depth first.
		/// </summary>
		public T[] GetComponentsInChildren<T> () => components.OfType<T> ().Concat (
			transform.children.SelectMany (t => t.gameObject.GetComponentsInChildren<T> ())).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.GetComponent<Renderer> ();
		public GUIText guiText => gameObject.GetComponent<GUIText> ();
		public GUITexture guiTexture => gameObject.GetComponent<GUITexture> ();
		public AudioSource audio => gameObject.GetComponent<AudioSource> ();
		public Collider collider => gameObject.GetComponent<Collider> ();

		public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T> ();
		public T GetComponentInChildren<T> () => GetComponentsInChildren<T> ().FirstOrDefault ();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public readonly List<Transform> children = new ();
		Transform up;

		public Transform parent {
			get => up;
			set {
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
			}
		}

		public Transform root => up ? up.root : this;

		/// <summary>
		/// Turns the object about its own axis by angle degrees.
		/// </summary>
		public void Rotate (Vector3 axis, float angle)
		{
			var half = angle * MathF.PI / 360;
			var s = MathF.Sin (half);
			rotation *= new Quaternion (axis.x * s, axis.y * s, axis.z * s, MathF.Cos (half));
		}

		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
	}

	public class MonoBehaviour : Component
	{
	}

	/// <summary>
	/// The engine's player loop, which the host drives: the level's root objects, frames, and
	/// messages sent by name to an object's scripts.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> scene = new ();
		static readonly HashSet<MonoBehaviour> started = new ();

		/// <summary>
		/// Runs one frame on the active objects of the level: Start once before the first Update,
		/// then Update.
		/// </summary>
		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			var scripts = scene.ToArray ().SelectMany (Scripts).ToArray ();
			foreach (var script in scripts.Where (started.Add).ToArray ())
				Call (script, "Start");
			foreach (var script in scripts)
				Call (script, "Update");
		}

		static IEnumerable<MonoBehaviour> Scripts (GameObject o) => o.active ? o.components.OfType<MonoBehaviour> ().Concat (
			o.transform.children.SelectMany (t => Scripts (t.gameObject))) : [];

		/// <summary>
		/// Calls the method named message, private ones included, on each script of the object.
		/// </summary>
		public static void Send (GameObject o, string message)
		{
			foreach (var script in o.components.OfType<MonoBehaviour> ().ToArray ())
				Call (script, message);
		}

		static void Call (MonoBehaviour script, string message)
		{
			var method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (script, new object [method.GetParameters ().Length]);
		}
	}
}
