// Stand-in for the Unity engine: only the members the scripts call, and what a host needs to run
// them frame by frame. It draws nothing; the host reads the objects' state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static double time;
		internal static int frame;

		/// <summary>
		/// Runs one frame: each Start once, then FixedUpdate, Update and the due coroutines.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			frame++;
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			// FixedUpdate runs once per frame here, unlike Unity, which runs it on a fixed
			// timestep, zero or more times per frame.
			behaviours.ForEach(b => b.Call("FixedUpdate"));
			behaviours.ForEach(b => b.Call("Update"));
			behaviours.ForEach(b => b.Resume());
			Input.lastKeys = new HashSet<string>(Input.keys);
		}
	}

	public class GameObject
	{
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// This only sets the flag, so hidden objects keep their Update calls and coroutines in
		/// this stub, unlike Unity, which stops both.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		/// <summary>
		/// includeInactive is ignored and hidden children are always included, unlike Unity, which
		/// skips them unless it is true.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive) =>
			gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>(includeInactive))).ToArray();
	}

	public class Transform : Component
	{
		public Vector3 position;
		internal List<Transform> children = new List<Transform>();

		public void SetParent(Transform parent) => parent.children.Add(this);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		private List<(IEnumerator routine, double at, int frame)> routines = new List<(IEnumerator, double, int)>();

		internal object Call(string method) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
				routines.Add((routine, Engine.time + wait, Engine.frame));
			}
		}

		public void StartCoroutine(string methodName) =>
			StartCoroutine((IEnumerator)Call(methodName));

		public void StopAllCoroutines() => routines.Clear();

		internal void Resume()
		{
			foreach (var due in routines.Where(r => r.frame < Engine.frame && r.at <= Engine.time).ToList())
			{
				routines.Remove(due);
				StartCoroutine(due.routine);
			}
		}
	}

	public class Camera : Component
	{
		public static Camera main;
		public float orthographicSize;

		/// <summary>
		/// The last camera built becomes main, unlike Unity, where main is the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public Camera() => main = this;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Texture { }

	public class MovieTexture : Texture
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color red => new Color(1, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
	}

	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public record WaitForSeconds(float seconds);

	public enum KeyCode { Return, KeypadEnter }

	public static class Input
	{
		/// <summary>
		/// Key names held in this frame, as the host sets them: "left", "return", "keypadenter".
		/// </summary>
		public static HashSet<string> keys = new HashSet<string>();
		internal static HashSet<string> lastKeys = new HashSet<string>();

		public static bool GetKey(string name) => keys.Contains(name);

		public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLower());

		public static bool GetKeyDown(string name) => keys.Contains(name) && !lastKeys.Contains(name);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int height;
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name) => loadedLevelName = name;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public int fontSize;
	}
}
