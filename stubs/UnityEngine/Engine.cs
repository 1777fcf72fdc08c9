// A stand-in for the Unity engine: the frame loop a host drives, in frames of 0.02 s.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		public const float step = 0.02f;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static double time, clock;
		internal static int frame;

		internal static void Log(string line) => Console.WriteLine(clock.ToString("0.00") + " " + line);

		public static List<T> Live<T>() => scene.Where(o => o.live).SelectMany(o => o.components.OfType<T>()).ToList();

		// Keeps an object and its children out of the running scene: only Instantiate copies it.
		public static void Prefab(GameObject o) {
			scene.Remove(o);
			foreach (var c in o.transform.children) Prefab(c.gameObject);
		}

		public static void Reset() {
			scene.Clear(); routines.Clear(); touching.Clear(); PlayerPrefs.values.Clear();
			time = clock = frame = 0;
			Time.timeScale = 1;
			Input.mousePosition = Input.acceleration = default;
			Input.buttonDown = Input.buttonUp = false;
		}

		public static void Play(float seconds) {
			for (int i = 0; i < Math.Round(seconds / step); i++) Frame();
		}

		public static void Frame() {
			foreach (var b in Live<MonoBehaviour>()) if (!b.started) { b.started = true; b.Call("Start"); }
			if (Time.timeScale > 0) {
				// FixedUpdate runs once per frame here; Unity may run it zero or several times a
				// frame.
				foreach (var b in Live<MonoBehaviour>()) if (b.started) b.Call("FixedUpdate");
				foreach (var r in Live<Rigidbody>()) r.transform.position += r.velocity * Time.deltaTime;
				var cs = Live<Collider>();
				for (int i = 0; i < cs.Count; i++) for (int j = i + 1; j < cs.Count; j++) {
					Collider a = cs[i], b = cs[j];
					// No Rigidbody is needed for trigger messages here, unlike Unity, which needs
					// one on either object.
					if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) touching.Remove((a, b));
					else if (touching.Add((a, b))) {
						a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			foreach (var b in Live<MonoBehaviour>()) if (b.started) b.Call("Update");
			foreach (var r in routines.ToArray())
				if (r.frame < frame && time + 1e-6 >= r.until && r.owner.gameObject.live) r.Next();
			time += Time.deltaTime; clock += step; frame++;
			Input.buttonDown = Input.buttonUp = false;
			scene.RemoveAll(o => o.gone);
			routines.RemoveAll(r => !scene.Contains(r.owner.gameObject));
		}
	}

	class Routine {
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator it;
		internal double until;
		internal int frame;

		internal void Next() {
			Engine.routines.Remove(this);
			if (!it.MoveNext()) return;
			until = Engine.time + ((it.Current as WaitForSeconds)?.seconds ?? 0);
			frame = Engine.frame;
			Engine.routines.Add(this);
		}
	}
}
