// Stand-in for the Unity engine (UnityEngine), which cannot be had here. Not Unity: a plain scene of
// GameObjects and components on a simulated frame clock (Scene.run), with only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
	public class Object {
		public string name;
		[NonSerialized] internal bool destroyed;
		// As in Unity, a destroyed object tests false.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static T Instantiate<T>(T original) where T : Object { return Scene.copy(original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			T o = Scene.copy(original);
			Transform t = o is GameObject g ? g.transform : ((Component)(Object)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}
		/// <summary>
		/// Destruction takes effect at once here and accepts only a GameObject, so passing a
		/// component throws. Unity destroys at the end of the frame and can remove a single
		/// component.
		/// </summary>
		public static void Destroy(Object o) {
			GameObject g = (GameObject)o;
			g.transform.SetParent(null, true);
			g.kill();
		}
	}

	public class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool active = true;
		public Transform transform;
		public GameObject(string name, params Type[] types) {
			this.name = name;
			foreach (Type t in types) add(t);
			if (transform == null) add(typeof(Transform));
			Scene.objects.Add(this);
		}
		Component add(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			if (c is Transform t) transform = t;
			components.Add(c);
			return c;
		}
		internal void kill() {
			destroyed = true;
			Scene.objects.Remove(this);
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform t in transform.children) t.gameObject.kill();
		}
		/// <summary>
		/// No Awake or OnEnable runs here when a component is added; Unity calls both at once on an
		/// active object.
		/// </summary>
		public T AddComponent<T>() where T : Component { return (T)add(typeof(T)); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>() where T : Component {
			if (!activeInHierarchy) return null;
			T own = GetComponent<T>();
			return own ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Deactivating calls no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) enable(this);
		}
		static void enable(GameObject g) {
			if (!g.active) return;
			foreach (Component c in g.components.ToArray()) Scene.call(c, "OnEnable");
			foreach (Transform t in g.transform.children.ToArray()) enable(t.gameObject);
		}
		// Unity's own mouse handling reaches OnMouseDown this way.
		public void SendMessage(string methodName) {
			// A message that no component handles is ignored here; Unity logs an error by default.
			foreach (Component c in components.ToArray()) Scene.call(c, methodName);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
	}

	public class MonoBehaviour : Component {
		[NonSerialized] internal bool started;
		public void StartCoroutine(IEnumerator routine) { Scene.start(this, routine); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// What the Unity player owns: the live objects, the frame clock, coroutines. Exists only in this stand-in.
	/// </summary>
	public static class Scene {
		class Routine { public MonoBehaviour owner; public IEnumerator it; public int frame; public double wake; }
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static int frame;
		static double time;
		public const float deltaTime = 0.02f;

		/// <summary>Destroys every object, coroutine and tween: a fresh scene.</summary>
		public static void clear() {
			foreach (GameObject g in objects.ToArray()) if (g && g.transform.parent == null) Object.Destroy(g);
			routines.Clear();
			DG.Tweening.DOTween.tweens.Clear();
		}
		/// <summary>Runs frames of simulated time: Start once, then Update, then coroutines and tweens.</summary>
		public static void run(float seconds) {
			for (int n = (int)Math.Round(seconds / deltaTime); n > 0; n--) {
				frame++;
				time += deltaTime;
				foreach (GameObject g in objects.ToArray())
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour m && m && g.activeInHierarchy) {
							if (!m.started) {
								m.started = true;
								call(m, "Start");
							}
							call(m, "Update");
						}
				foreach (Routine r in routines.ToArray()) if (r.frame <= frame && r.wake <= time + 1e-6) resume(r);
				DG.Tweening.DOTween.step(deltaTime);
			}
		}
		internal static void call(object o, string method) {
			MethodInfo m = o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				m?.Invoke(o, null);
			} catch (TargetInvocationException e) {
				// A script's exception ends Scene.run and the program here; Unity logs it and goes
				// on with the frame.
				throw e.InnerException;
			}
		}
		internal static void start(MonoBehaviour owner, IEnumerator it) {
			Routine r = new Routine { owner = owner, it = it };
			routines.Add(r);
			resume(r);
		}
		static void resume(Routine r) {
			if (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.it.MoveNext()) {
				routines.Remove(r);
				return;
			}
			r.frame = frame + 1;
			r.wake = r.it.Current is WaitForSeconds w ? time + w.seconds : 0;
		}

		// Instantiate: copies the whole tree with its components' fields; references inside the tree point at
		// the copies, and arrays, lists and events are copied, not shared.
		internal static T copy<T>(T original) where T : Object {
			// Private fields are copied too, and no Awake or OnEnable runs on the copy. Unity
			// copies only serialized fields and wakes an active copy at once.
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject dst = clone(src, map);
			foreach (KeyValuePair<object, object> kv in map)
				if (kv.Key is Component)
					for (Type t = kv.Key.GetType(); t != typeof(object); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(kv.Value, remap(f.GetValue(kv.Key), map));
			dst.transform.detach();
			return (T)map[original];
		}
		static GameObject clone(GameObject g, Dictionary<object, object> map) {
			GameObject d = new GameObject(g.name, g.components.Select(c => c.GetType()).ToArray());
			d.active = g.active;
			map[g] = d;
			for (int i = 0; i < g.components.Count; i++) map[g.components[i]] = d.components[i];
			foreach (Transform t in g.transform.children) clone(t.gameObject, map);
			return d;
		}
		static object remap(object v, Dictionary<object, object> map) {
			if (v == null) return null;
			if (map.TryGetValue(v, out object m)) return m;
			if (v is UnityEvent e) return e.copy();
			if (v is IList l) {
				IList c = v is Array a ? Array.CreateInstance(a.GetType().GetElementType(), a.Length) : (IList)Activator.CreateInstance(v.GetType());
				for (int i = 0; i < l.Count; i++) {
					if (v is Array) c[i] = remap(l[i], map);
					else c.Add(remap(l[i], map));
				}
				return c;
			}
			return v;
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}
		internal void detach() { _parent = null; }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Vector3 position {
			get { return _parent ? _parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = _parent ? _parent.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation {
			get { return _parent ? _parent.rotation * localRotation : localRotation; }
			set { localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value; }
		}
		public Vector3 TransformPoint(Vector3 p) {
			Vector3 v = localPosition + localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			return _parent ? _parent.TransformPoint(v) : v;
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 v = Quaternion.Inverse(localRotation) * ((_parent ? _parent.InverseTransformPoint(p) : p) - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}
	}
	public class RectTransform : Transform { }

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}
	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		// Unity's order: z, then x, then y.
		public static Quaternion Euler(Vector3 e) { return axis(0, 1, 0, e.y) * axis(1, 0, 0, e.x) * axis(0, 0, 1, e.z); }
		static Quaternion axis(float x, float y, float z, float degrees) {
			float h = degrees * MathF.PI / 360, s = MathF.Sin(h);
			return new Quaternion(x * s, y * s, z * s, MathF.Cos(h));
		}
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}
	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }
	}

	public static class Mathf {
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
	}
	public static class Random {
		internal static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		// The maximum is excluded; a maximum not above the minimum gives the minimum.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}
	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
	public static class PlayerPrefs {
		// Kept in a file in the working folder, read and written on each call.
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> load() {
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}
		public static int GetInt(string key, int defaultValue) { return load().TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
		/// <summary>
		/// Each SetInt writes the file at once here; Unity keeps values in memory until Save or
		/// quit.
		/// </summary>
		public static void SetInt(string key, int value) {
			Dictionary<string, string> d = load();
			d[key] = "" + value;
			File.WriteAllLines(file, d.Select(p => p.Key + "=" + p.Value));
		}
		public static void DeleteAll() { File.Delete(file); }
	}
	public static class Resources {
		// Text assets come from the Resources folder copied beside the program.
		public static T Load<T>(string path) where T : Object {
			// A missing asset throws here, where Unity's Load gives null, and a TextAsset is made
			// whatever T asks for.
			string f = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*")[0];
			return (T)(Object)new TextAsset { text = File.ReadAllText(f) };
		}
	}
	public class TextAsset : Object { public string text; }
	public class Sprite : Object { public Bounds bounds; }
	public class SpriteRenderer : Component {
		public Sprite sprite;
		public int sortingOrder;
	}
	public class BoxCollider2D : Component {
		public Vector2 size;
		public bool OverlapPoint(Vector2 point) {
			Vector3 p = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
			return Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2;
		}
	}
	public class Camera : Component { public static Camera main; }
	public class Canvas : Component { public Camera worldCamera; }
	// A device stand-in: plays nothing.
	public class AudioClip : Object { }
	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}

namespace UnityEngine.Events {
	public class UnityEvent {
		List<Action> listeners = new List<Action>();
		public void AddListener(Action call) { listeners.Add(call); }
		public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
		internal UnityEvent copy() { return new UnityEvent { listeners = new List<Action>(listeners) }; }
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
	public class Image : Component { public Sprite sprite; }
	public class Scrollbar : Component { public float value; }
	public class Button : Component {
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}
}
