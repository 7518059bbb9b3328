// Stand-in for the Unity engine: the player loop that the host drives, scene loading, input, resources and logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	// What the host program calls to run the engine.
	public static class Host
	{
		public static TextWriter output = Console.Out;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> awaking = new List<MonoBehaviour>();
		internal static bool loading;
		internal static string pending;
		static int frame;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Print(string line) => output.WriteLine($"[{Time.time:0.00}] {line}");

		public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy);

		// Calls a message by name on one script; one that returns IEnumerator runs as a coroutine.
		public static void Send(MonoBehaviour target, string message, params object[] args)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method))
				methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Array.ConvertAll(args, a => a.GetType()), null);
			if (method == null) return;
			try
			{
				if (method.Invoke(target, args) is System.Collections.IEnumerator routine) target.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		// Sends a message to every script on the object.
		public static void Send(GameObject target, string message, params object[] args)
		{
			foreach (MonoBehaviour m in target.GetComponents<MonoBehaviour>()) Send(m, message, args);
		}

		// Destroys every object not kept by DontDestroyOnLoad, builds the scene and wakes its scripts.
		public static void Load(string scene)
		{
			if (!scenes.TryGetValue(scene, out Action build))
			{
				Print($"no scene {scene}");
				return;
			}
			Print($"scene {scene}");
			Destroy(o => !Root(o).persistent);
			loading = true;
			try { build(); }
			finally { loading = false; }
			MonoBehaviour[] woken = awaking.ToArray();
			awaking.Clear();
			foreach (MonoBehaviour m in woken)
				if (m.gameObject.inScene) Send(m, "Awake");
		}

		// Takes a registered object out of the scene: it gets no messages.
		internal static void Detach(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Detach(child.gameObject);
		}

		// Runs one frame of fixed length; true when it ended in a scene load.
		public static bool Frame()
		{
			Time.time = ++frame * Time.deltaTime;
			MonoBehaviour[] scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour m in scripts)
				if (m.live && !m.started)
				{
					m.started = true;
					Send(m, "Start");
				}
			foreach (MonoBehaviour m in scripts)
				if (m.live && m.started) Send(m, "Update");
			foreach (MonoBehaviour m in scripts)
				if (m.live) m.Tick();
			foreach (MonoBehaviour m in scripts)
				if (m.live && m.started) Send(m, "LateUpdate");
			GUI.Begin();
			foreach (MonoBehaviour m in scripts)
				if (m.live) Send(m, "OnGUI");
			GUI.End();
			Input.keys.Clear();
			if (pending == null) return false;
			string scene = pending;
			pending = null;
			Load(scene);
			return true;
		}

		public static void Wait(float seconds)
		{
			for (float end = Time.time + seconds - Time.deltaTime / 2; Time.time < end;) Frame();
		}

		// Clears the engine: every object, the clock, input and loaded assets.
		public static void Reset()
		{
			Destroy(o => true);
			frame = 0;
			Time.time = 0;
			pending = null;
			quit = false;
			Input.axes.Clear();
			Resources.assets.Clear();
		}

		static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);

		static void Destroy(Predicate<GameObject> which)
		{
			foreach (GameObject o in objects.FindAll(which))
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				objects.Remove(o);
			}
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

	public static class Application
	{
		public static string dataPath = Path.GetFullPath("Assets");
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		// The scene loads at the end of the frame.
		public static void LoadLevel(string name) => Host.pending = name;

		public static void Quit()
		{
			Host.Print("quit");
			Host.quit = true;
		}

		public static void OpenURL(string url) => Host.Print($"open {url}");
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print($"log {message}");
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Registers engine data, such as a prefab, under a path; a game object is taken out of the scene.
		public static void Add(string path, Object asset)
		{
			if (asset is GameObject go) Host.Detach(go);
			assets[path] = asset;
		}

		// Registered assets first, then files in the folders named Resources under Application.dataPath.
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (assets.TryGetValue(path, out Object asset)) return asset;
			string file = Directory.EnumerateDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories)
				.Select(d => Path.Combine(d, Path.GetDirectoryName(path)))
				.Where(Directory.Exists)
				.SelectMany(d => Directory.EnumerateFiles(d, Path.GetFileName(path) + ".*"))
				.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
			if (file == null) return null;
			string name = Path.GetFileName(path);
			if (systemTypeInstance == typeof(TextAsset)) asset = new TextAsset { name = name, text = File.ReadAllText(file) };
			else if (systemTypeInstance == typeof(Font)) asset = new Font { name = name, material = new Material { name = name } };
			else if (systemTypeInstance == typeof(AudioClip)) asset = new AudioClip { name = name, length = AudioClip.Length(file) };
			return assets[path] = asset;
		}
	}
}
