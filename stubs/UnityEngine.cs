// Stand-in for the Unity 4 engine (UnityEngine), not Unity itself: only the members that the game in src/,
// stubs/iTween.cs and the host in example/ call. There is no rendering, physics engine or sound: the host
// runs frames with Engine.Frame() and prints what the camera sees with Engine.Screen().
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { M, P, Escape, H, Space, N, UpArrow }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	}

	public struct Rect { public Rect(float x, float y, float width, float height) { } }
	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Transform transform; }

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		public static implicit operator bool(Object o) => o != null && !o.destroyed;
		/// <summary>
		/// Removes the object at once here; Unity delays destruction until the end of the frame.
		/// </summary>
		public static void Destroy(GameObject o) { o.destroyed = true; Engine.objects.Remove(o); Engine.behaviours.RemoveAll(b => b.gameObject == o); }
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			// Awake waits for the next Engine.Frame here, while Unity runs it inside AddComponent
			// on an active object.
			T c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b) Engine.behaviours.Add(b);
			return c;
		}
		/// <summary>
		/// A message that no component handles is silently dropped here; Unity's default logs an
		/// error.
		/// </summary>
		public void SendMessage(string method, object arg = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, method, arg);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Renderer renderer => GetComponent<Renderer>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		/// <summary>
		/// Includes inactive children here, unlike Unity's default, which skips them.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? Engine.objects
			.Where(o => o.transform.parent == transform).Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Transform parent;
		public Vector3 position
		{
			// Adds parent offsets only; Unity also applies the parent's rotation and scale.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Engine.time + time));
		/// <summary>
		/// Whatever the routine yields, it resumes on the next frame here; Unity honours waits such
		/// as WaitForSeconds.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) Engine.routines.Add(routine); }
	}

	public class Renderer : Component { public bool enabled = true; }
	public class TextMesh : Component { public string text = ""; }
	public class Collider : Component { }
	public class Light : Behaviour { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class Camera : Behaviour
	{
		public static Camera main;
		/// <summary>
		/// The screen point is taken as world x and y here; Unity projects pixels through the
		/// camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public static class Time { public static float timeScale = 1, deltaTime; }

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static float MoveTowards(float current, float target, float maxDelta) =>
			Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// Never returns max here; Unity's float Range can.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		/// <summary>
		/// Always false here; Unity gives true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild => false;
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		// A local player: the page is the running program's own file.
		public static string absoluteURL = "file://" + Environment.ProcessPath;
		public static void OpenURL(string url) => Console.WriteLine("browser opens " + url);
		/// <summary>
		/// Does nothing here; the Unity web player runs the script in the page.
		/// </summary>
		public static void ExternalEval(string script) { }
	}

	public static class PlayerPrefs
	{
		public static string file; // key=value lines, named by the host; none: every key has its default
		public static int GetInt(string key, int defaultValue = 0)
		{
			foreach (string[] pair in (file == null ? new string[0] : File.ReadAllLines(file)).Select(l => l.Split('=')))
				if (pair[0].Trim() == key) return int.Parse(pair[1]);
			return defaultValue;
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static string TextField(Rect position, string text, int maxLength)
		{
			foreach (char c in Input.inputString)
				text = c == '\b' ? text.Substring(0, Math.Max(0, text.Length - 1)) : text.Length < maxLength ? text + c : text;
			Engine.textFields.Add(text);
			return text;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static string inputString = "";
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static bool mouse, mouseDown, mouseUp;
		/// <summary>
		/// The button argument is ignored: every button shares one state, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) => mouse;
		public static bool GetMouseButtonDown(int button) => mouseDown;
		public static bool GetMouseButtonUp(int button) => mouseUp;
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		// The host's calls.
		public static void SetMouse(bool pressed) { mouseDown = pressed && !mouse; mouseUp = !pressed && mouse; mouse = pressed; }
		public static void SetKey(KeyCode key, bool pressed) { if (!pressed) held.Remove(key); else if (held.Add(key)) down.Add(key); }
		internal static void EndFrame() { mouseDown = mouseUp = false; down.Clear(); inputString = ""; }
	}

	public static class Physics
	{
		// Camera.main sees the world straight on: the ray hits the nearest collider box around its x, y.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = 1000, int layerMask = -1)
		{
			hit = new RaycastHit
			{
				transform = Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<Collider>() != null && (layerMask & 1 << o.layer) != 0)
					.Select(o => o.transform).OrderBy(t => t.position.z).FirstOrDefault(t =>
						Math.Abs(t.position.x - ray.origin.x) <= t.localScale.x / 2 && Math.Abs(t.position.y - ray.origin.y) <= t.localScale.y / 2)
			};
			return hit.transform != null;
		}
	}

	// The host's part of the engine: the scene's objects, the frame loop and the screen.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static readonly List<IEnumerator> routines = new List<IEnumerator>();
		internal static readonly List<string> textFields = new List<string>();
		internal static double time;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); invokes.Clear(); routines.Clear(); textFields.Clear();
			time = 0; Time.timeScale = 1;
		}

		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
				methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}

		static IEnumerable<MonoBehaviour> Live() => behaviours.ToList().Where(b => b.gameObject && b.gameObject.activeInHierarchy);

		// One frame at 30 frames a second.
		public static void Frame()
		{
			Time.deltaTime = Time.timeScale / 30;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Live().Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
			foreach (MonoBehaviour b in Live().Where(b => !b.started && b.enabled)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in Live().Where(b => b.started && b.enabled)) Call(b, "Update");
			foreach (var i in invokes.Where(i => i.due <= time + 1e-6).ToList())
			{
				invokes.Remove(i);
				if (i.owner.gameObject) Call(i.owner, i.method);
			}
			foreach (IEnumerator r in routines.ToList()) if (!r.MoveNext()) routines.Remove(r);
			textFields.Clear();
			// OnGUI runs once a frame here; Unity may call it several times a frame, once per GUI
			// event.
			foreach (MonoBehaviour b in Live().Where(b => b.started && b.enabled)) Call(b, "OnGUI");
			Input.EndFrame();
		}

		// What the camera sees: shown objects in view (a bar that isn't full with its share), text fields, sounds.
		public static IEnumerable<GameObject> Visible() => objects.Where(o => o.activeInHierarchy
			&& (o.GetComponent<Renderer>()?.enabled == true || o.GetComponent<Light>()?.enabled == true)
			&& Math.Abs(o.transform.position.x) < 10 && Math.Abs(o.transform.position.y) < 7.5);

		public static string Screen() => string.Join("\n", Visible()
			.Select(o => o.name + (o.GetComponent<TextMesh>() is TextMesh t ? ": " + t.text : "")
				+ (o.transform.localScale.x < 1 ? " " + o.transform.localScale.x.ToString("0%") : ""))
			.Concat(textFields.Select(f => "text field: " + f))
			.Concat(objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<AudioSource>())
				.Where(a => a != null && a.isPlaying).Select(a => "sound: " + a.clip.name + ", volume " + a.volume)));
	}
}
