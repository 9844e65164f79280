// Stands in for the missing scene files: each scene of the build list made from plain placeholder
// objects, with the fields set as a saved scene would set them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes {
	static GameObject credits;
	static Animator introCamera;

	public static void Menu() {
		credits = Make("credits", null, 0, -300, 0);
		credits.SetActive(false);
		new GameObject("Menu").AddComponent<Meniu>().credits = credits;
	}

	public static void Intro() {
		introCamera = new GameObject("IntroCamera").AddComponent<Animator>();
		introCamera.states = new[] { new AnimatorStateInfo("Intro", null, 3), new AnimatorStateInfo("Stay") };
		GoToMainLevel level = new GameObject("GoToMainLevel").AddComponent<GoToMainLevel>();
		level.cameraAnim = introCamera;
		level.sceneID = 2;
	}

	public static void Level() {
	}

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
		}
	}

	static string State(Animator animator, params string[] names) => names.First(n => animator.GetCurrentAnimatorStateInfo(0).IsName(n));
}
