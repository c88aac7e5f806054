// Stand-in for the rest of the Unity engine that the scripts call: maths, camera, physics, input,
// time, screen, application, preferences, sound and rendering. A device's work prints one line.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public static Vector3 one = new Vector3(1, 1, 1);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Vector2 {
		public float x, y;
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity = new Quaternion { w = 1 };

		// The rotation applied to a vector
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public struct Color {
		public float a;
	}

	public struct Rect {
		public float width, height;
	}

	public struct Bounds {
		public Vector3 extents;
	}

	public class ExecuteInEditMode : Attribute {
	}

	public static class Mathf {
		public static int CeilToInt (float f) {
			return (int)Math.Ceiling(f);
		}
	}

	public static class Time {
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Screen {
		public static int width = 480, height = 800;

		/// <summary>
		/// The new size applies at once, while in Unity a resolution change takes effect only when
		/// the current frame has finished.
		/// </summary>
		public static void SetResolution (int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application {
		public static bool isEditor;
		public static int loadedLevel;

		public static void OpenURL (string url) {
			Console.WriteLine("open " + url);
		}

		public static void Quit () {
			Console.WriteLine("quit");
			Engine.quit = true;
		}

		// Replaces the scene at the end of the frame
		public static void LoadLevel (int index) {
			Engine.next = index;
		}
	}

	public enum KeyCode {
		Escape
	}

	// The host presses the mouse button or holds Escape for one frame
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, escape;

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && mouseDown;
		}

		public static bool GetKey (KeyCode key) {
			return key == KeyCode.Escape && escape;
		}
	}

	public static class Handheld {
		public static void Vibrate () {
			Console.WriteLine("vibrate");
		}
	}

	// Values read at first use from a file in the working folder; Save writes them back
	public static class PlayerPrefs {
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values () {
			if (values == null) {
				values = new Dictionary<string, int>();
				if (File.Exists(path)) {
					foreach (string line in File.ReadAllLines(path)) {
						string[] pair = line.Split('=');
						values[pair[0]] = int.Parse(pair[1]);
					}
				}
			}
			return values;
		}

		public static bool HasKey (string key) {
			return Values().ContainsKey(key);
		}

		public static int GetInt (string key) {
			int value;
			Values().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			Values()[key] = value;
		}

		public static void Save () {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values()) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	// A box of the given size around its object's position
	public class Collider : Component {
		public Vector3 size = Vector3.one;

		// Distance along the ray to the box, or -1 when it misses
		internal float Hit (Ray ray) {
			Vector3 c = transform.position;
			float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] s = { size.x / 2, size.y / 2, size.z / 2 };
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0) {
					if (Math.Abs(o[i]) > s[i]) return -1;
				} else {
					float a = (-s[i] - o[i]) / d[i], b = (s[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
			}
			return near <= far ? near : -1;
		}
	}

	public static class Physics {
		// The nearest hit among the colliders of the active objects in the scene
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject o in Engine.Live()) {
				foreach (Component c in o.components) {
					Collider k = c as Collider;
					float d = k == null ? -1 : k.Hit(ray);
					if (d >= 0 && d < best) {
						best = d;
						hitInfo.collider = k;
					}
				}
			}
			return hitInfo.collider != null;
		}
	}

	// Orthographic only
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		/// <summary>
		/// Unlike Unity, the camera's enabled flag is not checked.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject o in Engine.Live()) {
					if (o.tag == "MainCamera" && o.GetComponent<Camera>() != null) return o.GetComponent<Camera>();
				}
				return null;
			}
		}

		/// <summary>
		/// Camera rotation is ignored and the given z is added to the camera's z, where Unity
		/// treats it as a distance along the view direction.
		/// </summary>
		public Vector3 ViewportToWorldPoint (Vector3 position) {
			Vector3 p = transform.position;
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			return new Vector3(p.x + (2 * position.x - 1) * w, p.y + (2 * position.y - 1) * h, p.z + position.z);
		}
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Material : Object {
		public Color color = new Color { a = 1 };
		public Vector2 mainTextureOffset;
		public Texture mainTexture;

		internal Material Copy () {
			return (Material)MemberwiseClone();
		}
	}

	public class Mesh : Object {
		public Bounds bounds;
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}

	public class Renderer : Component {
		public Material sharedMaterial;
		bool own;

		// The renderer's own copy of sharedMaterial, made at first use
		public Material material {
			get {
				if (!own) {
					sharedMaterial = sharedMaterial.Copy();
					own = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine("sound " + clip.name);
		}
	}
}
