// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which does not run
// here: only the members that the scripts call, plus Engine, the host's side (scenes registered by index, frames run
// by hand). Nothing is drawn; objects, lifecycle calls, Invoke, coroutines, scene loads and PlayerPrefs are real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object { public string name; }
	public class Texture : Object { }
	public class Sprite : Object { }
	public class Material : Object { public Texture mainTexture; }

	public struct Vector3 { public float x, y, z; }
	public struct Color { public float r, g, b, a; }

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	public static class Mathf { public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value; }
	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>Scaled game time since the start, advanced by Engine.Frame.</summary>
		public static float time { get; internal set; }
	}

	/// <summary>Saved ints, kept in memory; a missing key reads 0.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public class AsyncOperation
	{
		internal int scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	/// <summary>A new object starts off: the host wires it, then switches it on, as a loaded scene does.</summary>
	public class GameObject : Object
	{
		internal readonly List<Component> components = new();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			// UI graphics live on a RectTransform.
			if (component is UI.Graphic)
				transform = new RectTransform { gameObject = this, parent = transform.parent };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class => transform as T ?? components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				if (!value)
				{
					Engine.coroutines.RemoveAll(c => c.owner == behaviour);
					Engine.Call(behaviour, "OnDisable");
					continue;
				}
				if (!behaviour.awoken)
				{
					behaviour.awoken = true;
					Engine.Call(behaviour, "Awake");
				}
				Engine.Call(behaviour, "OnEnable");
			}
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
	}
	public class RectTransform : Transform { }
	public class Collider : Component { }

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		public static void print(object message) => Debug.Log(message);
		/// <summary>Calls the method after that much scaled time, even if the object was switched off meanwhile.</summary>
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		/// <summary>Runs the routine up to its first yield now, then one step a frame while the object is on.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.coroutines.Add((this, routine));
		}
	}

	/// <summary>The host's side: how each scene is built, and the frames.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new();
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new();
		internal static int? sceneToLoad;
		internal static AsyncOperation loading;
		static readonly Dictionary<int, Action> builders = new();

		/// <summary>The open scene's objects.</summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		public static void Register(int scene, Action build) => builders[scene] = build;

		/// <summary>One frame: a due scene load, then Start and Update, due Invokes and one coroutine step.</summary>
		public static void Frame(float deltaTime = 1 / 60f)
		{
			if (loading != null && loading.progress >= 0.9f)
			{
				sceneToLoad = loading.scene;
				loading.isDone = true;
				loading = null;
			}
			else if (loading != null)
				loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
			if (sceneToLoad is int scene)
			{
				sceneToLoad = null;
				objects.Clear();
				invokes.Clear();
				coroutines.Clear();
				builders[scene]();
			}
			Time.time += deltaTime * Time.timeScale;
			foreach (var behaviour in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
			{
				if (!behaviour.gameObject.activeInHierarchy)
					continue;
				if (!behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
				Call(behaviour, "Update");
			}
			foreach (var invoke in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(invoke);
				Call(invoke.owner, invoke.method);
			}
			foreach (var coroutine in coroutines.ToList())
				if (!coroutine.routine.MoveNext())
					coroutines.Remove(coroutine);
		}

		/// <summary>Runs the frames of that much time, 60 a second.</summary>
		public static void Run(float seconds)
		{
			for (var frames = (int)Math.Round(seconds * 60); frames > 0; frames--)
				Frame();
		}

		internal static void Call(MonoBehaviour behaviour, string method) =>
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.CreateDelegate<Action>(behaviour)();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene is swapped at the start of the next frame.</summary>
		public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
		/// <summary>Progress rises over a few frames to 0.9, then the scene loads.</summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loading = new AsyncOperation { scene = sceneBuildIndex };
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Component { public Color color = new Color { r = 1, g = 1, b = 1, a = 1 }; }
	public class Text : Graphic { public string text; }
	public class Image : Graphic
	{
		public float fillAmount = 1;
		public Sprite sprite;
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Only a using names this namespace (Unity Ads); nothing is called in it.</summary>
	public static class Advertisement { }
}
