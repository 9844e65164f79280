using System;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Each test plays the start's scenes from typed lines and reads the last status line.
public class GameTests {
	/// <summary>
	/// Begin reloads scene 0, but Time.time keeps running across tests, as the engine is static.
	/// </summary>
	static string Play(params string[] lines) {
		Program.Begin();
		return On(lines);
	}

	/// <summary>
	/// The added space lets a test match a value whole, such as "credits=2.00 ", at the end.
	/// </summary>
	static string On(params string[] lines) => lines.Select(Program.Play).ToList().Last() + " ";

	/// <summary>
	/// 300 frames are 5 seconds, past the 3-second intro, so the level is loaded.
	/// </summary>
	static string Level(params string[] lines) => Play(lines.Prepend("x300").Prepend("click StartGame 1").ToArray());

	static Scrollbar Rage => GameObject.Find("Scrollbar").GetComponent<Scrollbar>();

	static AiController[] Kids => Object.FindObjectsOfType<AiController>();

	[Fact]
	public void StartLoadsTheIntro() => Assert.StartsWith("scene=1 ", Play("click StartGame 1"));

	[Fact]
	public void CreditsRollThenHideAndGoBack() {
		Assert.EndsWith("credits=-298.00 ", Play("click StartCredits"));
		Assert.EndsWith("credits=2.00 ", On("x300"));
		Assert.EndsWith("credits=3.00 ", On("click StartCredits"));
		Assert.EndsWith("credits=off ", On("x300"));
		Assert.EndsWith("credits=-298.00 ", On("click StartCredits"));
	}

	[Fact]
	public void ExitQuitsTheProgram() {
		using Process game = Process.Start(new ProcessStartInfo("dotnet", AppContext.BaseDirectory + "Game.dll") { RedirectStandardInput = true, RedirectStandardOutput = true });
		game.StandardInput.Write("x5\nclick ExitGame\nx5\n");
		game.StandardInput.Close();
		Assert.EndsWith("off\nquit\n", game.StandardOutput.ReadToEnd());
		game.WaitForExit();
		Assert.Equal(0, game.ExitCode);
	}

	[Fact]
	public void IntroLoadsTheLevelInStay() {
		// 170 frames stay inside the 180-frame Intro state; 20 more pass it.
		Assert.EndsWith("camera=Intro ", Play("click StartGame 1", "x170"));
		Assert.StartsWith("scene=2 ", On("x20"));
	}

	[Fact]
	public void WalksSprintsStrafesAndTurns() {
		// At 60 frames a second, walkSpeed 3 for 60 frames gives z=3, then sprintSpeed 6 adds 6.
		Assert.Contains("pos=0.00,0.00,3.00 ", Level("W x60"));
		Assert.Contains("pos=0.00,0.00,9.00 ", On("W LeftShift x60"));
		Assert.Contains("pos=2.40,0.00,12.00 yaw=20.00 ", On("W LeftShift Mouse1 x60", "D x60", "mx=2 x10"));
	}

	[Fact]
	public void LooksUpAndDownWithinLimitsAndRecoils() {
		Assert.Contains("pitch=-35.00 ", Level("my=1 x40"));
		Assert.Contains("pitch=45.00 ", On("my=-1 x90"));
		Assert.Contains("pitch=24.97 ", On("my=1 x20", "Mouse0", ""));
	}

	[Fact]
	public void ShootsAimsRunsAndReloads() {
		Assert.Contains("hands=idle ", Level("R"));
		Assert.Contains("ammo=\"1 I 2\" bullets=1 flares=1 ", On("Mouse0"));
		Assert.Contains("ads=1 ", On("Mouse1"));
		Assert.Contains("ammo=\"0 I 2\" bullets=2 flares=0 ", On("Mouse0", "", "Mouse0"));
		Assert.Contains("hands=Reload ads=0 walk=0 run=0 ammo=\"2 I 2\" ", On("R x5"));
		Assert.Contains("ammo=\"2 I 2\" bullets=2 flares=0 ", On("Mouse0"));
		Assert.Contains("walk=1 ", On("x60", "W"));
		Assert.Contains("fov=70.00 hands=Run ads=0 walk=0 run=1 ammo=\"2 I 2\" ", On("W LeftShift x20", "W LeftShift Mouse0"));
	}

	[Fact]
	public void BulletLeavesAHitEffectOfTheWallsColour() {
		string status = Level("Mouse0");
		while (status.Contains("hits=0 ")) {
			Assert.Contains("bullets=1 ", status);
			status = On("");
		}
		Assert.Contains("bullets=0 ", status);
		Assert.Equal(.5f, Object.FindObjectsOfType<ParticleSystem>()[0].startColor.g);
	}

	[Fact]
	public void EffectsGoOnTheirSecondFrame() {
		Assert.Contains("flares=1 ", Level("Mouse0", ""));
		Assert.Contains("flares=0 ", On(""));
		// Waits for a hit effect, then one more frame must remove it.
		while (On("").Contains("hits=0 ")) { }
		Assert.Contains("hits=0 ", On(""));
	}

	[Fact]
	public void KidsSpawnEverShorterIntervals() {
		Assert.Contains("kids=none ", Level());
		Assert.Contains("kids=walking:100.00,walking:100.00 ", On("x610"));
		SpawnPoint[] spawns = Object.FindObjectsOfType<SpawnPoint>();
		Array.ForEach(spawns, s => s.spawnInterval = 6.2f);
		On("x800");
		Assert.All(spawns, s => Assert.Equal(5.7f, s.spawnInterval, 3));
	}

	[Fact]
	public void KidsDanceAtTargetsAndFillTheBar() {
		Level("x1500");
		AiController kid = Kids.First(k => k.anim.GetInteger("DanceID") > 0);
		Assert.Contains(GameObject.FindGameObjectsWithTag("Target"), t => (t.transform.position - kid.transform.position).magnitude < .5f);
		Assert.Same(kid.audioClips[kid.anim.GetInteger("DanceID") - 1], kid.GetComponent<AudioSource>().clip);
		Assert.Contains(kid.GetComponent<Renderer>().materials[2].color, kid.topColor);
		float rage = Rage.size;
		Assert.Contains($"vignette={rage * .8f:0.00}", On(""));
		Assert.True(Rage.size > rage);
	}

	[Fact]
	public void KidsShotTwiceFleeAndGo() {
		Level("x1500");
		Vector3 p = Kids.Where(k => k.anim.GetInteger("DanceID") > 0).Select(k => k.transform.position).OrderBy(p => p.magnitude).First();
		// One frame at this mx turns the player to face the kid, taking one degree of yaw per
		// unit, as mx=2 for 10 frames gives 20 in the walking test.
		On($"mx={Math.Atan2(p.x, p.z) * 180 / Math.PI}");
		Assert.Contains("dancing:50.00", On("Mouse0", "x10"));
		Assert.Contains("fleeing:0.00", On("Mouse0", "x10"));
		AiController fled = Kids.Single(k => k.runningAway);
		Assert.False(fled.GetComponent<CapsuleCollider>().enabled);
		On("x1180");
		Assert.Contains(fled, Kids);
		On("x20");
		Assert.DoesNotContain(fled, Kids);
	}

	[Fact]
	public void RageSoundsShakesAndEndsThePlayer() {
		Level();
		foreach ((float size, string volume) in new[] { (.5f, "0.00 shake=0.00"), (.79f, "0.08 shake=0.00"), (.81f, "0.08 shake=0.05") }) {
			Rage.size = size;
			Assert.Contains("volume=" + volume, On(""));
		}
		Rage.size = 1;
		Assert.Contains("player=off bullets=0 flares=0 hits=0 kids=none rage=1.00 vignette=0.80 shake=0.05 restart=on", On(""));
		// After the death only the ragdoll's body is a live Rigidbody, pushed forward, and the
		// camera has no parent.
		Assert.True(Object.FindObjectsOfType<Rigidbody>().Single().velocity.z > 0);
		Transform cam = Object.FindObjectsOfType<Camera>().Single().transform;
		Assert.Same(cam, cam.root);
	}

	[Fact]
	public void RestartPlaysTheLevelAnew() {
		Level();
		Rage.size = 1;
		Assert.Contains("pos=0.00,0.00,0.00 ", On("", "click StartGame 2"));
		Assert.Contains("rage=0.00 vignette=0.00 volume=0.00 shake=0.00 restart=off", On(""));
	}
}
