// Stand-in for the Unity engine's scene and player loop: objects, components, frames, timers.
// A plain stand-in that lets the scripts run; it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	// The host's side of the engine: the scene, the levels and one frame of the player loop
	public static class Engine {
		const float step = 1f / 60;
		internal static List<GameObject> scene = new List<GameObject>();
		public static List<Action> levels = new List<Action>();
		public static bool quit;
		internal static int next = -1;
		internal static List<Object> doomed = new List<Object>();
		static List<Timer> timers = new List<Timer>();

		class Timer {
			public float due;
			public Object owner;
			public Action act;
		}

		public static void Load (int level) {
			scene.Clear();
			timers.Clear();
			doomed.Clear();
			Application.loadedLevel = level;
			levels[level]();
		}

		// Prefabs are templates kept out of the scene
		public static GameObject Prefab (GameObject prefab) {
			scene.Remove(prefab);
			foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
			return prefab;
		}

		public static void Frame () {
			Time.deltaTime = step * Time.timeScale;
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.awoken) {
					b.awoken = true;
					Call(b, "Awake");
				}
			}
			Camera cam = Camera.main;
			RaycastHit hit;
			if (Input.mouseDown && cam != null) {
				Vector3 viewport = new Vector3(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height, 0);
				if (Physics.Raycast(new Ray(cam.ViewportToWorldPoint(viewport), cam.transform.forward), out hit)) hit.collider.gameObject.SendMessage("OnMouseDown");
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.enabled && !b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			}
			// Time.time is the time at a frame's beginning: the first frame's is 0
			Time.time += step * Time.timeScale;
			foreach (Timer t in timers.ToArray()) {
				if (t.due <= Time.time) {
					timers.Remove(t);
					if (t.owner == null || !t.owner.destroyed) t.act();
				}
			}
			foreach (Object o in doomed.ToArray()) Kill(o);
			doomed.Clear();
			Input.mouseDown = Input.escape = false;
			if (next >= 0) {
				Load(next);
				next = -1;
			}
		}

		// Active objects of the scene, children of inactive objects left out
		public static List<GameObject> Live () {
			return scene.FindAll(delegate (GameObject o) { return o.activeInHierarchy; });
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject o in Live()) {
				foreach (Component c in o.components) {
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
				}
			}
			return list;
		}

		// Methods are found by name, as Unity does
		internal static void Call (Component c, string name) {
			MethodInfo m = c.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(c, null);
		}

		internal static void After (float delay, Object owner, Action act) {
			Timer t = new Timer();
			t.due = Time.time + delay;
			t.owner = owner;
			t.act = act;
			timers.Add(t);
		}

		internal static GameObject Clone (GameObject original, Transform parent) {
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			copy.transform.local = original.transform.local;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) copy.components.Add(c.Copy(copy));
			foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
			return copy;
		}

		// Destroying a GameObject takes its children with it; destroying a component removes it
		static void Kill (Object o) {
			o.destroyed = true;
			GameObject g = o as GameObject;
			if (g == null) {
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				return;
			}
			scene.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) Kill(child.gameObject);
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only a GameObject can be copied here and a component passed in throws
		/// InvalidCastException, while Unity also clones a component together with its object.
		/// </summary>
		public static Object Instantiate (Object original) {
			return Engine.Clone((GameObject)original, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj) {
			Engine.doomed.Add(obj);
		}

		public static void Destroy (Object obj, float t) {
			Engine.After(t, null, delegate { Destroy(obj); });
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		// A new GameObject joins the running scene
		public GameObject (string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public Component GetComponent (Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponent<T> () where T : Component {
			return GetComponent(typeof(T)) as T;
		}

		/// <summary>
		/// This search also returns components on inactive objects, while Unity's
		/// GetComponentInChildren skips inactive objects by default.
		/// </summary>
		public Component GetComponentInChildren (Type type) {
			Component found = GetComponent(type);
			foreach (Transform child in transform.children) {
				if (found == null) found = child.gameObject.GetComponentInChildren(type);
			}
			return found;
		}

		public void SendMessage (string methodName) {
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.Live().Find(delegate (GameObject o) { return o.tag == tag; });
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public Component GetComponent (Type type) {
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponentInChildren (Type type) {
			return gameObject.GetComponentInChildren(type);
		}

		// Field values copied, as Instantiate does
		internal Component Copy (GameObject to) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = to;
			c.awoken = c.started = false;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) {
			Engine.After(time, this, delegate { Engine.Call(this, methodName); });
		}

		/// <summary>
		/// Unlike Unity, a yield of null or of anything but WaitForSeconds resumes through a
		/// zero-delay timer, so the routine can go on in the same frame's timer pass rather than in
		/// the next frame; no Coroutine is returned.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			Engine.After(wait == null ? 0 : wait.seconds, this, delegate { StartCoroutine(routine); });
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	// A child's position follows its parent's
	public class Transform : Component {
		internal Vector3 local;
		internal List<Transform> children = new List<Transform>();
		Transform up;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Unlike Unity, the world position is just the parent's position plus the local offset:
		/// the parent's rotation and scale are not applied.
		/// </summary>
		public Vector3 position {
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}

		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
				position = p;
			}
		}

		public Vector3 forward {
			get { return rotation * new Vector3(0, 0, 1); }
		}
	}
}
