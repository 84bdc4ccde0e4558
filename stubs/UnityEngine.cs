// Stand-in for the Unity 4 engine (UnityEngine): the types and members that the game's scripts call, plus the
// few that the host in example/ uses to build a scene and feed it input. Nothing is drawn or heard. The frame
// loop, messages, coroutines and contacts are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static Object Instantiate(Object original) { return Engine.clone((GameObject)original); }
		public static void Destroy(Object obj) { Engine.destroy(obj as GameObject); }

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T) found.Add((T)c);
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			attach(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (destroyed) throw new InvalidOperationException("MissingReferenceException: " + name + " has been destroyed");
			if (active == value) return;
			active = value;
			Engine.propagate(this);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			attach(c);
			Engine.propagate(this);
			return c;
		}

		internal void attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public bool CompareTag(string value) { return gameObject.tag == value; }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledMessage, started;

		public void StartCoroutine(IEnumerator routine) { Engine.startCoroutine(this, routine); }
		public void StartCoroutine(string methodName) { Engine.startCoroutine(this, (IEnumerator)Engine.send(this, methodName), methodName); }
		public void StopCoroutine(string methodName) { Engine.stopCoroutine(this, methodName); }
		public void Invoke(string methodName, float time) { Engine.invoke(this, methodName, time); }
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		// Setting the parent keeps the world position; position is the parent's position plus localPosition.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
				Engine.propagate(gameObject);
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } }

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			if (flat == 0 && d.y == 0) return;
			eulerAngles = new Vector3(degrees(Math.Atan2(-d.y, flat)), degrees(Math.Atan2(d.x, d.z)), 0);
		}

		static float degrees(double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(Vector3 e)
		{
			double h = Math.PI / 360, cx = Math.Cos(e.x * h), sx = Math.Sin(e.x * h), cy = Math.Cos(e.y * h), sy = Math.Sin(e.y * h), cz = Math.Cos(e.z * h), sz = Math.Sin(e.z * h);
			return new Quaternion { x = (float)(cy * sx * cz + sy * cx * sz), y = (float)(sy * cx * cz - cy * sx * sz), z = (float)(cy * cx * sz - sy * sx * cz), w = (float)(cy * cx * cz + sy * sx * sz) };
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white { get { return new Color { r = 1, g = 1, b = 1, a = 1 }; } }
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random(0);
		public static int seed { set { generator = new System.Random(value); } }
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 point)
		{
			Vector3 o = transform.position;
			return new Ray { origin = new Vector3(o.x + (point.x / Screen.width * 2 - 1) * halfWidth, o.y + (point.y / Screen.height * 2 - 1) * orthographicSize, o.z) };
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 o = transform.position;
			return new Vector3(((point.x - o.x) / halfWidth + 1) / 2 * Screen.width, ((point.y - o.y) / orthographicSize + 1) / 2 * Screen.height, point.z - o.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		// The ray runs along +z from an orthographic camera: the nearest box that holds its x and y is hit.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				Vector3 p = box.transform.position;
				if (p.z >= ray.origin.z && Math.Abs(ray.origin.x - p.x) <= box.size.x / 2 && Math.Abs(ray.origin.y - p.y) <= box.size.y / 2
					&& (hit.collider == null || p.z < hit.collider.transform.position.z))
					hit.collider = box;
			}
			return hit.collider != null;
		}
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D
	{
		public Transform transform;
	}

	public class Sprite : Object
	{
		public float width, height;
		public Sprite(string name, float width, float height) { this.name = name; this.width = width; this.height = height; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool enabled = true;

		public Bounds bounds
		{
			get { Vector3 s = transform.localScale; return new Bounds { size = new Vector3(sprite.width * s.x, sprite.height * s.y, 0) }; }
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("AudioSource.PlayOneShot(" + oneShot.name + ")"); }
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, int> integers = new Dictionary<string, int>();
		public void SetInteger(string name, int value) { integers[name] = value; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets what is held or pressed for each frame.
	public static class Input
	{
		public static List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition = new Vector3(-10000, -10000, 0);
		public static bool mouseButtonDown, mouseButtonUp;
		public static HashSet<string> keys = new HashSet<string>();
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseButtonUp; }
		public static bool GetKey(string name) { return keys.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	// Kept in memory for one run.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void Save() { }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 720, height = 1280, sleepTimeout;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel { get { return Engine.level; } }
		public static string loadedLevelName { get { return Engine.sceneNames[Engine.level]; } }
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void Quit() { Console.WriteLine("Application.Quit"); Engine.quit = true; }
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// The device's Java side is not here: each static call is printed with its arguments.
	public class AndroidJavaClass
	{
		string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	// Hands each call on to the active platform.
	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active;
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}
