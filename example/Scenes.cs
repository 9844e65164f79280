// Stands in for the missing scene files: each scene of the build list made from plain placeholder
// objects, with the fields set as a saved scene would set them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// These fields keep the objects Status reads, so Status only holds for the scene last loaded.
/// </summary>
public static class Scenes {
	static GameObject credits, restart;
	static Animator introCamera;
	static Scrollbar rage;
	static Image vignette;
	static CameraShake shake;

	public static void Menu() {
		credits = Make("credits", null, 0, -300, 0);
		credits.SetActive(false);
		new GameObject("Menu").AddComponent<Meniu>().credits = credits;
	}

	public static void Intro() {
		introCamera = new GameObject("IntroCamera").AddComponent<Animator>();
		// Intro is the default and runs 3 seconds (180 frames), then gives way to Stay, which has
		// no cue and is never left.
		introCamera.states = new[] { new AnimatorStateInfo("Intro", null, 3), new AnimatorStateInfo("Stay") };
		GoToMainLevel level = new GameObject("GoToMainLevel").AddComponent<GoToMainLevel>();
		level.cameraAnim = introCamera;
		level.sceneID = 2;
	}

	public static void Level() {
		// Objects under the inactive Prefabs are not found by FindObjectsOfType and run no
		// scripts; only copies made by Instantiate, whose root gets no parent, become live.
		GameObject prefabs = new GameObject("Prefabs") { activeSelf = false };
		GameObject player = new GameObject("Player");
		movement walk = player.AddComponent<movement>();
		walk.walkSpeed = 3;
		walk.sprintSpeed = 6;
		player.AddComponent<AudioSource>().volume = 0;
		GameObject camera = Make("Camera", player, 0, 1.6f, 0);
		shake = camera.AddComponent<CameraShake>();
		GameObject hands = Make("Hands", camera, 0, 0, 0);
		ShootingController gun = hands.AddComponent<ShootingController>();
		gun.handAnim = hands.AddComponent<Animator>();
		// idle is the default; the Reload trigger plays Reload for 1 second, and Run lasts while
		// the Running bool is true.
		gun.handAnim.states = new[] { new AnimatorStateInfo("idle"), new AnimatorStateInfo("Reload", "Reload", 1), new AnimatorStateInfo("Run", "Running") };
		gun.fireTransform = Make("Fire", hands, 0, -.2f, .8f).transform;
		gun.bulletTransform = Make("BulletSpawn", hands, 0, 0, .6f).transform;
		gun.camScript = camera.AddComponent<CameraRotationUpDown>();
		gun.fireAud = hands.AddComponent<AudioSource>();
		gun.reloadAud = hands.AddComponent<AudioSource>();
		gun.cam = camera.AddComponent<Camera>();
		gun.bulletFore = 5000;
		gun.ammoText = new GameObject("AmmoText").AddComponent<Text>();
		gun.muzzleFlare = Make("MuzzleFlare", prefabs, 0, 0, 0);
		gun.muzzleFlare.AddComponent<Light>();
		gun.muzzleFlare.AddComponent<DestroyOnLoad>();
		gun.bullet = Make("Bullet", prefabs, 0, 0, 0);
		gun.bullet.AddComponent<Rigidbody>();
		// A small radius means more sub-steps per frame in Rigidbody.Step, so a fast bullet does
		// not pass through the wall.
		gun.bullet.AddComponent<Collider>().radius = .1f;
		GameObject hit = Make("HitEffect", prefabs, 0, 0, 0);
		hit.AddComponent<ParticleSystem>();
		hit.AddComponent<DestroyOnLoad>();
		gun.bullet.AddComponent<Bullet>().hitPerticle = hit;
		GameObject wall = Make("Wall", null, 0, 0, 40);
		// The hit effect test expects this grey's .5 green on the effect.
		wall.AddComponent<Renderer>().materials[0].color = new Color(.5f, .5f, .5f);
		wall.AddComponent<Collider>().radius = 15;

		rage = new GameObject("Scrollbar").AddComponent<Scrollbar>();
		vignette = new GameObject("Vignette").AddComponent<Image>();
		restart = new GameObject("RestartPanel") { activeSelf = false };
		restart.AddComponent<Meniu>();
		foreach (float x in new[] { -4f, 0, 4 }) {
			Make("Target", null, x, 0, 10).tag = "Target";
		}
		GameObject kid = Make("Kid", prefabs, 0, 0, 0);
		AiController ai = kid.AddComponent<AiController>();
		ai.agent = kid.AddComponent<NavMeshAgent>();
		ai.agent.speed = 2;
		ai.agent.stoppingDistance = .5f;
		ai.anim = kid.AddComponent<Animator>();
		ai.destinations = new Transform[3];
		ai.escapeDestinations = new[] { new Vector3(-100, 0, 60), new Vector3(100, 0, 60) };
		ai.hairColor = ai.skinColor = ai.topColor = ai.legColor = new[] { new Color(1, 0, 0), new Color(0, 0, 1) };
		ai.amountOfDances = 2;
		ai.audioClips = new[] { new AudioClip(), new AudioClip() };
		ai.speed = .0002f;
		kid.AddComponent<AudioSource>();
		// Four materials; the dance test reads index 2 against topColor.
		kid.AddComponent<Renderer>().materials = new[] { new Material(), new Material(), new Material(), new Material() };
		// With height 4 and radius .5, Touches ignores up to 1.5 of vertical offset.
		kid.AddComponent<CapsuleCollider>().height = 4;
		kid.AddComponent<Health>().aiController = ai;
		foreach (float x in new[] { -20f, 20 }) {
			Make("SpawnPoint", null, x, 0, 30).AddComponent<SpawnPoint>().kidPrefab = kid;
		}
		RageDeath death = player.AddComponent<RageDeath>();
		death.rageScrollbar = rage;
		death.ragdoll = Make("Ragdoll", prefabs, 0, 0, 0);
		Make("Body", death.ragdoll, 0, 1, 0).AddComponent<Rigidbody>();
		death.explostionForce = 500;
		death.vignette = vignette;
		death.cam = camera.transform;
		death.col = new Color(1, 0, 0, 0);
		death.cameraShakeScript = shake;
		death.shakeAmount = .05f;
		death.restartPanel = restart;
	}

	/// <summary>
	/// SetParent keeps the world position, so localPosition is set afterwards to place the object
	/// relative to its parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z) {
		GameObject made = new GameObject(name);
		made.transform.SetParent(parent?.transform);
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	public static IEnumerable<string> Status() {
		if (Engine.scene == 0) {
			yield return "credits=" + (credits.activeSelf ? $"{credits.transform.position.y:0.00}" : "off");
		} else if (Engine.scene == 1) {
			yield return "camera=" + State(introCamera, "Intro", "Stay");
		} else {
			movement player = Object.FindObjectsOfType<movement>().FirstOrDefault();
			if (player == null) {
				yield return "player=off";
			} else {
				ShootingController gun = player.GetComponentInChildren<ShootingController>();
				Vector3 p = player.transform.position;
				yield return $"pos={p.x:0.00},{p.y:0.00},{p.z:0.00} yaw={Angle(player.transform.eulerAngles.y):0.00} pitch={Angle(gun.cam.transform.eulerAngles.x):0.00} fov={gun.cam.fieldOfView:0.00}";
				yield return $"hands={State(gun.handAnim, "idle", "Reload", "Run")} ads={Flag(gun.handAnim, "ADS")} walk={Flag(gun.handAnim, "Walk")} run={Flag(gun.handAnim, "Running")} ammo=\"{gun.ammoText.text}\"";
			}
			yield return $"bullets={Object.FindObjectsOfType<Bullet>().Length} flares={Object.FindObjectsOfType<Light>().Length} hits={Object.FindObjectsOfType<ParticleSystem>().Length}";
			// Fleeing wins over dancing; a kid dances while its DanceID is above 0.
			IEnumerable<string> kids = Object.FindObjectsOfType<AiController>().Select(k => (k.runningAway ? "fleeing" : k.anim.GetInteger("DanceID") > 0 ? "dancing" : "walking") + $":{k.GetComponent<Health>().health:0.00}");
			yield return $"kids={(kids.Any() ? string.Join(",", kids) : "none")} rage={rage.size:0.00} vignette={vignette.color.a:0.00}";
			// With no player left there is no volume line.
			if (player != null) {
				yield return $"volume={player.GetComponent<AudioSource>().volume:0.00}";
			}
			yield return $"shake={shake.shakeAmount:0.00} restart={(restart.activeSelf ? "on" : "off")}";
		}
	}

	/// <summary>
	/// Throws if the current state is none of the given names.
	/// </summary>
	static string State(Animator animator, params string[] names) => names.First(n => animator.GetCurrentAnimatorStateInfo(0).IsName(n));
	static int Flag(Animator animator, string name) => animator.GetBool(name) ? 1 : 0;
	/// <summary>
	/// Maps 0..360 to -180..180, e.g. 325 becomes -35.
	/// </summary>
	static float Angle(float degrees) => degrees > 180 ? degrees - 360 : degrees;
}
