// Stand-in for Unity's navigation, UI and scene modules, not the engine: only what src/ and example/ call.
using System;

namespace UnityEngine.AI {
	public class NavMeshAgent : Component {
		public float speed = 3.5f, stoppingDistance;
		public bool updateRotation = true;
		public Vector3 velocity;
		Vector3? destination;

		public float remainingDistance => ((destination ?? transform.position) - transform.position).magnitude;
		public void SetDestination(Vector3 target) { destination = target; }

		internal void Step() {
			float left = remainingDistance;
			if (left > 0 && left >= stoppingDistance) {
				Vector3 way = destination.Value - transform.position;
				if (updateRotation) {
					transform.eulerAngles = new Vector3(0, MathF.Atan2(way.x, way.z) * 180 / MathF.PI, 0);
				}
				// Moves in a straight line, unlike Unity's agent, which follows the NavMesh.
				transform.position += way * Math.Min(speed * Time.deltaTime / left, 1);
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Scrollbar : Component {
		float amount;
		public float size { get => amount; set => amount = Math.Clamp(value, 0, 1); }
	}

	public class Image : Component {
		public Color color;
	}

	public class Text : Component {
		public string text;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(int sceneBuildIndex) { Engine.next = sceneBuildIndex; }
	}
}
