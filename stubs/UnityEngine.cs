// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI), which can't be had here:
// the scene's objects and components, the frame loop with its messages, Invoke and coroutines, time,
// input, saved values and the application. It holds the members that the game's scripts call, and the
// Engine class through which the console host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(GameObject obj) => obj.Destroy();

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool isDestroyed { get; private set; }
		public bool activeInHierarchy => activeSelf && !isDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public bool CompareTag(string tag) => this.tag == tag;

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (!value)
				Engine.StopCoroutinesOfInactive();
		}

		/// <summary>Calls the method of that name, private too, on each script of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
				Engine.Message(script, methodName, value);
		}

		internal void Destroy()
		{
			isDestroyed = true;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Destroy();
			transform.parent = null;
			Engine.StopCoroutinesOfInactive();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Console.WriteLine(message);

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
	}

	/// <summary>The frame loop, run by the host; not part of the engine's own surface.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, float, int)>();
		static int frameCount;

		/// <summary>One frame: Awake and Start where due, FixedUpdate, Update, then due Invokes and coroutines.</summary>
		public static void Frame(float step)
		{
			frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			foreach (MonoBehaviour script in Scripts())
				if (!script.awoken && script.gameObject.activeInHierarchy)
				{
					script.awoken = true;
					Message(script, "Awake");
				}
			foreach (MonoBehaviour script in Scripts())
				if (!script.started && script.enabled && script.gameObject.activeInHierarchy)
				{
					script.started = true;
					Message(script, "Start");
				}
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour script in Scripts())
					if (script.started && script.enabled && script.gameObject.activeInHierarchy)
						Message(script, message);
			foreach (var invoke in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToArray())
			{
				invokes.Remove(invoke);
				if (!invoke.owner.gameObject.isDestroyed)
					Message(invoke.owner, invoke.method);
			}
			foreach (var coroutine in coroutines.Where(c => c.at <= Time.time && c.frame < frameCount).ToArray())
				if (coroutines.Remove(coroutine))
					Resume(coroutine.owner, coroutine.routine);
		}

		/// <summary>Runs frames of the given step for a span of time, and stops early after a frame in which
		/// a scene was asked for, so that the host can load it. Gives the seconds left.</summary>
		public static float Run(float seconds, float step)
		{
			for (int frames = (int)Math.Round(seconds / step); frames > 0; frames--)
			{
				Frame(step);
				if (Application.isLoadingLevel)
					return (frames - 1) * step;
			}
			return 0;
		}

		/// <summary>Destroys every object of the scene before the next one is built.</summary>
		public static void Unload()
		{
			foreach (GameObject o in objects)
				o.Destroy();
			objects.Clear();
			invokes.Clear();
		}

		/// <summary>Calls a script's method as the engine does: an exception is written out, and the game goes on.</summary>
		public static void Call(MonoBehaviour script, MethodInfo method, object[] args)
		{
			try
			{
				method.Invoke(script, args);
			}
			catch (TargetInvocationException e)
			{
				Log(script, method.Name, e.InnerException);
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
					coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frameCount));
			}
			catch (Exception e)
			{
				Log(owner, "coroutine", e);
			}
		}

		internal static void StopCoroutinesOfInactive() => coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);

		/// <summary>Calls the script's method of that name, private too, with the value where it takes one.</summary>
		internal static void Message(MonoBehaviour script, string name, object value = null)
		{
			MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				Call(script, method, method.GetParameters().Length == 1 ? new[] { value } : null);
		}

		static MonoBehaviour[] Scripts() => Object.FindObjectsOfType<MonoBehaviour>();

		static void Log(MonoBehaviour script, string where, Exception e) =>
			Console.WriteLine("Exception in " + script.GetType().Name + "." + where + ": " + e.Message);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		/// <summary>For the host: the key is down during the next frame.</summary>
		public static void Press(KeyCode key) => pressed.Add(key);

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		internal static void NextFrame()
		{
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}
	}

	/// <summary>Saved values, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) => ints[key] = value;

		public static void DeleteAll() => ints.Clear();
	}

	public static class Application
	{
		/// <summary>The scene last asked for; isLoadingLevel stays set until the host has loaded it.</summary>
		public static string loadedLevelName;
		public static bool isLoadingLevel;
		public static bool quitAsked;
		public static string openedURL;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			isLoadingLevel = true;
		}

		// There is no store or browser here: what was asked is written out and kept.
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			quitAsked = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Application.OpenURL " + url);
			openedURL = url;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>Angles in degrees, turned about z first, then x, then y.</summary>
		public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			float half = degrees * MathF.PI / 360;
			float sin = MathF.Sin(half);
			return new Quaternion(ax * sin, ay * sin, az * sin, MathF.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", x, y, z, w);
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider { }

	public class AudioSource : Behaviour
	{
		/// <summary>There is no sound device here; nothing is played.</summary>
		public void Play() { }
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => parameters[name] = value;
	}

	public class Sprite : Object { }

	public class RuntimeAnimatorController : Object { }

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public Sprite sprite;

		public float fillAmount
		{
			get => fill;
			set => fill = Math.Clamp(value, 0f, 1f);
		}
	}
}
