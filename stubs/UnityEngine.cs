// Stand-in for the Unity engine, the host of the game's scripts: a plain in-process scene that runs them.
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { None, Space }

	public enum SystemLanguage { English, Korean, Japanese, French, German }

	public enum FontStyle { Normal }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1f, 0f, 0f, 1f);
	}

	public class GameObject
	{
		public static List<GameObject> scene = new List<GameObject>();
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// Only an exact name matches here, unlike Unity, where a name with slashes is followed as
		/// a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => scene.Find(o => o.name == name && o.activeInHierarchy);

		/// <summary>
		/// A tag that matches nothing gives null in this stub, unlike Unity, which throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) => scene.Find(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Returns nothing, unlike Unity, which returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, body = routine });

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.clock + time));

		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Only prints the trigger name, unlike Unity, which sets the trigger on the animator's
		/// controller.
		/// </summary>
		public void SetTrigger(string name) => Console.WriteLine($"{gameObject.name} animator: {name}");
	}

	public class Animation : Behaviour
	{
		public void Play(string animation) => Console.WriteLine($"{gameObject.name} animation: {animation}");
	}

	public class Light : Behaviour { }

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone;
		public float progress;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time;
	}

	public static class Application
	{
		public static int targetFrameRate;

		public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
		{
			"ko" => SystemLanguage.Korean,
			"ja" => SystemLanguage.Japanese,
			"fr" => SystemLanguage.French,
			"de" => SystemLanguage.German,
			_ => SystemLanguage.English
		};

		/// <summary>
		/// Nothing loads over several frames: at the end of the next Frame every object, routine
		/// and pending Invoke is dropped, and the operation is marked done at once, unlike Unity,
		/// which reports progress over several frames.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.level = name;
			return Engine.loading = new AsyncOperation();
		}

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			Console.WriteLine($"resolution {width}x{height}");
		}
	}

	public static class QualitySettings
	{
		static int level;

		public static int GetQualityLevel() => level;

		/// <summary>
		/// Ignores applyExpensiveChanges.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = index;
			Console.WriteLine("quality level " + index);
		}
	}

	public static class Input
	{
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	/// <summary>
	/// Values are kept only in memory, unlike Unity, which writes them to disk.
	/// </summary>
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, object> data = new SortedDictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => data[key] = value;
		public static float GetFloat(string key, float defaultValue = 0f) => data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static void SetFloat(string key, float value) => data[key] = value;
		public static void DeleteAll() => data.Clear();
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("log: " + message);
		public static bool isDebugBuild;
	}

	public static class Engine
	{
		public class Routine { public MonoBehaviour owner; public IEnumerator body; public double wakeAt; public int frame; }

		public static Action<string> loadLevel;
		public static bool quit;
		public static int frame;
		internal static double clock;
		internal static string level;
		internal static AsyncOperation loading;
		internal static List<Routine> routines = new List<Routine>();
		internal static List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();

		public static object Call(Component target, string method) =>
			target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes)?.Invoke(target, null);

		public static void Try(Action action)
		{
			try { action(); }
			catch (Exception e) { Console.WriteLine($"exception: {e.GetBaseException().GetType().Name}: {e.GetBaseException().Message}"); }
		}

		/// <summary>
		/// Awake and Start run once, for the scripts present at this moment, even on inactive
		/// objects and disabled scripts. Unity skips Awake and Start on inactive objects and Start
		/// on disabled scripts, and it also starts scripts added later.
		/// </summary>
		public static void Begin()
		{
			var scripts = GameObject.scene.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			foreach (var b in scripts) Try(() => Call(b, "Awake"));
			foreach (var b in scripts) Try(() => Call(b, "Start"));
		}

		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			foreach (var b in GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
				if (b.enabled) Try(() => Call(b, "Update"));
			foreach (var i in invokes.Where(i => i.time <= clock + 1e-6).ToList())
			{
				invokes.Remove(i);
				Try(() => Call(i.owner, i.method));
			}
			foreach (var r in routines.Where(r => r.frame <= frame && r.wakeAt <= clock + 1e-6).ToList()) Step(r);
			if (level != null) Load();
		}

		internal static void Step(Routine r)
		{
			routines.Remove(r);
			bool more = false;
			Try(() => more = r.body.MoveNext());
			if (!more) return;
			r.frame = frame + 1;
			r.wakeAt = clock + (r.body.Current is WaitForSeconds w ? w.seconds : 0f);
			routines.Add(r);
		}

		static void Load()
		{
			string name = level;
			level = null;
			GameObject.scene.Clear();
			routines.Clear();
			invokes.Clear();
			loading.isDone = true;
			loading.progress = 1f;
			loadLevel?.Invoke(name);
		}
	}
}
