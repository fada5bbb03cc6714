// A plain stand-in of the Unity engine: only the types and members that src/, iTween and the example
// call, with the engine's loop for the host (Engine). It renders nothing; the audio device writes to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		bool destroyed;
		public virtual string name { get; set; }

		// As in Unity, a null or destroyed object tests false.
		public static implicit operator bool (Object obj) {
			return !ReferenceEquals (obj, null) && !obj.destroyed;
		}

		public static void Destroy (Object obj) {
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if (go != null) {
				go.components.ForEach (c => c.destroyed = true);
				foreach (Transform child in go.transform) {
					Destroy (child.gameObject);
				}
			} else {
				((Component)obj).gameObject.components.Remove ((Component)obj);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; }
		public bool activeInHierarchy { get { return this && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			Engine.Objects.Add (this);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component {
			return (T)components.Find (c => c is T);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) {
				Engine.Behaviours.Add (behaviour);
				behaviour.Call ("Awake");
			}
			return component;
		}
	}

	public class Transform : Component, IEnumerable {
		readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform FindChild (string childName) {
			return children.Find (c => c.name == childName);
		}

		public IEnumerator GetEnumerator () {
			return children.GetEnumerator ();
		}

		// The box that a ray or a pointer hits: position +- localScale / 2, in x and y.
		internal bool Holds (float x, float y) {
			Vector3 p = position;
			return Math.Abs (x - p.x) <= localScale.x / 2 && Math.Abs (y - p.y) <= localScale.y / 2;
		}
	}

	public class MonoBehaviour : Component {
		readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>> ();
		internal bool started;

		// Timed in scaled time, as in Unity.
		public void Invoke (string methodName, float time) {
			invokes.Add (new KeyValuePair<string, float> (methodName, Time.time + time));
		}

		public void CancelInvoke (string methodName) {
			invokes.RemoveAll (i => i.Key == methodName);
		}

		public void CancelInvoke () {
			invokes.Clear ();
		}

		internal void Call (string methodName) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke (this, null);
		}

		internal void RunDueInvokes () {
			List<KeyValuePair<string, float>> due = invokes.FindAll (i => i.Value <= Time.time);
			invokes.RemoveAll (due.Contains);
			due.ForEach (i => Call (i.Key));
		}
	}

	// The engine's loop, as the host drives it.
	public static class Engine {
		public static readonly List<GameObject> Objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour> ();
		static Vector3? release;

		// Runs frames of the given length for that many seconds (one frame at least): Start once, then
		// Update, then the due invokes, on every live behaviour of an active object.
		public static void Run (float seconds, float frame = 0.02f) {
			for (int n = Math.Max (1, (int)Math.Round (seconds / frame)); n > 0; n--) {
				Time.unscaledDeltaTime = frame;
				Time.deltaTime = frame * Time.timeScale;
				Time.time += Time.deltaTime;
				Input.released = release.HasValue;
				Input.mousePosition = release ?? Input.mousePosition;
				release = null;
				List<MonoBehaviour> live = Behaviours.FindAll (b => b && b.gameObject.activeInHierarchy);
				foreach (MonoBehaviour b in live) {
					if (!b.started) {
						b.started = true;
						b.Call ("Start");
					}
				}
				foreach (MonoBehaviour b in live) {
					if (b) b.Call ("Update");
				}
				foreach (MonoBehaviour b in live) {
					if (b) b.RunDueInvokes ();
				}
				Behaviours.RemoveAll (b => !b);
			}
		}

		// Releases the left mouse button at this screen point for the next frame.
		public static void Release (Vector3 screenPoint) {
			release = screenPoint;
		}

		// Unloads the scene: every object is destroyed, so a singleton left from it tests false.
		public static void Unload () {
			Objects.ForEach (Object.Destroy);
			Objects.Clear ();
			Behaviours.Clear ();
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Color {
		public float r, g, b, a;
	}

	public class Material {
		public Color color = new Color { r = 1f, g = 1f, b = 1f, a = 1f };
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class Canvas : Component {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine ("sound " + clip.name);
		}
	}

	// Looks along +z; one screen unit is one world unit, centred on the camera.
	public class Camera : Component {
		public Ray ScreenPointToRay (Vector3 pos) {
			return new Ray { origin = transform.position + new Vector3 (pos.x, pos.y, 0f) };
		}
	}

	// Along +z, the camera's only direction.
	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		// Hits the nearest active object with an enabled Collider whose box holds the ray, within maxDistance.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			float nearest = maxDistance;
			foreach (GameObject obj in Engine.Objects) {
				Collider collider = obj.GetComponent<Collider> ();
				Vector3 p = obj.transform.position, s = obj.transform.localScale;
				float distance = Math.Max (0f, p.z - s.z / 2 - ray.origin.z);
				if (obj.activeInHierarchy && collider && collider.enabled && obj.transform.Holds (ray.origin.x, ray.origin.y)
					&& p.z + s.z / 2 >= ray.origin.z && distance < nearest) {
					nearest = distance;
					hitInfo.transform = obj.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool released;

		public static bool GetMouseButtonUp (int button) {
			return released && button == 0;
		}
	}

	public static class Time {
		public static float timeScale = 1f, deltaTime, unscaledDeltaTime;
		internal static float time;
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			int value;
			return values.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}
	}

	public static class Mathf {
		public static int CeilToInt (float f) {
			return (int)Math.Ceiling (f);
		}
	}

	public class HideInInspector : Attribute {
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public static EventSystem current;

		void Awake () {
			current = this;
		}

		// The same box test as a ray, against the active objects under a Canvas (screen space).
		public bool IsPointerOverGameObject () {
			return Engine.Objects.Exists (o => o.activeInHierarchy && UnderCanvas (o.transform) && o.transform.Holds (Input.mousePosition.x, Input.mousePosition.y));
		}

		static bool UnderCanvas (Transform t) {
			return t.parent != null && (t.parent.GetComponent<Canvas> () || UnderCanvas (t.parent));
		}
	}
}
