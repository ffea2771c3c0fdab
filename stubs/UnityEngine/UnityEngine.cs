// A plain stand-in for the Unity engine, which is not rebuilt here: only what the game's scripts and the
// start call, in its plainest working form, and one static frame loop (Engine) for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }

		/// <summary>
		/// The rotation argument is ignored, since this stub has no rotation; Unity applies it to
		/// the copy.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject go = Copy (original, null);
			go.transform.position = position;
			return go;
		}

		static GameObject Copy (GameObject o, Transform parent) {
			GameObject go = new GameObject (o.name) { layer = o.layer };
			go.SetActive (o.activeSelf);
			Transform t = go.transform, s = o.transform;
			t.parent = parent;
			t.local = s.local;
			t.localScale = s.localScale;
			foreach (Component c in o.components.Where (c => c != s)) {
				Component n = c.Clone ();
				if (n is Renderer r) {
					r.materials = Array.ConvertAll (r.materials, m => new Material { color = m.color });
				}
				go.Add (n);
			}
			foreach (Transform child in s.children.ToList ()) {
				Copy (child.gameObject, t);
			}
			return go;
		}

		/// <summary>
		/// Objects are removed at once, whereas Unity destroys them only after the current frame's
		/// updates.
		/// </summary>
		public static void Destroy (GameObject obj) {
			Engine.objects.RemoveAll (obj.Tree ().ToList ().Contains);
			obj.transform.parent = null;
		}

		public static void DontDestroyOnLoad (Object target) {
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public int layer;
		public bool activeSelf { get; private set; } = true;
		internal bool kept;
		internal List<Component> components = new ();

		public GameObject (string name) {
			this.name = name;
			Add (transform = new Transform ());
			Engine.objects.Add (this);
		}

		public void SetActive (bool value) { activeSelf = value; }
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		internal IEnumerable<GameObject> Tree () => transform.children.SelectMany (c => c.gameObject.Tree ()).Prepend (this);

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			Add (c);
			return c;
		}

		internal void Add (Component c) {
			c.gameObject = this;
			components.Add (c);
			if (c is Behaviour b) {
				Engine.fresh.Add (b);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		/// <summary>
		/// Inactive children are included, unlike Unity's default, which skips them.
		/// </summary>
		public T[] GetComponentsInChildren<T> () => gameObject.Tree ().SelectMany (g => g.components).OfType<T> ().ToArray ();
		internal Component Clone () => (Component)MemberwiseClone ();

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.GetComponent<T> ();
				if (c != null) {
					return c;
				}
			}
			return default;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) { Console.WriteLine (message); }
		/// <summary>
		/// The first step runs after this frame's updates, and every yielded value waits exactly
		/// one frame; Unity runs up to the first yield inside StartCoroutine and honours wait
		/// objects.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) { Engine.routines.Add ((this, routine)); }
	}

	// Positions are kept relative to the parent; there is no rotation but a settable forward.
	public class Transform : Component {
		internal Vector3 local;
		internal List<Transform> children = new ();
		Transform p;
		public Vector3 localScale = new Vector3 (1, 1, 1), localEulerAngles, forward = new Vector3 (0, 0, 1);

		public Vector3 position {
			get => p == null ? local : p.position + local;
			set => local = p == null ? value : value - p.position;
		}

		public Transform parent {
			get => p;
			set {
				Vector3 world = position;
				p?.children.Remove (this);
				p = value;
				p?.children.Add (this);
				position = world;
			}
		}
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 zero => default;
		public float magnitude => MathF.Sqrt (SqrMagnitude (this));
		public static float SqrMagnitude (Vector3 v) => Dot (v, v);
		internal static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion {
		public static Quaternion identity => default;
	}

	public record struct Color (float r, float g, float b, float a = 1) {
		public static Color gray => new Color (.5f, .5f, .5f);
		public static Color green => new Color (0, 1, 0);
	}

	public class Material {
		public Color color;
	}

	public class Renderer : Component {
		public Material[] materials = { };
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	// There is no controller asset: parameters drive nothing, and the state stays the entry state.
	public class Animator : Behaviour {
		public void SetFloat (string name, float value) { }
		public void SetTrigger (string name) { }
		public void ForceStateNormalizedTime (float normalizedTime) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) => new AnimatorStateInfo { state = "Entry" };
	}

	public struct AnimatorStateInfo {
		internal string state;
		public bool IsName (string name) => name == state;
	}

	public static class Random {
		static readonly System.Random r = new System.Random ();
		public static int Range (int min, int max) => r.Next (min, max);
		public static float Range (float min, float max) => min + (float)r.NextDouble () * (max - min);
	}

	public static class Time {
		internal static float deltaTime;
		public static float time { get; internal set; }
		/// <summary>
		/// Game time, not real time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup => time;
	}

	/// <summary>
	/// Held in memory only, never saved to disk as Unity does.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new ();
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static void SetString (string key, string value) { prefs [key] = value; }
		public static int GetInt (string key, int defaultValue = 0) => prefs.TryGetValue (key, out object v) ? (int)v : defaultValue;
		public static string GetString (string key) => prefs.TryGetValue (key, out object v) ? (string)v : "";
		public static bool HasKey (string key) => prefs.ContainsKey (key);
	}

	// A layer is made the first time its name is asked for.
	public static class LayerMask {
		static List<string> names = new List<string> { "Default" };

		/// <summary>
		/// An unknown name is added as a new layer, unlike Unity, which gives -1.
		/// </summary>
		public static int NameToLayer (string layerName) {
			if (!names.Contains (layerName)) {
				names.Add (layerName);
			}
			return names.IndexOf (layerName);
		}

		public static int GetMask (params string[] layerNames) => layerNames.Aggregate (0, (m, n) => m | 1 << NameToLayer (n));
	}

	public static class Input {
		internal static int down = -1;
		public static bool GetMouseButtonDown (int button) => button == down;
	}

	public class Camera : Behaviour {
		/// <summary>
		/// The first camera on an active object, with no tag or enabled check; Unity picks an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.All<Camera> ().FirstOrDefault ();
	}

	// A sphere at its object's position.
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
		internal bool Touches (Vector3 centre, float r) => (transform.position - centre).magnitude <= radius + r;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = default;
			float nearest = float.MaxValue;
			Vector3 d = direction * (1 / direction.magnitude);
			foreach (Collider c in Engine.All<Collider> ()) {
				Vector3 o = c.transform.position - origin;
				float along = Vector3.Dot (o, d), h = c.radius * c.radius - Vector3.SqrMagnitude (o) + along * along;
				float entry = along - MathF.Sqrt (h);
				if (h >= 0 && entry >= 0 && entry < nearest) {
					nearest = entry;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask) =>
			Engine.All<Collider> ().Where (c => (layerMask >> c.gameObject.layer & 1) == 1 && c.Touches (position, radius)).ToArray ();
	}

	// There is no nav mesh: while enabled and not stopped, the agent walks straight to its destination.
	public class NavMeshAgent : Behaviour {
		const float speed = 3.5f;
		public Vector3 destination, velocity;
		public int avoidancePriority;
		bool stopped;

		public void Stop () { stopped = true; }
		public void Resume () { stopped = false; }

		void Start () {
			destination = transform.position;
		}

		void Update () {
			Vector3 d = destination - transform.position;
			float m = d.magnitude, share = stopped || m == 0 ? 0 : MathF.Min (m, speed * Time.deltaTime) / m;
			transform.position = transform.position + d * share;
			velocity = d * (share / Time.deltaTime);
		}
	}

	public class OffMeshLink : Component { }

	// The host's frame loop: the scene builders by name, and one frame at a time.
	public static class Engine {
		public static Dictionary<string, Action> scenes = new ();
		public static string loading;
		internal static List<GameObject> objects = new ();
		internal static List<Behaviour> fresh = new ();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new ();
		static HashSet<(Collider, Collider)> touching = new ();

		// The components of type T on active objects.
		public static IEnumerable<T> All<T> () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<T> ();

		// Plays one frame; mouseButton is the button that the user presses in it, if any.
		public static void Frame (float deltaTime, int mouseButton = -1) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.down = mouseButton;
			if (loading != null) {
				foreach (GameObject o in objects.Where (o => !o.kept && o.transform.parent == null).ToList ()) {
					Object.Destroy (o);
				}
				string scene = loading;
				loading = null;
				scenes [scene] ();
			}
			List<Behaviour> added = fresh.ToList ();
			fresh.Clear ();
			// Awake is delayed to the next frame, so fields set after AddComponent are already in
			// place; Unity runs Awake inside AddComponent on an active object.
			added.ForEach (b => Send (b, "Awake"));
			added.ForEach (b => Send (b, "Start"));
			foreach (Behaviour b in All<Behaviour> ().Where (b => b.enabled && !fresh.Contains (b)).ToList ()) {
				Send (b, "Update");
			}
			foreach (var r in routines.ToList ()) {
				if (!objects.Contains (r.owner.gameObject) || !r.routine.MoveNext ()) {
					routines.Remove (r);
				}
			}
			HashSet<(Collider, Collider)> now = new ();
			List<Collider> colliders = All<Collider> ().ToList ();
			foreach (Collider t in colliders.Where (c => c.isTrigger)) {
				foreach (Collider c in colliders.Where (c => c != t && c.Touches (t.transform.position, t.radius))) {
					// Only the trigger's own behaviours are told, and OnTriggerExit is never sent;
					// Unity messages both objects and reports exits.
					foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
						Send (b, touching.Contains ((t, c)) ? "OnTriggerStay" : "OnTriggerEnter", c);
					}
					// A collider that a message moved away has left by the next frame.
					if (c.Touches (t.transform.position, t.radius)) {
						now.Add ((t, c));
					}
				}
			}
			touching = now;
			Input.down = -1;
		}

		static void Send (Behaviour b, string message, params object[] args) {
			b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (b, args);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// The scene is built at the next frame, after every object not kept goes.
		public static void LoadScene (string sceneName) { Engine.loading = sceneName; }
	}
}

namespace UnityEngine.UI {

	// Nothing is drawn: setting the text prints it on the console, after its object's name.
	public class Text : Behaviour {
		string t = "";
		public Color color;

		public string text {
			get => t;
			set {
				t = value;
				Console.WriteLine ("[" + gameObject.name + "] " + value);
			}
		}
	}
}
