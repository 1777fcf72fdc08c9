// A stand-in for the Unity engine: only the members the game's scripts call, plus what a host needs to build a scene.
// Each effect a player would see or hear prints a line through Engine.Log.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object>();
			// Unity can copy any Object, such as a component; here only a GameObject works.
			var copy = Clone((GameObject)original, map);
			copy.name += "(Clone)";
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is object v && map.TryGetValue(v, out var to)) f.SetValue(c, to);
			copy.transform.parent = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Log("spawned " + copy.name + " at " + position);
			return copy;
		}

		static GameObject Clone(GameObject o, Dictionary<object, object> map) {
			var c = new GameObject(o.name) { tag = o.tag, active = o.active };
			c.components.Clear();
			map[o] = c;
			foreach (var k in o.components) {
				var n = k.Copy();
				if (n is Transform t) t.children = new List<Transform>();
				if (n is MonoBehaviour b) b.started = false;
				if (n is Animation a) a.states = a.states.ToDictionary(s => s.Key, s => new AnimationState { speed = s.Value.speed });
				c.components.Add(n);
				map[k] = n;
			}
			foreach (var ch in o.transform.children) c.transform.children.Add(Clone(ch.gameObject, map).transform);
			return c;
		}

		public static void Destroy(GameObject o) {
			Engine.Log("destroyed " + o.name);
			o.dead = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true, dead;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public Animation animation => GetComponent<Animation>();
		internal bool live => active && (transform.parent?.gameObject.live ?? true);
		internal bool gone => dead || (transform.parent?.gameObject.gone ?? false);

		public void SetActive(bool value) {
			if (active != value && Engine.scene.Contains(this)) Engine.Log((value ? "shown " : "hidden ") + name);
			active = value;
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			foreach (var b in components.OfType<MonoBehaviour>()) b.Call(methodName, value);
		}

		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.live && o.name == name);
	}

	public enum SendMessageOptions { DontRequireReceiver }

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 offset;
		public Quaternion rotation;

		public Vector3 position {
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get => parentTransform == null ? offset : parentTransform.position + offset;
			set => offset = parentTransform == null ? value : value - parentTransform.position;
		}

		// A child keeps its offset from its parent.
		public Transform parent {
			get => parentTransform;
			set {
				var at = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
				position = at;
			}
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => new Routine { owner = this, it = routine }.Next();
		public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);

		internal void Call(string methodName, params object[] args) =>
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	// A box around its object's position.
	public class Collider : Component {
		/// <summary>
		/// Unity's Collider is abstract and sizeless; here it is an addable box, not scaled by the
		/// transform.
		/// </summary>
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		internal bool Overlaps(Collider o) {
			Vector3 a = transform.position, b = o.transform.position;
			return System.Math.Abs(a.x - b.x) < (size.x + o.size.x) / 2 && System.Math.Abs(a.y - b.y) < (size.y + o.size.y) / 2
				&& System.Math.Abs(a.z - b.z) < (size.z + o.size.z) / 2;
		}
	}

	/// <summary>
	/// No gravity acts here, while a Unity Rigidbody falls under gravity by default.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public void Play() => Engine.Log("sound " + clip.name + " played");
		public void Stop() => Engine.Log("sound " + clip.name + " stopped");
		public void PlayOneShot(AudioClip clip) => Engine.Log("sound " + clip.name + " played");
	}

	public class AnimationState {
		public float speed = 1;
	}

	public class Animation : Component {
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public void AddClip(string name) => states[name] = new AnimationState();
		public AnimationState this[string name] => states[name];
		/// <summary>
		/// Unity plays the default clip; this stub plays the first clip added.
		/// </summary>
		public void Play() => Play(states.Keys.First());
		public void Play(string name) => Engine.Log("animation " + name + " played at speed " + this[name].speed);
	}

	public class Camera : Component {
		public static Camera main => Engine.Live<Camera>().FirstOrDefault();

		// Straight ahead along +z from the screen point, taken as world x and y.
		public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		// The nearest active collider that the ray passes through.
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = default;
			float nearest = float.MaxValue;
			foreach (var c in Engine.Live<Collider>()) {
				Vector3 p = c.transform.position, h = c.size * 0.5f;
				if (System.Math.Abs(ray.origin.x - p.x) <= h.x && System.Math.Abs(ray.origin.y - p.y) <= h.y
					&& p.z + h.z >= ray.origin.z && p.z - h.z < nearest) {
					nearest = p.z - h.z;
					hit.transform = c.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public static class Input {
		public static Vector3 mousePosition, acceleration;
		public static bool buttonDown, buttonUp;
		/// <summary>
		/// The button number is ignored here; in Unity each index is a separate mouse button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => buttonDown;
		public static bool GetMouseButtonUp(int button) => buttonUp;
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, string> values = new Dictionary<string, string>();
		public static void SetString(string key, string value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : "";
		/// <summary>
		/// Parses the string from SetString; in Unity ints and strings are stored apart, so such a
		/// key would read 0.
		/// </summary>
		public static int GetInt(string key) => int.TryParse(GetString(key), out var i) ? i : 0;
	}

	public static class Application {
		// The running scene's objects end with this frame.
		public static void LoadLevel(string name) {
			Engine.Log("level " + name + " loaded");
			// Unlike Unity, no new scene comes in: the scene only empties.
			foreach (var o in Engine.scene) o.dead = true;
		}

		public static void OpenURL(string url) => Engine.Log("page " + url + " opened");
		/// <summary>
		/// Only logs; Unity's Quit ends the player.
		/// </summary>
		public static void Quit() => Engine.Log("quit");
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// Fixed at 0.02 s times timeScale; Unity measures each frame's real time.
		/// </summary>
		public static float deltaTime => Engine.step * timeScale;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int seed { set => random = new System.Random(value); }
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion { }
}
