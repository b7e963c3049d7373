// Plain stand-in of the Unity engine, not the engine: only the members that the scripts, the
// TrashMan pool and the example call. The host builds each level in code and runs Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : Attribute {}

	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		// Done at the end of the frame.
		public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);

		// Clones the object with its components and their field values.
		public static GameObject Instantiate(GameObject original) {
			var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.position = original.transform.position;
			foreach (var c in original.components.Skip(1)) {
				// MemberwiseClone also copies the awoken and started flags, so a copy of a
				// behaviour that has already started never gets Awake or Start. In Unity a clone
				// gets both.
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public bool activeSelf { get; internal set; } = true;
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));
		IEnumerator Repeat(string methodName, float time, float repeatRate) {
			yield return new WaitForSeconds(time);
			while (true) {
				Engine.Call(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public void Translate(Vector3 translation) => position += translation;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	// A unit box at its object's position.
	public class Collider : Behaviour {}

	public struct ContactPoint {}

	public class Collision {
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public class Material {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
		public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public class Animator : Behaviour {
		public List<string> triggers = new List<string>();
		public void SetTrigger(string name) => triggers.Add(name);
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 left => new Vector3(-1, 0, 0);
		public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		/// <summary>
		/// Compares exactly, whereas Unity's Vector3 equality allows a tiny difference.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		// The target itself once it is within reach.
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
		}
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf {
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, unscaledTime;
		public static int frameCount;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum KeyCode { A, D }
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// The host sets the keys held and the touches for a frame.
	public static class Input {
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static bool GetKey(KeyCode key) => keys.Contains(key);
	}

	public static class Application {
		// The host's levels, by build index.
		public static readonly List<(string name, Action build)> levels = new List<(string name, Action build)>();
		public static int loadedLevel = -1;
		// Done at the end of the frame.
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
		public static void LoadLevel(string name) => LoadLevel(levels.FindIndex(l => l.name == name));
		public static void Quit() => Environment.Exit(0);
	}

	// The frame loop the host runs.
	public static class Engine {
		const float fixedStep = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static int pendingLevel = -1;
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static float fixedTime;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
			public int frame;
		}

		// One frame of deltaTime real seconds.
		public static void Frame(float deltaTime) {
			Time.unscaledTime += deltaTime;
			// Awake waits for the next frame and is skipped on disabled behaviours. Unity calls
			// Awake when the component is added to an active object, even if the component is
			// disabled.
			Send("Awake", b => !b.awoken && (b.awoken = true));
			Send("Start", b => !b.started && (b.started = true));
			for (fixedTime += deltaTime * Time.timeScale; fixedTime > fixedStep - 1e-5f; fixedTime -= fixedStep) {
				Time.deltaTime = fixedStep;
				Send("FixedUpdate", b => b.started);
				Physics();
			}
			Time.deltaTime = deltaTime * Time.timeScale;
			Send("Update", b => b.started);
			// Routines go on while their object is inactive and end only when it is destroyed.
			// Unity stops a coroutine when its object is deactivated.
			foreach (var r in routines.ToArray())
				if (r.frame != Time.frameCount && (r.wait -= Time.deltaTime) < 1e-4f)
					Step(r);
			EndOfFrame();
			Time.frameCount++;
		}

		// Destroys what was destroyed in the frame and loads the level asked for.
		public static void EndOfFrame() {
			doomed.ForEach(Kill);
			doomed.Clear();
			if (pendingLevel >= 0) {
				objects.ToList().ForEach(Kill);
				Application.loadedLevel = pendingLevel;
				pendingLevel = -1;
				Application.levels[Application.loadedLevel].build();
			}
			routines.RemoveAll(r => r.owner.destroyed);
		}

		static void Kill(GameObject obj) {
			obj.destroyed = true;
			obj.components.ForEach(c => c.destroyed = true);
			objects.Remove(obj);
		}

		internal static object Call(object target, string method, params object[] args) =>
			target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(target, args);

		// Calls the method on the enabled behaviours of active objects that pass the test.
		static void Send(string method, Func<MonoBehaviour, bool> when) {
			foreach (var o in objects.ToArray())
				foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
					if (o.activeSelf && b.enabled && when(b))
						Call(b, method);
		}

		// Runs the routine's body up to its next yield.
		internal static void Run(MonoBehaviour owner, IEnumerator body) => Step(new Routine { owner = owner, body = body, frame = Time.frameCount });

		static void Step(Routine r) {
			routines.Remove(r);
			if (!r.body.MoveNext())
				return;
			r.wait = (r.body.Current as WaitForSeconds)?.seconds ?? 0;
			routines.Add(r);
		}

		// Moves rigidbodies by their velocity, then tells both objects of each new overlap.
		static void Physics() {
			var active = objects.Where(o => o.activeSelf).ToList();
			foreach (var o in active)
				o.transform.position += Velocity(o) * fixedStep;
			var colliders = active.Select(o => o.GetComponent<Collider>()).Where(c => c != null && c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					var a = colliders[i];
					var b = colliders[j];
					var d = a.transform.position - b.transform.position;
					if (Math.Abs(d.x) >= 1 || Math.Abs(d.y) >= 1 || Math.Abs(d.z) >= 1 || a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)
						continue;
					if (now.Add((a, b)) && !touching.Contains((a, b))) {
						Hit(a, b);
						Hit(b, a);
					}
				}
			touching = now;
		}

		static Vector3 Velocity(GameObject obj) => obj.GetComponent<Rigidbody>()?.velocity ?? new Vector3();

		static void Hit(Collider self, Collider other) {
			var collision = new Collision { collider = other, relativeVelocity = Velocity(other.gameObject) - Velocity(self.gameObject), contacts = new ContactPoint[1] };
			foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
				Call(b, "OnCollisionEnter", collision);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}
