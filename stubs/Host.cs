// The host's part of the Unity player stand-in, for tests and the example: make objects by path with
// components, register scene builders and load scenes, feed input, run frames. Also hands the game's
// "__Internal" imports (the browser's openWindow) to the native stand-in library.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Host
{
	internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
	/// <summary>Scene names in build order (for LoadScene by index).</summary>
	public static readonly List<string> scene_names = new List<string>();
	/// <summary>Everything the game logged, in order.</summary>
	public static readonly List<string> log = new List<string>();
	/// <summary>Exceptions the game's scripts threw (the loop logs them and goes on, as Unity does).</summary>
	public static readonly List<Exception> exceptions = new List<Exception>();
	public static bool echo;
	/// <summary>The page address the game is served from (Application.absoluteURL).</summary>
	public static string page_url;
	/// <summary>Seconds one frame lasts.</summary>
	public static float frame_time = 0.02f;

	internal static void write(string s)
	{
		log.Add(s);
		if (echo) Console.WriteLine(s);
	}
	/// <summary>Runs a script's code; what it throws is logged and recorded, and the player goes on, as Unity does.</summary>
	internal static void run(Action a)
	{
		try { a(); }
		catch (Exception e)
		{
			e = e is TargetInvocationException t ? t.InnerException : e;
			Debug.LogException(e);
			exceptions.Add(e);
		}
	}

	[ModuleInitializer]
	internal static void init()
	{
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) resolve_internal(a);
		AppDomain.CurrentDomain.AssemblyLoad += (s, e) => resolve_internal(e.LoadedAssembly);
	}
	static void resolve_internal(Assembly a)
	{
		if (a.GetName().Name != "Assembly-CSharp") return;
		try { NativeLibrary.SetDllImportResolver(a, (name, asm, path) => name == "__Internal" ? native() : IntPtr.Zero); }
		catch (InvalidOperationException) { }
	}
	static IntPtr native() => NativeLibrary.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "libopenwindow.so"));

	[DllImport("libopenwindow.so", EntryPoint = "last_opened")]
	static extern IntPtr last_opened_native();
	/// <summary>The last address the browser's openWindow stand-in was asked to open.</summary>
	public static string opened_url => Marshal.PtrToStringUTF8(last_opened_native());

	/// <summary>Forgets every object, scene, tween, input and the time: a fresh player.</summary>
	public static void reset()
	{
		Engine.reset();
		Time.reset();
		Input.reset();
		LeanTween.reset();
		Physics2D.reset();
		SceneManager.reset();
		PlayerPrefs.forget();
		Resources.registered.Clear();
		builders.Clear(); scene_names.Clear(); log.Clear(); exceptions.Clear();
		AudioListener.volume = 1f;
		page_url = null;
	}

	/// <summary>Registers the builder of a scene: it makes the objects the scene's scripts look up.</summary>
	public static void scene(string name, Action build)
	{
		builders[name] = build;
		if (!scene_names.Contains(name)) scene_names.Add(name);
	}
	/// <summary>Loads a scene now, as the player does with the first one.</summary>
	public static void load(string name) => SceneManager.load_now(name);

	/// <summary>Finds or makes the object at a path ("Canvas/levelky/levs"), inactive ones too, and adds
	/// the components. Under a RectTransform, or with one asked for, the object gets a RectTransform.</summary>
	public static GameObject make(string path, params Type[] components)
	{
		Transform at = null;
		string[] parts = path.Split('/');
		for (int i = 0; i < parts.Length; i++)
		{
			Transform found = at == null
				? Engine.all_objects().FirstOrDefault(o => o.name == parts[i] && o.transform.parent == null)?.transform
				: at.Find(parts[i]);
			if (found == null)
			{
				bool rect = at is RectTransform || (i == parts.Length - 1 && components.Any(t => t == typeof(RectTransform) || t == typeof(Canvas)));
				var made = new GameObject(parts[i], rect);
				if (at != null) made.transform.SetParent(at, false);
				found = made.transform;
			}
			at = found;
		}
		GameObject g = at.gameObject;
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}
	/// <summary>Makes a prefab: an object outside the scene that Instantiate and Resources.Load copy.</summary>
	public static GameObject asset(string name, params Type[] components)
	{
		var g = new GameObject(name, components.Contains(typeof(RectTransform)));
		g.asset = true;
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}
	/// <summary>Registers what Resources.Load returns for a path.</summary>
	public static void resource(string path, UnityEngine.Object o) => Resources.registered[path] = o;

	// --- input ---
	public static void press(KeyCode k) => Input.set_key(k, true);
	public static void release(KeyCode k) => Input.set_key(k, false);
	/// <summary>Presses a key for one frame.</summary>
	public static void tap(KeyCode k) { press(k); frames(1); release(k); frames(1); }
	public static void touch(int finger, Vector2 screen, TouchPhase phase) => Input.set_touch(finger, screen, phase);
	/// <summary>Where a world point is on the screen of the main camera.</summary>
	public static Vector2 screen_of(Vector3 world) => Camera.main.WorldToScreenPoint(world);

	/// <summary>Sends a pointer event (enter, exit, down, click) to an object, as the UI's event system does.</summary>
	public static void pointer(GameObject g, string what)
	{
		var e = new PointerEventData();
		switch (what)
		{
			case "enter": ExecuteEvents.ExecuteHierarchy<IPointerEnterHandler>(g, e, (h, d) => h.OnPointerEnter(d)); break;
			case "exit": ExecuteEvents.ExecuteHierarchy<IPointerExitHandler>(g, e, (h, d) => h.OnPointerExit(d)); break;
			case "down": ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(g, e, (h, d) => h.OnPointerDown(d)); break;
			case "click": ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(g, e, (h, d) => h.OnPointerClick(d)); break;
			default: throw new ArgumentException(what);
		}
	}
	/// <summary>A click as the player makes it: enter, down, click.</summary>
	public static void click(GameObject g) { pointer(g, "enter"); pointer(g, "down"); pointer(g, "click"); }

	// --- the loop ---
	public static void frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.frame(frame_time);
	}
	public static void seconds(float t) => frames(Math.Max(1, (int)Math.Ceiling(t / frame_time - 1e-4)));
	/// <summary>Runs frames until the condition holds or the time is up; true if it held.</summary>
	public static bool until(Func<bool> done, float max_seconds = 30f)
	{
		for (float t = 0; t < max_seconds; t += frame_time)
		{
			if (done()) return true;
			frames(1);
		}
		return done();
	}
}
