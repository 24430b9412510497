// A plain stand-in for the Unity engine (not Unity itself): Resources.Load over the folders named Resources under src/,
// and the assets it gives (blank sprites, text, named audio clips).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Sprite : Object
	{
		/// <summary>
		/// Always a 1 by 1 box centred on the origin in this stub, unlike Unity, where the size
		/// follows the sprite's rectangle and pixels per unit.
		/// </summary>
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(1, 1, 0)); } }
	}

	public class AudioClip : Object { }
	public class Font : Object { }
	public class Material : Object { }

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static Dictionary<string, List<string>> files;

		// The folder whose Resources folders are searched: the environment variable UNITY_SRC, else the src/
		// folder found above the running program.
		static string SourceRoot()
		{
			var env = Environment.GetEnvironmentVariable("UNITY_SRC");
			if (!string.IsNullOrEmpty(env)) { return env; }
			for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent) {
				var src = Path.Combine(dir.FullName, "src");
				if (Directory.Exists(src)) { return src; }
			}
			return Directory.GetCurrentDirectory();
		}

		static Dictionary<string, List<string>> Files()
		{
			if (files != null) { return files; }
			files = new Dictionary<string, List<string>>();
			foreach (var dir in Directory.GetDirectories(SourceRoot(), "Resources", SearchOption.AllDirectories)) {
				foreach (var file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories)) {
					var rel = Path.GetRelativePath(dir, file).Replace('\\', '/');
					var key = Path.ChangeExtension(rel, null).ToLowerInvariant();
					if (!files.ContainsKey(key)) { files[key] = new List<string>(); }
					files[key].Add(file);
				}
			}
			return files;
		}

		static Type KindOf(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant()) {
			case ".txt": case ".csv": case ".json": return typeof(TextAsset);
			case ".png": case ".jpg": return typeof(Sprite);
			case ".wav": case ".mp3": case ".ogg": return typeof(AudioClip);
			}
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			var key = path.ToLowerInvariant();
			if (registered.TryGetValue(key, out var obj) && systemTypeInstance.IsInstanceOfType(obj)) { return obj; }
			if (!Files().TryGetValue(key, out var candidates)) { return null; }
			foreach (var file in candidates) {
				var kind = KindOf(file);
				if (kind == null || !systemTypeInstance.IsAssignableFrom(kind)) { continue; }
				if (loaded.TryGetValue(file, out var asset)) { return asset; }
				asset = (Object)Activator.CreateInstance(kind);
				asset.name = Path.GetFileNameWithoutExtension(file);
				if (asset is TextAsset t) { t.text = File.ReadAllText(file); }
				loaded[file] = asset;
				return asset;
			}
			return null;
		}

		/// <summary>
		/// Builds a new empty object of the given type on each call, named after the path, unlike
		/// Unity, which looks up an existing built-in asset.
		/// </summary>
		public static Object GetBuiltinResource(Type type, string path)
		{
			var asset = (Object)Activator.CreateInstance(type);
			asset.name = Path.GetFileNameWithoutExtension(path);
			return asset;
		}
	}
}
