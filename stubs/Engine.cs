// Stand-in for the Unity engine, not the engine: only what src/ and example/ call, run by a plain frame loop.
namespace UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public record struct Vector3(float x, float y, float z) {
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
	public static Vector3 operator /(Vector3 a, float f) => a * (1 / f);
}

public record struct Quaternion(float x, float y, float z, float w) {
	public static Quaternion operator *(Quaternion a, Quaternion b) => new(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
		return new(p.x, p.y, p.z);
	}
	public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);
	public static Quaternion Euler(float x, float y, float z) => Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);
	static Quaternion Turn(float x, float y, float z, float degrees) {
		float s = MathF.Sin(degrees * MathF.PI / 360);
		return new(x * s, y * s, z * s, MathF.Cos(degrees * MathF.PI / 360));
	}
	public Vector3 eulerAngles => new(Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
		Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
	static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;
}

public record struct Color(float r, float g, float b, float a = 1);

public class RangeAttribute : Attribute {
	public RangeAttribute(float min, float max) { }
}

public static class Mathf {
	public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
	public static float SmoothStep(float from, float to, float t) => Lerp(from, to, Clamp(t, 0, 1) * Clamp(t, 0, 1) * (3 - 2 * Clamp(t, 0, 1)));
}

public static class Random {
	static System.Random random = new();
	public static int Range(int min, int max) => random.Next(min, max);
	public static float Range(float min, float max) => min + (max - min) * random.Next(0x1000001) / 0x1000000;
}

public static class Time {
	/// <summary>
	/// A fixed step of 1/60 second, unlike Unity, where deltaTime varies per frame; here 60 frames
	/// are always one second.
	/// </summary>
	public static float deltaTime = 1 / 60f, time;
}

public enum KeyCode { A, D, R, S, W, Space, LeftShift, LeftControl, Mouse0, Mouse1 }

public static class Input {
	public static HashSet<KeyCode> keys = new(), last = new();
	public static float mouseX, mouseY;
	public static bool GetKey(KeyCode key) => keys.Contains(key);
	public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !last.Contains(key);
	public static bool GetButton(string name) => GetKey(name == "Fire1" ? KeyCode.Mouse0 : KeyCode.Mouse1);
	public static bool GetButtonDown(string name) => GetKeyDown(name == "Fire1" ? KeyCode.Mouse0 : KeyCode.Mouse1);
	public static float GetAxis(string name) => name == "Mouse X" ? mouseX : mouseY;
	public static float GetAxisRaw(string name) => name == "Horizontal" ? Held(KeyCode.D) - Held(KeyCode.A) : Held(KeyCode.W) - Held(KeyCode.S);
	static int Held(KeyCode key) => keys.Contains(key) ? 1 : 0;
}

public static class Application {
	public static Action quitting;
	public static void Quit() {
		quitting();
		Environment.Exit(0);
	}
}

public class Object {
	public string name;
	internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	// References into the original point into the copy.
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
		var map = new Dictionary<object, object>();
		Copy(original as GameObject, map);
		foreach (object o in map.Values) {
			foreach (FieldInfo f in o.GetType().GetFields(All)) {
				f.SetValue(o, Relink(f.GetValue(o), map));
			}
		}
		Transform copy = (map[original] as GameObject).transform;
		(copy.parent, copy.position, copy.rotation) = (null, position, rotation);
		Engine.objects.AddRange(map.Values.OfType<GameObject>());
		Engine.Wake();
		return copy.gameObject as T;
	}

	static void Copy(GameObject original, Dictionary<object, object> map) {
		map[original] = original.MemberwiseClone();
		original.components.ForEach(c => map[c] = c.MemberwiseClone());
		original.transform.children.ForEach(c => Copy(c.gameObject, map));
	}

	static object Relink(object value, Dictionary<object, object> map) {
		if (value is IList list) {
			list = value is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(value.GetType(), list);
			for (int i = 0; i < list.Count; i++) {
				list[i] = Relink(list[i], map);
			}
			return list;
		}
		return value is Material m ? new Material { color = m.color } : value is Dictionary<string, float> d ? new Dictionary<string, float>(d)
			: value != null && map.TryGetValue(value, out object copy) ? copy : value;
	}

	/// <summary>
	/// A component passed here becomes null and nothing is removed, unlike Unity, which destroys
	/// that component.
	/// </summary>
	public static void Destroy(Object obj, float t = 0) { Engine.doomed.Add((obj as GameObject, Time.time + t)); }

	public static T[] FindObjectsOfType<T>() where T : Component => Engine.Active().SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object {
	public string tag;
	public bool activeSelf = true;
	public Transform transform;
	internal List<Component> components = new();

	public GameObject(string name) {
		this.name = name;
		components.Add(transform = new Transform { gameObject = this });
		Engine.objects.Add(this);
	}

	public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
	/// <summary>
	/// Only sets the flag, calling no OnEnable or OnDisable, unlike Unity.
	/// </summary>
	public void SetActive(bool value) { activeSelf = value; }
	public T AddComponent<T>() where T : Component, new() {
		// Awake waits for the next Load, Instantiate or frame, unlike Unity, which calls it here
		// on an active object.
		components.Add(new T { gameObject = this });
		return (T)components.Last();
	}
	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
	public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
}

public class MonoBehaviour : Component {
	int stage;

	public static void print(object message) { Console.Error.WriteLine(message); }

	public void StartCoroutine(string methodName) {
		IEnumerator steps = (IEnumerator)Call(methodName);
		if (steps.MoveNext()) {
			Engine.routines.Add((this, steps));
		}
	}

	internal object Call(string method, params object[] args) {
		return GetType().GetMethod(method, All)?.Invoke(this, args);
	}

	internal void Begin(int to) {
		while (stage < to) {
			Call(++stage == 1 ? "Awake" : "Start");
		}
	}
}

public class Transform : Component {
	public Vector3 localPosition;
	public Quaternion localRotation = new(0, 0, 0, 1);
	internal Transform parent;
	internal List<Transform> children = new();

	public Vector3 position {
		get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
		set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
	}
	public Quaternion rotation {
		get => parent == null ? localRotation : parent.rotation * localRotation;
		set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
	}
	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
	public Vector3 forward => TransformDirection(0, 0, 1);
	public Transform root => parent?.root ?? this;
	public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
	public void Rotate(float x, float y, float z) { localRotation *= Quaternion.Euler(x, y, z); }
	public Transform GetChild(int index) => children[index];

	public void SetParent(Transform newParent) {
		(Vector3 p, Quaternion r) = (position, rotation);
		parent?.children.Remove(this);
		(parent = newParent)?.children.Add(this);
		(position, rotation) = (p, r);
	}
}

public class WaitForSeconds {
	internal float until;
	public WaitForSeconds(float seconds) { until = Time.time + seconds; }
}

// The engine's player: the scenes of the build list, set by the start, and a frame at a time.
public static class Engine {
	public static Action[] scenes;
	public static int scene;
	internal static int? next;
	internal static List<GameObject> objects = new();
	internal static List<(GameObject, float)> doomed = new();
	internal static List<(MonoBehaviour, IEnumerator)> routines = new();
	internal static HashSet<(Collider, Collider)> contacts = new();

	internal static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

	internal static void Wake() {
		foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>()) {
			m.Begin(1);
		}
	}

	internal static void Send(GameObject g, string method, params object[] args) {
		foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>()) {
			m.Call(method, args);
		}
	}

	public static void Load(int index) {
		objects.Clear();
		scenes[scene = index]();
		Wake();
	}

	public static void Frame() {
		Time.time += Time.deltaTime;
		foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
			body.Step();
		}
		MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
		foreach (MonoBehaviour m in scripts) {
			m.Begin(2);
		}
		foreach (MonoBehaviour m in scripts.Where(m => m.gameObject.activeInHierarchy)) {
			m.Call("Update");
		}
		foreach ((MonoBehaviour owner, IEnumerator steps) in routines.ToList()) {
			if (!objects.Contains(owner.gameObject) || !(steps.Current is WaitForSeconds wait && Time.time < wait.until) && !steps.MoveNext()) {
				routines.Remove((owner, steps));
			}
		}
		foreach (Animator a in Object.FindObjectsOfType<Animator>()) {
			a.Step();
			Send(a.gameObject, "OnAnimatorMove");
		}
		foreach (AI.NavMeshAgent agent in Object.FindObjectsOfType<AI.NavMeshAgent>()) {
			agent.Step();
		}
		doomed.Where(d => d.Item2 <= Time.time).ToList().ForEach(d => Kill(d.Item1));
		doomed.RemoveAll(d => d.Item2 <= Time.time);
		Input.last = new(Input.keys);
		if (next is int index) {
			next = null;
			Load(index);
		}
	}

	static void Kill(GameObject g) {
		if (objects.Remove(g)) {
			g.transform.SetParent(null);
			g.transform.children.ToList().ForEach(c => Kill(c.gameObject));
		}
	}
}

// In place of the missing controller assets, each Animator has a list of states, the first the default:
// one with a cue is entered when that trigger is set (one with a length) or while that bool is true; one
// without follows the state before it once that has run its length, else that goes back to the default.
public class AnimatorStateInfo {
	public string name, cue;
	public float length;
	public AnimatorStateInfo(string name, string cue = null, float length = 0) { (this.name, this.cue, this.length) = (name, cue, length); }
	public bool IsName(string name) => this.name == name;
}

public class Animator : Component {
	public AnimatorStateInfo[] states = { new("Idle") };
	public Vector3 deltaPosition;
	Dictionary<string, float> values = new();
	int current;
	float time;

	public void SetFloat(string name, float value) { values[name] = value; }
	public float GetFloat(string name) => values.GetValueOrDefault(name);
	public void SetInteger(string name, int value) { values[name] = value; }
	public int GetInteger(string name) => (int)GetFloat(name);
	public void SetBool(string name, bool value) { values[name] = value ? 1 : 0; }
	public bool GetBool(string name) => GetFloat(name) != 0;
	public void SetTrigger(string name) { values[name] = 1; }
	public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => states[current];

	internal void Step() {
		AnimatorStateInfo now = states[current];
		int cued = Array.FindIndex(states, s => s != now && s.cue != null && GetBool(s.cue));
		time += Time.deltaTime;
		if (cued >= 0) {
			if (states[cued].length > 0) {
				values[states[cued].cue] = 0;
			}
			(current, time) = (cued, 0);
		} else if (now.cue != null && now.length == 0 && !GetBool(now.cue)) {
			(current, time) = (0, 0);
		} else if (now.length > 0 && time >= now.length) {
			(current, time) = (current + 1 < states.Length && states[current + 1].cue == null ? current + 1 : 0, 0);
		}
	}
}

public class Collider : Component {
	public bool enabled = true;
	public float radius = .5f;
}

public class CapsuleCollider : Collider {
	public float height = 2;
}

public class Collision {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
}

public class Rigidbody : Component {
	public Vector3 velocity;

	public void AddForce(Vector3 force) { velocity += force * .02f; }

	/// <summary>
	/// No gravity acts here, unlike Unity, where a Rigidbody falls by default.
	/// </summary>
	internal void Step() {
		Collider own = GetComponent<Collider>();
		int steps = own == null ? 1 : 1 + (int)(velocity.magnitude * Time.deltaTime / own.radius);
		Collider[] others = own?.enabled == true ? FindObjectsOfType<Collider>() : new Collider[0];
		for (int i = 0; i < steps; i++) {
			transform.position += velocity * Time.deltaTime / steps;
			// A pair in contacts is never removed, so it raises OnCollisionEnter once ever and
			// stops the body, unlike Unity, which fires it again after the two separate.
			Collider hit = others.FirstOrDefault(c => c != own && c.enabled && Touches(own, c) && Engine.contacts.Add((own, c)));
			if (hit != null) {
				velocity = default;
				Engine.Send(gameObject, "OnCollisionEnter", new Collision { gameObject = hit.gameObject });
				Engine.Send(hit.gameObject, "OnCollisionEnter", new Collision { gameObject = gameObject });
				return;
			}
		}
	}

	static bool Touches(Collider a, Collider b) {
		Vector3 d = a.transform.position - b.transform.position;
		d.y = Math.Max(0, Math.Abs(d.y) - (b is CapsuleCollider capsule ? Math.Max(0, capsule.height / 2 - b.radius) : 0));
		return d.magnitude < a.radius + b.radius;
	}
}

public class AudioClip {
}

public class AudioSource : Component {
	public AudioClip clip;
	public float volume = 1, pitch = 1;
	/// <summary>
	/// Play and Stop do nothing here, unlike Unity's AudioSource.
	/// </summary>
	public void Play() { }
	public void Stop() { }
}

public class Material {
	public Color color;
	public void SetColor(string name, Color value) { color = value; }
}

public class Renderer : Component {
	public Material[] materials = { new() };
}

public class ParticleSystem : Component {
	public Color startColor;
}

public class Light : Component {
	public float intensity = 1;
}

public class Camera : Component {
	public float fieldOfView = 60;
}
