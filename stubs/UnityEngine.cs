// Stand-in for the Unity engine, a host that is not rebuilt here: only the members the game's scripts
// call, with no physics, renderer or sound, plus the engine's own loop (Engine) that a host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed, keep;

		public virtual string name { get; set; }

		/// <summary>
		/// Marks the object destroyed and calls OnDestroy at once; Unity delays destruction until
		/// after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			(obj as GameObject)?.SendMessage("OnDestroy");
			obj.destroyed = true;
			Engine.objects.Remove(obj as GameObject);
		}

		public static void DontDestroyOnLoad(Object target) { target.keep = true; }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : (object)a == b; }

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		static bool Dead(Object o) { return (object)o == null || o.destroyed || o is Component c && c.gameObject.destroyed; }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.activeSelf && o.name == name); }

		/// <summary>
		/// Only sets the flag, with no OnEnable or OnDisable. Coroutines on a deactivated object
		/// wait until it is active again, where Unity stops them.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake waits for the next Engine.Step here, while Unity calls it inside AddComponent
			// when the object is active.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		// Calls the method, private ones too, on each component that has it.
		public void SendMessage(string methodName, object value = null)
		{
			// Nothing happens when no component has the method, unlike Unity's default
			// SendMessage, which logs an error.
			foreach (Component component in components.ToArray())
				Engine.Call(component, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	// With no hierarchy here, the local position is the position.
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator -(Vector3 a) { return a * -1; }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		/// <summary>
		/// The result is never max here, while Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed for every frame and settable here; in Unity it is the measured length of the last
		/// frame and is read-only.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public class Camera
	{
		public static Camera main = new Camera();

		/// <summary>
		/// Returns the point unchanged; Unity maps screen pixels to world space through the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("Handheld.Vibrate()"); }
	}

	public static class Application
	{
		public static int loadedLevel;

		// No scene files: the host builds the level again.
		public static void LoadLevel(int index)
		{
			Debug.Log("Application.LoadLevel(" + index + ")");
			loadedLevel = index;
			Engine.objects.FindAll(o => !o.keep).ForEach(Object.Destroy);
		}

		/// <summary>
		/// Loads at once, as LoadLevel does; Unity loads in the background and returns an
		/// AsyncOperation.
		/// </summary>
		public static void LoadLevelAsync(int index) { LoadLevel(index); }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL(" + url + ")"); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static string GetString(string key, string defaultValue) { return values.ContainsKey(key) ? (string)values[key] : defaultValue; }
		public static int GetInt(string key, int defaultValue) { return values.ContainsKey(key) ? (int)values[key] : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		/// <summary>
		/// Does nothing, so values live only in memory; Unity writes them to disk.
		/// </summary>
		public static void Save() { }
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play() { Debug.Log(name + ": AudioSource.Play(" + clip?.name + ")"); }
	}

	public class Collider2D : Behaviour { }

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;

		public void AddForce(Vector3 force) { Debug.Log(name + ": Rigidbody2D.AddForce" + force); }
	}

	public class SpriteRenderer : Behaviour { }

	public class TextMesh : Component
	{
		public string text;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;

		public void Play() { Debug.Log(name + ": Animation.Play(" + clip?.name + ")"); }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The loop a host runs.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
		}

		// A new run: no objects, routines or saved values.
		public static void Reset()
		{
			objects.FindAll(o => true).ForEach(Object.Destroy);
			routines.Clear();
			PlayerPrefs.values.Clear();
			Time.time = 0;
			Application.loadedLevel = 0;
		}

		// One frame: Awake, Start and Update on the active objects, then the coroutines waiting before it.
		public static void Step(int frames = 1)
		{
			for (int frame = 0; frame < frames; frame++)
			{
				Routine[] waiting = routines.ToArray();
				Time.time += Time.deltaTime;
				List<Component> live = new List<Component>();
				objects.FindAll(o => o.activeSelf).ForEach(o => live.AddRange(o.components));
				live.ForEach(c => { if (c != null && awoken.Add(c)) Call(c, "Awake"); });
				live.ForEach(c => { if (Enabled(c) && started.Add(c)) Call(c, "Start"); });
				live.ForEach(c => { if (Enabled(c) && started.Contains(c)) Call(c, "Update"); });
				foreach (Routine routine in waiting)
				{
					if (routine.owner == null)
						routines.Remove(routine);
					else if (routine.owner.gameObject.activeSelf && Time.time >= routine.resumeAt)
						MoveOn(routine);
				}
			}
		}

		static bool Enabled(Component c) { return c != null && (!(c is Behaviour) || ((Behaviour)c).enabled); }

		internal static void Call(Component component, string method, object value = null)
		{
			MethodInfo m = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(component, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		// As in the engine, a coroutine runs at once up to its first yield.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			MoveOn(routine);
		}

		static void MoveOn(Routine routine)
		{
			if (!routine.steps.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
		}
	}
}
