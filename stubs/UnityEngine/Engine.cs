// Stand-in for the Unity player's loop: the registry of live objects, the messages (Awake, OnEnable,
// Start, FixedUpdate, physics, Update, coroutines, LateUpdate), Destroy at the end of the frame
// and scene changes. Tests and the example drive it through Host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(Object o, float at)> doomed = new List<(Object, float)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int batching;
		static readonly List<Component> batched = new List<Component>();
		internal static string pending_scene;
		internal static AsyncOperation pending_async;

		internal static IEnumerable<GameObject> all_objects() => objects.ToArray();
		internal static void register(GameObject g) => objects.Add(g);

		internal static IEnumerable<MonoBehaviour> behaviours() =>
			objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>();

		/// <summary>Finds a message method on a type or its bases, public or not; argc -1 takes any count.</summary>
		internal static MethodInfo method(Type t, string name, int argc)
		{
			if (methods.TryGetValue((t, name, argc), out MethodInfo m)) return m;
			for (Type x = t; x != null && m == null && x != typeof(MonoBehaviour); x = x.BaseType)
				m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(i => i.Name == name && (argc < 0 || i.GetParameters().Length == argc));
			return methods[(t, name, argc)] = m;
		}

		/// <summary>Calls a message on one behaviour; a method that returns IEnumerator starts as a coroutine.</summary>
		internal static bool call(MonoBehaviour b, string name, object arg = null, bool has_arg = false)
		{
			MethodInfo m = (has_arg ? method(b.GetType(), name, 1) : null) ?? method(b.GetType(), name, 0) ?? method(b.GetType(), name, 1);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
			Host.run(() => { if (m.Invoke(b, args) is System.Collections.IEnumerator e) b.StartCoroutine(e); });
			return true;
		}

		internal static void send(GameObject g, string name, object arg, bool has_arg)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				if (!b.destroyed) call(b, name, arg, has_arg);
		}

		internal static void begin_batch() => batching++;
		internal static void end_batch()
		{
			if (--batching > 0) return;
			Component[] list = batched.Distinct().ToArray();
			batched.Clear();
			foreach (Component c in list) awake(c);
		}

		internal static void component_added(Component c)
		{
			if (batching > 0) batched.Add(c); else awake(c);
		}

		static void awake(Component c)
		{
			if (c is MonoBehaviour b && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				if (!b.awoken) { b.awoken = true; call(b, "Awake"); }
				if (b.enabled && !b.destroyed) call(b, "OnEnable");
			}
		}

		internal static void hierarchy_activation(GameObject g, bool activated)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				if (activated)
				{
					if (batching > 0) { batched.Add(b); continue; }
					if (!b.awoken) { b.awoken = true; call(b, "Awake"); }
					if (b.enabled) call(b, "OnEnable");
				}
				else
				{
					if (b.enabled && b.awoken) call(b, "OnDisable");
					b.StopAllCoroutines();
				}
			}
			foreach (Transform t in g.transform.children.ToArray())
				if (t.gameObject.active_self) hierarchy_activation(t.gameObject, activated);
		}

		internal static void reparented(GameObject g, bool was_active)
		{
			if (g.activeInHierarchy != was_active) hierarchy_activation(g, !was_active);
		}

		internal static void enabled_changed(Behaviour b)
		{
			if (!(b is MonoBehaviour m)) return;
			if (m.enabled)
			{
				if (!m.awoken) { m.awoken = true; call(m, "Awake"); }
				call(m, "OnEnable");
			}
			else if (m.awoken) call(m, "OnDisable");
		}

		internal static void destroy_later(Object o, float t)
		{
			if (!doomed.Any(d => ReferenceEquals(d.o, o))) doomed.Add((o, Time.time + t));
		}

		internal static void destroy_now(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy) hierarchy_activation(g, false);
				destroy_tree(g);
				g.transform.parent_tr?.children.Remove(g.transform);
				g.transform.parent_tr = null;
			}
			else if (o is Component c)
			{
				if (c is Transform) { destroy_now(c.gameObject); return; }
				if (c is MonoBehaviour b && b.awoken)
				{
					if (b.isActiveAndEnabled) call(b, "OnDisable");
					call(b, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		static void destroy_tree(GameObject g)
		{
			foreach (Transform t in g.transform.children.ToArray()) destroy_tree(t.gameObject);
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				if (b.awoken) call(b, "OnDestroy");
			foreach (Component c in g.components) c.destroyed = true;
			g.destroyed = true;
			objects.Remove(g);
		}

		/// <summary>One frame of the player loop, dt seconds of real time.</summary>
		internal static void frame(float dt)
		{
			Time.begin_frame(dt);
			foreach (MonoBehaviour b in behaviours())
				if (!b.started && !b.destroyed && b.isActiveAndEnabled) { b.started = true; call(b, "Start"); }
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				Time.begin_fixed();
				foreach (MonoBehaviour b in behaviours()) if (b.started && !b.destroyed && b.isActiveAndEnabled) call(b, "FixedUpdate");
				Physics2D.step(Time.fixedDeltaTime);
				Time.end_fixed();
			}
			foreach (MonoBehaviour b in behaviours()) if (b.started && !b.destroyed && b.isActiveAndEnabled) call(b, "Update");
			foreach (MonoBehaviour b in behaviours())
			{
				if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
				foreach (Coroutine c in b.coroutines.ToArray())
				{
					if (b.destroyed || !b.gameObject.activeInHierarchy) break;
					Host.run(c.step);
					if (c.done) b.coroutines.Remove(c);
				}
			}
			LeanTween.update();
			foreach (MonoBehaviour b in behaviours()) if (b.started && !b.destroyed && b.isActiveAndEnabled) call(b, "LateUpdate");
			Animator.advance_all();
			AudioSource.advance_all();
			foreach (var d in doomed.ToArray())
				if (d.at <= Time.time + 1e-5f) { doomed.Remove(d); destroy_now(d.o); }
			if (pending_async != null) pending_async.advance();
			if (pending_scene != null) { string s = pending_scene; pending_scene = null; SceneManager.load_now(s); }
			Input.end_frame();
		}

		/// <summary>Destroys every object of the scene.</summary>
		internal static void clear_scene()
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent_tr is null && !g.asset && !g.destroyed) destroy_now(g);
			doomed.Clear();
		}

		internal static void reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent_tr is null) destroy_now(g);
			objects.Clear(); doomed.Clear(); batched.Clear(); batching = 0;
			pending_scene = null; pending_async = null;
		}
	}

	public static class Time
	{
		static float scaled_time, fixed_time, delta;
		static bool in_fixed;
		internal static float level_start;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333f;
		public static int frameCount { get; private set; }
		public static float time => in_fixed ? fixed_time : scaled_time;
		/// <summary>
		/// Inside FixedUpdate and the physics step, deltaTime here is fixedDeltaTime times
		/// timeScale, e.g. 0.01 at timeScale 0.5, while Unity gives fixedDeltaTime itself there;
		/// the steps still come every 0.02 s of scaled time, as fixed_time grows by the unscaled
		/// fixedDeltaTime.
		/// </summary>
		public static float deltaTime => in_fixed ? fixedDeltaTime * timeScale : delta;
		public static float fixedTime => fixed_time;
		public static float timeSinceLevelLoad => scaled_time - level_start;

		internal static void begin_frame(float dt)
		{
			frameCount++;
			delta = Math.Min(dt, maximumDeltaTime) * timeScale;
			scaled_time += delta;
		}
		internal static void begin_fixed() { fixed_time += fixedDeltaTime; in_fixed = true; }
		internal static void end_fixed() { in_fixed = false; }
		internal static void reset() { scaled_time = fixed_time = delta = level_start = 0; frameCount = 0; timeScale = 1; in_fixed = false; }
	}

	public static class Debug
	{
		public static void Log(object message) => Host.write(message?.ToString());
		public static void LogException(Exception e) => Host.write("exception: " + e);
	}

	public static class Application
	{
		/// <summary>The page address the game runs on; the host sets it (Host.page_url).</summary>
		public static string absoluteURL => Host.page_url ?? "";
		public static bool isPlaying => true;
		/// <summary>
		/// Logs a line and saves PlayerPrefs but the loop goes on, unlike Unity's player, which
		/// shuts down.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); PlayerPrefs.Save(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, writable fields of 1280 by 720 unless a caller assigns them, unlike Unity, whose
		/// read-only properties report the actual window size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public enum CursorMode { Auto, ForceSoftware }
	public static class Cursor
	{
		public static Texture2D current;
		public static bool visible = true;
		/// <summary>
		/// Only records the texture in current; hotspot and mode are ignored and nothing is drawn,
		/// unlike Unity, which replaces the visible cursor.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) => current = texture;
	}
}
