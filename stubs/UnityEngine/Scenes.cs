// Stand-in for scenes, PlayerPrefs and Resources. Scenes are not files: the host registers a builder for
// each scene name (Host.scene) that makes the objects the scripts look up. PlayerPrefs live in a file
// (path from the PLAYERPREFS_FILE setting) so progress outlives a run. Resources.Load returns what the
// host registered, else a blank placeholder of the asked type and name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public event Action<AsyncOperation> completed;

		/// <summary>Loading takes a few frames; the scene waits at 0.9 until activation is allowed.</summary>
		internal void advance()
		{
			if (isDone) return;
			progress = Math.Min(0.9f, progress + 0.3f);
			if (progress >= 0.9f && allowSceneActivation)
			{
				Engine.pending_async = null;
				SceneManager.load_now(scene);
				progress = 1f; isDone = true;
				completed?.Invoke(this);
			}
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static PlayerPrefs() => AppDomain.CurrentDomain.ProcessExit += (s, e) => Save(); // as Unity saves when the player quits
		/// <summary>The file that holds the prefs: PLAYERPREFS_FILE, else playerprefs.txt in the temp folder.</summary>
		public static string file => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Path.GetTempPath(), "riorex_playerprefs.txt");

		static Dictionary<string, string> all()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int i = line.IndexOf('=');
					if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
				}
			return values;
		}
		internal static void forget() => values = null;

		public static void SetInt(string k, int v) => all()[k] = "i" + v.ToString(CultureInfo.InvariantCulture);
		public static void SetFloat(string k, float v) => all()[k] = "f" + v.ToString("R", CultureInfo.InvariantCulture);
		public static void SetString(string k, string v) => all()[k] = "s" + v;
		public static int GetInt(string k, int d = 0) => all().TryGetValue(k, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : d;
		public static float GetFloat(string k, float d = 0f) => all().TryGetValue(k, out string v) && v[0] == 'f' ? float.Parse(v.Substring(1), CultureInfo.InvariantCulture) : d;
		public static string GetString(string k, string d = "") => all().TryGetValue(k, out string v) && v[0] == 's' ? v.Substring(1) : d;
		public static bool HasKey(string k) => all().ContainsKey(k);
		public static void DeleteAll() => all().Clear();
		public static void Save()
		{
			string dir = Path.GetDirectoryName(file);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllLines(file, all().Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path, Type type)
		{
			if (registered.TryGetValue(path, out Object o) && o != null && type.IsInstanceOfType(o)) return o;
			if (type == typeof(GameObject))
			{
				// a blank placeholder prefab: a sprite kept out of the scene
				GameObject g = Host.asset(path.Split('/').Last(), typeof(SpriteRenderer));
				registered[path] = g;
				return g;
			}
			Object blank = type == typeof(Object) ? null : (Object)Activator.CreateInstance(type);
			if (blank != null) { blank.name = path.Split('/').Last(); registered.TryAdd(path, blank); } // one asset per path
			return blank;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		static Scene active;
		public static Scene GetActiveScene() => active;
		public static void LoadScene(string name) => Engine.pending_scene = name;
		public static void LoadScene(string name, LoadSceneMode mode) => LoadScene(name);
		public static void LoadScene(int index) => LoadScene(Host.scene_names.ElementAtOrDefault(index) ?? "");
		public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(name, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
		{
			var op = new AsyncOperation { scene = name };
			Engine.pending_async = op;
			return op;
		}
		public static AsyncOperation LoadSceneAsync(int index) => LoadSceneAsync(Host.scene_names.ElementAtOrDefault(index) ?? "");

		/// <summary>Replaces the objects of the scene with those its builder makes.</summary>
		internal static void load_now(string name)
		{
			if (!Host.builders.TryGetValue(name, out Action build))
			{
				Debug.Log("error: no scene " + name + " is registered with the host");
				return;
			}
			Engine.clear_scene();
			active = new Scene { name = name, buildIndex = Host.scene_names.IndexOf(name) };
			Time.level_start = Time.time;
			Host.write("scene loaded: " + name);
			Engine.begin_batch();
			try { build(); } finally { Engine.end_batch(); }
		}
		internal static void reset() => active = default;
	}
}
