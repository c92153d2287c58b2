using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part, which the engine plays in Unity: builds the levels the scripts load, runs
/// frames from commands typed one a line, and prints what a player sees.
/// </summary>
public static class Host
{
	/// Seconds a frame.
	public const float Step = 1 / 60f;

	static readonly string[] Weapons = {
		"Default", "Flare", "Camera", "Gun", "Diamond", "Truck", "Cafe", "Street Lamp", "Cannon Ball" };

	static readonly Dictionary<string, string> Pointer = new () {
		["enter"] = "OnMouseEnter", ["exit"] = "OnMouseExit", ["click"] = "OnMouseDown" };

	static void Main ()
	{
		Load ("intro");
		while (!Application.hasQuit && Console.ReadLine () is string line) {
			Do (line);
			Console.WriteLine (Application.hasQuit ? "The game quits." : Show ());
		}
	}

	/// <summary>
	/// Builds the named level in place of the one running, with the objects and values its
	/// scripts expect.
	/// </summary>
	public static void Load (string level)
	{
		Engine.scene.Clear ();
		Application.loadedLevelName = level;
		Application.levelToLoad = null;
		switch (level) {
		case "intro":
			var splash = Add ("splash");
			splash.AddComponent<GUITexture> ();
			splash.AddComponent<Intro> ();
			break;
		case "title":
			Add ("title").AddComponent<Title> ();
			var start = Add ("start");
			start.AddComponent<Renderer> ();
			start.AddComponent<TitleStart> ();
			break;
		case "main":
			Add ("game").AddComponent<Game> ();
			var chain = new GameObject ("chain");
			for (int i = 0; i < 8; i++)
				Add ("link", chain).AddComponent<HingeJoint> ();
			var mainGame = Add ("chains").AddComponent<MainGame> ();
			mainGame.chainPrefab = chain;
			mainGame.chainStatus = Add ("status").AddComponent<GUIText> ();
			var player = Add ("player");
			player.AddComponent<Collider> ();
			var gun = Add ("gun", player);
			gun.AddComponent<Renderer> ();
			gun.AddComponent<AudioSource> ();
			var handgun = gun.AddComponent<Handgun> ();
			for (int i = 0; i < 9; i++) {
				var bullet = new GameObject (Weapons [i]);
				handgun.bullets [i] = bullet.AddComponent<Rigidbody> ();
				bullet.AddComponent<Collider> ();
				bullet.AddComponent<Bullet> ();
				handgun.gunColors [i] = new Color (i / 8f, 1 - i / 8f, 0.5f);
			}
			var timer = Add ("timer");
			timer.AddComponent<GUIText> ();
			timer.AddComponent<Timer> ();
			var weapons = Add ("weapons");
			weapons.AddComponent<GUIText> ();
			weapons.AddComponent<WeaponSelection> ();
			var street = Add ("street");
			for (int i = 0; i < 2; i++) {
				var lamp = Add ("lamp", street);
				lamp.AddComponent<Renderer> ();
				lamp.AddComponent<StreetLamp> ();
				Add ("light", lamp).AddComponent<Light> ();
			}
			Add ("scene").AddComponent<Scene> ().strips = new [] { street };
			break;
		case "Gameover_win":
		case "gameover_lose":
			Add ("gameover").AddComponent<Gameover> ();
			break;
		}
	}

	/// <summary>
	/// A new object: a child of parent, or else a root of the level.
	/// </summary>
	static GameObject Add (string name, GameObject parent = null)
	{
		var o = new GameObject (name);
		if (parent)
			o.transform.parent = parent.transform;
		else
			Engine.scene.Add (o);
		return o;
	}

	/// <summary>
	/// Runs the given seconds of frames; after each, keys and buttons pressed and the wheel are let
	/// go, and a level that a script loaded is built.
	/// </summary>
	static void Frames (float seconds)
	{
		for (var n = (int)Math.Round (seconds / Step); n > 0 && !Application.hasQuit; n--) {
			Engine.Frame (Step);
			Input.down.Clear ();
			Input.axes.Clear ();
			if (Application.levelToLoad != null)
				Load (Application.levelToLoad);
		}
	}

	/// <summary>
	/// Carries out one command; an unknown command or name is reported and skipped.
	/// </summary>
	public static void Do (string line)
	{
		var words = line.Trim ().Split (' ', 2);
		var rest = words.Length > 1 ? words [1] : "";
		try {
			switch (words [0]) {
			case "wait":
				Frames (float.Parse (rest));
				break;
			case "key":
			case "hold":
				var key = rest.Split (' ');
				var seconds = words [0] == "key" ? Step : float.Parse (key [1]);
				Input.down.Add (key [0]);
				Input.held.Add (key [0]);
				Frames (seconds);
				Input.held.Remove (key [0]);
				break;
			case "fire":
				Input.down.Add ("Fire1");
				Frames (Step);
				break;
			case "scroll":
				Input.axes ["Mouse ScrollWheel"] = float.Parse (rest);
				Frames (Step);
				break;
			case "enter" or "exit" or "click":
				Engine.Send (Find (rest), Pointer [words [0]]);
				Frames (Step);
				break;
			case "hit":
				var last = rest.LastIndexOf (' ');
				var target = last > 0 && int.TryParse (rest [last..], out var nth) ? Find (rest [..last], nth) : Find (rest);
				Engine.Send (target, "OnTriggerEnter");
				var joints = target.GetComponentsInChildren<HingeJoint> ();
				if (joints.Length > 0)
					UnityEngine.Object.Destroy (joints [0]);
				Frames (Step);
				break;
			default:
				throw new FormatException ("unknown command");
			}
		} catch (Exception e) when (e is FormatException or ArgumentException or IndexOutOfRangeException) {
			Console.Error.WriteLine ($"{line}: {e.Message}");
		}
	}

	/// <summary>
	/// The nth object of the level, counting from 1, with the given name.
	/// </summary>
	public static GameObject Find (string name, int nth = 1) => Objects ().Where (o => o.name == name)
		.ElementAtOrDefault (nth - 1) ?? throw new ArgumentException ($"no object {name} {nth}");

	static IEnumerable<GameObject> Objects () => Engine.scene.SelectMany (
		o => o.GetComponentsInChildren<Transform> ()).Select (t => t.gameObject);

	/// <summary>
	/// The degrees an object is turned by.
	/// </summary>
	public static float Tilt (GameObject o) => 360 / MathF.PI * MathF.Acos (MathF.Min (1, MathF.Abs (o.transform.rotation.w)));

	/// <summary>
	/// What a player sees: the level, the cursor, and each object that shows something.
	/// </summary>
	public static string Show ()
	{
		var lines = new List<string> {
			$"level {Application.loadedLevelName}, cursor {(Screen.showCursor ? "shown" : "hidden")}" };
		foreach (var o in Objects ()) {
			var seen = new List<string> ();
			if (o.GetComponent<GUIText> () is GUIText text)
				seen.Add ($"\"{text.text.ReplaceLineEndings (" / ")}\"" + (text.fontSize > 0 ? $" size {text.fontSize} colour {text.material.color}" : ""));
			if (o.GetComponent<GUITexture> () is GUITexture texture)
				seen.Add ($"alpha {texture.color.a:0.##}");
			if (o.GetComponent<Renderer> () is Renderer renderer)
				seen.Add ($"colour {renderer.material.color}");
			if (o.GetComponent<Light> () is Light light)
				seen.Add (o.active ? $"intensity {light.intensity} range {light.range}" : "off");
			if (o.GetComponent<Rigidbody> () is Rigidbody body)
				seen.Add ($"velocity {body.velocity}");
			if (o.GetComponent<AudioSource> () is AudioSource audio) {
				seen.Add ($"tilt {Tilt (o):0}" + (audio.isPlaying ? ", shot sound" : ""));
				audio.isPlaying = false;
			}
			if (seen.Count > 0)
				lines.Add ($"  {o.name}: {string.Join ("; ", seen)}");
		}
		return string.Join ("\n", lines);
	}
}
