// A plain stand-in for the Unity engine (not Unity itself): the frame loop, scenes, input and saved settings,
// with the small driver (Engine) that a host uses to register scenes, press keys and run frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static string pendingScene;

		public static readonly List<Exception> errors = new List<Exception>();
		public static Action<string> sceneLoaded = name => { };
		public static string activeScene { get; private set; }

		public static IEnumerable<GameObject> rootObjects
		{
			get { return objects.Where(o => o.transform.parent == null).ToArray(); }
		}

		internal static void ReportError(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine("Exception: " + e);
		}

		public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }

		// Keeps obj out of the scene as an asset that Resources.Load returns under path.
		public static void RegisterResource(string path, Object obj)
		{
			if (obj is GameObject go) {
				objects.Remove(go);
				foreach (var t in Descendants(go.transform)) { objects.Remove(t.gameObject); }
			}
			Resources.registered[path.ToLowerInvariant()] = obj;
		}

		static IEnumerable<Transform> Descendants(Transform t)
		{
			for (int i = 0; i < t.childCount; i++) {
				yield return t.GetChild(i);
				foreach (var d in Descendants(t.GetChild(i))) { yield return d; }
			}
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		// Destroys every root object not kept by DontDestroyOnLoad and builds the named scene.
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (var root in rootObjects) {
				if (!root.kept) { Object.Destroy(root); }
			}
			activeScene = name;
			sceneLoaded(name);
			if (sceneBuilders.TryGetValue(name, out var builder)) { builder(); }
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down && Input.held.Add(key)) { Input.down.Add(key); }
			if (!down && Input.held.Remove(key)) { Input.up.Add(key); }
		}

		// One frame of 1/60 s: Start, the host's input (such as a click), Update, due Invokes, then a requested scene load.
		public static void Frame(Action input = null)
		{
			Time.time += Time.deltaTime;
			var behaviours = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray()) {
				if (!go.activeInHierarchy) { continue; }
				foreach (var c in go.components.ToArray()) {
					if (c is MonoBehaviour mb && mb.enabled && mb.awoken) { behaviours.Add(mb); }
				}
			}
			foreach (var mb in behaviours) {
				if (!mb.started && Runs(mb)) { mb.started = true; mb.Call("Start"); }
			}
			input?.Invoke();
			foreach (var mb in behaviours) {
				if (mb.started && Runs(mb)) { mb.Call("Update"); }
			}
			foreach (var inv in invokes.Where(i => i.due <= Time.time + 0.0001f).OrderBy(i => i.due).ToArray()) {
				invokes.Remove(inv);
				if (!inv.target.destroyed) { inv.target.Call(inv.method); }
			}
			if (pendingScene != null) { LoadScene(pendingScene); }
			Input.down.Clear();
			Input.up.Clear();
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60);
			for (int i = 0; i < frames; i++) { Frame(); }
		}

		// Clears the scene, kept objects included, with pending invokes, keys and errors.
		public static void Reset()
		{
			foreach (var root in rootObjects) { Object.Destroy(root); }
			invokes.Clear();
			errors.Clear();
			pendingScene = null;
			Input.held.Clear();
			Input.down.Clear();
			Input.up.Clear();
		}
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static float GetAxis(string axisName) { return 0f; }
	}

	// Ints kept in the file that the environment variable PLAYERPREFS_PATH names.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath
		{
			get {
				var path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				if (!string.IsNullOrEmpty(path)) { return path; }
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-playerprefs");
			}
		}

		static Dictionary<string, int> Values
		{
			get {
				if (values != null) { return values; }
				values = new Dictionary<string, int>();
				if (File.Exists(FilePath)) {
					foreach (var line in File.ReadAllLines(FilePath)) {
						int eq = line.LastIndexOf('=');
						if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) { values[line.Substring(0, eq)] = v; }
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save() { File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "=" + kv.Value)); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Loads at the end of the frame, as Unity does.
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
