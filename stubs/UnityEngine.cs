// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement and
// UnityEngine.Advertisements): not the engine, only what lets the menu scripts run. Objects,
// components and scenes by build index or name; no rendering, physics or animation. Engine is the
// host's handle on it: the build order, the scene builder, the frame step and the keys held.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape }
	public enum RuntimePlatform { Android }

	public class Object
	{
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();

		public static T FindObjectOfType<T>() where T : Object => Engine.Active.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;
	}

	public class GameObject : Object
	{
		public string name;
		public bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// Creates the component even when its constructor is private, as Unity does.
		public T AddComponent<T>() where T : Component
		{
			var component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) => Engine.Active.FirstOrDefault(o => o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Runs to the first yield now; Engine.Frame steps it from then on.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.routines.Add((this, routine));
		}
	}

	public class Transform : Component
	{
		Transform mParent;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get => mParent;
			set { mParent = value; value.children.Add(this); }
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value + -parent.position;
		}

		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b + -a) * Math.Clamp(t, 0f, 1f);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity => new Quaternion { w = 1 };

		// Rotates v: v + 2w(u x v) + 2u x (u x v), u being the vector part.
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z), t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public class Sprite : Object { }

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => timeScale / 60;
	}

	public class WaitForSeconds
	{
		internal float left;
		public WaitForSeconds(float seconds) { left = seconds; }
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		internal string scene;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.Held.Contains(key);
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetString(string key, string value) => prefs[key] = value;
	}

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
		public static AsyncOperation LoadLevelAsync(int index) => Engine.loading = new AsyncOperation { scene = Engine.Scenes[index] };
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		public static void Quit() { Console.WriteLine("Quit"); Engine.Quit = true; }
	}

	public class WWW
	{
		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}

	/// <summary>
	/// Not Unity's: the host's handle on this stand-in.
	/// </summary>
	public static class Engine
	{
		public static string[] Scenes = { };
		public static Action<string> Build;
		public static string Scene { get; private set; }
		public static bool Quit { get; internal set; }
		public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static string pending;
		internal static AsyncOperation loading;

		public static List<GameObject> Active => objects.Where(o => o.activeInHierarchy).ToList();

		/// <summary>
		/// A new run: no objects, no PlayerPrefs, billing unpaid.
		/// </summary>
		public static void Reset()
		{
			objects.ToList().ForEach(Destroy);
			PlayerPrefs.prefs.Clear();
			routines.Clear();
			Held.Clear();
			pending = Scene = null;
			loading = null;
			Quit = false;
			Time.timeScale = 1;
			Billing.paid = false;
		}

		/// <summary>
		/// One frame: Start once, then Update, on the scripts of active objects; then the
		/// coroutines. A scene load asked for takes effect at its end: true when one did.
		/// </summary>
		public static bool Frame()
		{
			foreach (var script in Scripts().Where(s => !s.started))
			{
				script.started = true;
				Call(script, "Start");
			}
			foreach (var script in Scripts())
				Call(script, "Update");
			foreach (var r in routines.ToList())
				if (r.owner.destroyed || Ready(r.routine.Current) && !r.routine.MoveNext())
					routines.Remove(r);
			// An async load holds at 0.9, as Unity's does, for a frame before it activates.
			if (loading != null && pending == null)
			{
				if (loading.progress < 0.9f)
					loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
				else
					pending = loading.scene;
			}
			if (pending == null)
				return false;
			objects.Where(o => !Kept(o)).ToList().ForEach(Destroy);
			if (loading != null)
			{
				loading.progress = 1;
				loading.isDone = true;
				loading = null;
			}
			Scene = pending;
			pending = null;
			Build?.Invoke(Scene);
			return true;
		}

		static List<MonoBehaviour> Scripts() => Active.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.enabled).ToList();

		static void Call(MonoBehaviour script, string method) =>
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);

		static bool Ready(object wait) => wait switch
		{
			WaitForSeconds w => (w.left -= Time.deltaTime) <= 0,
			AsyncOperation a => a.isDone,
			_ => true,
		};

		static bool Kept(GameObject o) => o.kept || o.transform.parent != null && Kept(o.transform.parent.gameObject);

		static void Destroy(GameObject o)
		{
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
			objects.Remove(o);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => LoadScene(Engine.Scenes[sceneBuildIndex]);
		public static void LoadScene(string sceneName) => Engine.pending = sceneName;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour { }
}

// Empty but for this type, so that the namespace exists for the scripts that name it.
namespace UnityEngine.Advertisements
{
	class Namespace { }
}
