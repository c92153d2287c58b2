/*
 * Drives the example host through its own levels and command lines and checks what the game's
 * scripts leave behind: the level loaded, texts, colours, lights, transforms and recorded physics.
 * Each test builds a level with Host.Load, feeds commands to Host.Do, and reads objects back
 * through Host.Find, which counts objects of one name from 1. Times in commands become whole
 * frames of 1/60 s, so "wait 0.017" runs one frame and "wait 1" runs sixty.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A test for each job of the game, then for the rules they rest on, run through the example's
/// own levels and commands. The engine's state is static, so these run one at a time.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Frames stops as soon as hasQuit is true, so a quit left over from an earlier test would run
	/// no frames here.
	/// </summary>
	public JobTests () => Application.hasQuit = false;

	static string Level => Application.loadedLevelName;

	static GUIText Text (string name) => Host.Find (name).GetComponent<GUIText> ();

	/// <summary>
	/// Find throws ArgumentException when there is no nth object, so a missing object fails the
	/// test instead of giving null.
	/// </summary>
	static Color Colour (string name, int nth = 1) => Host.Find (name, nth).GetComponent<Renderer> ().material.color;

	static Light Lamplight (int nth) => Host.Find ("light", nth).GetComponent<Light> ();

	[Fact]
	public void IntroHidesCursorFadesInStaysFadesOutThenLoadsTitle ()
	{
		Host.Load ("intro");
		// Sixty frames; the next waits add 66, 51 and 48 more, and the level changes only within
		// the last.
		Host.Do ("wait 1");
		var splash = Host.Find ("splash").GetComponent<GUITexture> ();
		Assert.False (Screen.showCursor);
		Assert.Equal (0.5f, splash.color.a, 0.02f);
		Host.Do ("wait 1.1");
		Assert.Equal (1f, splash.color.a);
		Host.Do ("wait 0.85");
		Assert.Equal (0.5f, splash.color.a, 0.03f);
		Assert.Equal ("intro", Level);
		Host.Do ("wait 0.8");
		Assert.Equal ("title", Level);
	}

	[Fact]
	public void TitleShowsCursorHighlightsStartAndStartsMainByClickOrReturn ()
	{
		Host.Load ("intro");
		// 240 frames, enough for the intro to finish; Frames builds the title level the moment a
		// script asks for it.
		Host.Do ("wait 4");
		Host.Do ("enter start");
		Assert.True (Screen.showCursor);
		Assert.Equal (new Color (1, 0, 0), Colour ("start"));
		Host.Do ("exit start");
		Assert.Equal (new Color (0.5f, 0.5f, 0.5f), Colour ("start"));
		Host.Do ("click start");
		Assert.Equal ("main", Level);
		// Clicking already moved to main, so title is built directly to try the return key.
		Host.Load ("title");
		Host.Do ("key return");
		Assert.Equal ("main", Level);
	}

	[Fact]
	public void ThreeChainsSpawnAndBreakingAllOfThemWins ()
	{
		Host.Load ("main");
		Host.Do ("wait 0.1");
		Assert.Equal ("Broken Chains: 0 / 3", Text ("status").text);
		for (int i = 1; i <= 3; i++) {
			// The chain prefab is made with new GameObject, not Add, so it is no root of the level
			// and Find counts only the three clones.
			var position = Host.Find ("chain", i).transform.position;
			Assert.InRange (position.x, -130, 110);
			Assert.Equal (24, position.y);
			Assert.InRange (position.z, -150, 150);
		}
		// "chain 2" splits at its last space into name "chain" and nth 2; the hit also destroys
		// the first HingeJoint under that chain.
		Host.Do ("hit chain 2");
		Assert.Equal ("Broken Chains: 1 / 3", Text ("status").text);
		Host.Do ("hit chain 2");
		Assert.Equal ("Broken Chains: 1 / 3", Text ("status").text);
		Host.Do ("hit chain 1");
		Assert.Equal ("main", Level);
		Host.Do ("hit chain 3");
		Assert.Equal ("Gameover_win", Level);
	}

	[Fact]
	public void NumberKeyPicksColourAndBulletThatFireShootsFromTheGun ()
	{
		Host.Load ("main");
		var gun = Host.Find ("gun");
		gun.transform.position = new Vector3 (1, 2, 3);
		// A 90-degree turn about y, which takes the z axis onto x, so the asserted velocity lies
		// wholly along x.
		gun.transform.rotation = new Quaternion (0, MathF.Sqrt (0.5f), 0, MathF.Sqrt (0.5f));
		// Adds "3" to the pressed and held keys for one frame, so key 3 is checked against index
		// 2.
		Host.Do ("key 3");
		Assert.Equal (gun.GetComponent<Handgun> ().gunColors [2], Colour ("gun"));
		Host.Do ("fire");
		Host.Do ("wait 0.017");
		var bullet = Host.Find ("Camera");
		Assert.Equal (gun.transform.position, bullet.transform.position);
		Assert.Equal (gun.transform.rotation, bullet.transform.rotation);
		var velocity = bullet.GetComponent<Rigidbody> ().velocity;
		Assert.Equal (-50, velocity.x, 0.01f);
		Assert.Equal (0, velocity.z, 0.01f);
		Assert.Contains ((bullet.GetComponent<Collider> (), Host.Find ("player").GetComponent<Collider> ()), Physics.ignored);
		Assert.True (gun.GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void GunRecoilsThreeStepsUpAndBackIgnoringClicksMeanwhile ()
	{
		Host.Load ("main");
		Host.Do ("fire");
		Host.Do ("wait 0.017");
		// Select is lazy, so these six fires happen only when Assert.Equal enumerates the tilts;
		// each is one frame, and Tilt gives twice the arc cosine of |w| in degrees.
		var tilts = Enumerable.Range (0, 6).Select (i => {
			Host.Do ("fire");
			return (int)MathF.Round (Host.Tilt (Host.Find ("gun")));
		});
		Assert.Equal (new [] { 8, 16, 24, 16, 8, 0 }, tilts);
		// Bullets are also made outside the level, so Default 1 is the first shot's clone and no
		// second one exists yet.
		Assert.Throws<ArgumentException> (() => Host.Find ("Default", 2));
		Host.Do ("fire");
		Host.Do ("wait 0.017");
		Assert.NotNull (Host.Find ("Default", 2));
	}

	[Fact]
	public void BulletLivesItsLifeAndNoLonger ()
	{
		Host.Load ("main");
		Host.Do ("fire");
		// 597 frames, then 6 more, putting the bullet's end between them.
		Host.Do ("wait 9.95");
		Assert.NotNull (Host.Find ("Default"));
		Host.Do ("wait 0.1");
		Assert.Throws<ArgumentException> (() => Host.Find ("Default"));
	}

	[Fact]
	public void ClockRunsTwelveTimesFasterWithFAndLosesAtHalfASecondLeft ()
	{
		Host.Load ("main");
		Host.Do ("wait 0.1");
		var timer = Text ("timer");
		Assert.Equal ("Time:\n7:00", timer.text);
		Assert.Equal (30, timer.fontSize);
		Assert.InRange (timer.material.color.g, 0.99f, 1);
		// Sixty frames with f held take twelve clock seconds, 7:00 to 6:48.
		Host.Do ("hold f 1");
		Assert.Equal ("Time:\n6:48", timer.text);
		Host.Do ("hold f 33.9");
		Assert.Equal ("Time:\n0:02", timer.text);
		Assert.InRange (timer.material.color.g, 0, 0.01f);
		Assert.Equal (43, timer.fontSize);
		// At twelve clock seconds a held second, these waits leave about 0.6 and then 0.4 of the
		// clock's 420 seconds.
		Host.Do ("wait 1.5");
		Assert.Equal ("main", Level);
		Host.Do ("wait 0.2");
		Assert.Equal ("gameover_lose", Level);
	}

	[Fact]
	public void WeaponListShowsTheNineKeys ()
	{
		Host.Load ("main");
		Host.Do ("wait 0.017");
		Assert.Equal ("1: Default\r\n2: Flare\r\n3: Camera\r\n4: Gun\r\n5: Diamond\r\n6: Truck\r\n7: Cafe\r\n" +
			"8: Street Lamp\r\n9: Cannon Ball", Text ("weapons").text);
	}

	[Fact]
	public void ShotLampTurnsBlackAndItsLightGoesOff ()
	{
		Host.Load ("main");
		Host.Do ("hit lamp 2");
		// Lamp 1 keeps the stub material's white and its light stays active.
		Assert.Equal (new Color (0, 0, 0), Colour ("lamp", 2));
		Assert.False (Host.Find ("light", 2).active);
		Assert.Equal (new Color (1, 1, 1), Colour ("lamp"));
		Assert.True (Host.Find ("light").active);
	}

	[Fact]
	public void WheelChangesLitStreetLightsAndLeavesShotLampsAlone ()
	{
		Host.Load ("main");
		Host.Do ("scroll 1");
		// The axis lasts one frame, as Frames clears axes after each; lights start at 1 and 10.
		Assert.Equal ((2, 11), (Lamplight (1).intensity, Lamplight (1).range));
		Host.Do ("hit lamp 2");
		Host.Do ("scroll -1");
		Assert.Equal ((1, 10), (Lamplight (1).intensity, Lamplight (1).range));
		Assert.Equal ((2, 11), (Lamplight (2).intensity, Lamplight (2).range));
	}

	[Theory]
	[InlineData ("q")]
	[InlineData ("escape")]
	public void QOrEscapeQuitsAndMaxTimeIsSetOnStart (string key)
	{
		Host.Load ("main");
		Host.Do ("wait 0.017");
		Assert.Equal (600, Game.MaxTime);
		Assert.False (Application.hasQuit);
		Host.Do ($"key {key}");
		Assert.True (Application.hasQuit);
	}

	[Theory]
	[InlineData ("Gameover_win")]
	[InlineData ("gameover_lose")]
	public void ReturnOnGameoverLoadsMainAfresh (string level)
	{
		// Load clears the scene, so the later texts come from a freshly built main level.
		Host.Load (level);
		Host.Do ("wait 0.5");
		Assert.Equal (level, Level);
		Host.Do ("key return");
		// The return key's frame only builds main; this frame runs its scripts.
		Host.Do ("wait 0.017");
		Assert.Equal ("Broken Chains: 0 / 3", Text ("status").text);
		Assert.Equal ("Time:\n7:00", Text ("timer").text);
	}
}
