// Stand-in for the LeanTween asset: tweens that really run over the frames (delay, ease, on-update,
// on-complete, cancel, ids) for alpha, colour, move, scale, rotate, value and delayedCall. Own code,
// written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds six ease types, and eased handles only these; the LeanTween asset's enum has many more,
/// such as easeInOutQuad and easeOutBounce.
/// </summary>
public enum LeanTweenType
{
	linear, easeInQuad, easeOutSine, easeOutExpo, easeOutCirc, easeOutElastic
}

public class LTDescr
{
	static int next_id;
	public int id { get; } = ++next_id;
	internal GameObject target;
	internal float time, delay, passed;
	internal bool started, done, destroy_on_complete;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action start;
	internal Action<float> apply;
	internal Action<float> on_float;
	internal Action<Vector2> on_vector2;
	internal Action<Vector3> on_vector3;
	internal Action<Color> on_color;
	internal Action on_complete;
	internal Action<object> on_complete_param;
	internal object on_complete_value;

	public LTDescr setDelay(float d) { delay = d; return this; }
	public LTDescr setEase(LeanTweenType e) { ease = e; return this; }
	public LTDescr setEaseOutSine() => setEase(LeanTweenType.easeOutSine);
	public LTDescr setEaseOutExpo() => setEase(LeanTweenType.easeOutExpo);
	public LTDescr setEaseOutElastic() => setEase(LeanTweenType.easeOutElastic);
	public LTDescr setOnComplete(Action a) { on_complete = a; return this; }
	public LTDescr setOnComplete(Action<object> a, object value) { on_complete_param = a; on_complete_value = value; return this; }
	public LTDescr setOnUpdate(Action<float> a) { on_float = a; return this; }
	public LTDescr setOnUpdate(Action<Vector2> a) { on_vector2 = a; return this; }
	public LTDescr setOnUpdate(Action<Vector3> a) { on_vector3 = a; return this; }
	public LTDescr setOnUpdate(Action<Color> a) { on_color = a; return this; }
	public LTDescr setDestroyOnComplete(bool b) { destroy_on_complete = b; return this; }

	internal static float eased(LeanTweenType e, float t)
	{
		switch (e)
		{
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
			case LeanTweenType.easeOutExpo: return t == 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			case LeanTweenType.easeOutCirc: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
			case LeanTweenType.easeOutElastic: return t == 0 || t == 1 ? t : Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * (2 * Mathf.PI / 3)) + 1;
			default: return t;
		}
	}

	/// <summary>Advances the tween; true once it has finished.</summary>
	internal bool update(float dt)
	{
		if (done) return true;
		if (!ReferenceEquals(target, null) && target == null) return done = true;
		if (delay > 0) { delay -= dt; if (delay > 0) return false; dt = -delay; delay = 0; }
		if (!started) { started = true; start?.Invoke(); }
		passed += dt;
		float t = time <= 0 ? 1f : Mathf.Clamp01(passed / time);
		apply?.Invoke(eased(ease, t));
		if (t < 1f) return false;
		done = true;
		on_complete?.Invoke();
		on_complete_param?.Invoke(on_complete_value);
		if (destroy_on_complete && target != null) UnityEngine.Object.Destroy(target);
		return true;
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	/// <summary>Runs every tween one frame on; the engine stand-in calls it after Update.</summary>
	internal static void update()
	{
		foreach (LTDescr d in tweens.ToArray())
			Host.run(() => { if (d.update(Time.deltaTime)) tweens.Remove(d); });
	}
	internal static void reset() => tweens.Clear();

	static LTDescr push(GameObject target, float time, Action start, Action<float> apply)
	{
		var d = new LTDescr { target = target, time = time, start = start, apply = apply };
		tweens.Add(d);
		return d;
	}
	static float lerp(float a, float b, float t) => a + (b - a) * t;
	static Vector3 lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
	static Color lerp(Color a, Color b, float t) => new Color(lerp(a.r, b.r, t), lerp(a.g, b.g, t), lerp(a.b, b.b, t), lerp(a.a, b.a, t));

	public static void cancel(GameObject g) { foreach (LTDescr d in tweens.Where(d => d.target == g).ToArray()) { d.done = true; tweens.Remove(d); } }
	public static void cancel(RectTransform r) => cancel(r.gameObject);
	public static void cancel(int id) { foreach (LTDescr d in tweens.Where(d => d.id == id).ToArray()) { d.done = true; tweens.Remove(d); } }
	public static void cancelAll() { foreach (LTDescr d in tweens) d.done = true; tweens.Clear(); }

	public static LTDescr delayedCall(float delay, Action call) => push(null, 0, null, null).setDelay(delay).setOnComplete(call);
	public static LTDescr delayedCall(GameObject g, float delay, Action call) => push(g, 0, null, null).setDelay(delay).setOnComplete(call);

	// --- values ---
	public static LTDescr value(float from, float to, float time) => value(null, from, to, time);
	public static LTDescr value(GameObject g, float from, float to, float time)
	{
		LTDescr d = null;
		return d = push(g, time, null, e => d.on_float?.Invoke(lerp(from, to, e)));
	}
	public static LTDescr value(GameObject g, Vector2 from, Vector2 to, float time)
	{
		LTDescr d = null;
		return d = push(g, time, null, e => { Vector3 v = lerp(from, to, e); d.on_vector2?.Invoke(v); d.on_vector3?.Invoke(v); });
	}
	public static LTDescr value(GameObject g, Vector3 from, Vector3 to, float time)
	{
		LTDescr d = null;
		return d = push(g, time, null, e => { Vector3 v = lerp(from, to, e); d.on_vector3?.Invoke(v); d.on_vector2?.Invoke(v); });
	}
	public static LTDescr value(GameObject g, Color from, Color to, float time)
	{
		LTDescr d = null;
		return d = push(g, time, null, e => d.on_color?.Invoke(lerp(from, to, e)));
	}

	// --- position ---
	static LTDescr tween_vector(GameObject g, float time, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> target)
	{
		Vector3 from = default, to = default;
		return push(g, time, () => { from = get(); to = target(from); }, e => set(lerp(from, to, e)));
	}
	public static LTDescr move(GameObject g, Vector3 to, float time) => tween_vector(g, time, () => g.transform.position, v => g.transform.position = v, f => to);
	public static LTDescr move(RectTransform r, Vector3 to, float time) => tween_vector(r.gameObject, time, () => r.anchoredPosition3D, v => r.anchoredPosition3D = v, f => to);
	public static LTDescr moveX(GameObject g, float to, float time) => tween_vector(g, time, () => g.transform.position, v => g.transform.position = v, f => new Vector3(to, f.y, f.z));
	public static LTDescr moveY(GameObject g, float to, float time) => tween_vector(g, time, () => g.transform.position, v => g.transform.position = v, f => new Vector3(f.x, to, f.z));
	public static LTDescr moveX(RectTransform r, float to, float time) => tween_vector(r.gameObject, time, () => r.anchoredPosition3D, v => r.anchoredPosition3D = v, f => new Vector3(to, f.y, f.z));
	public static LTDescr moveY(RectTransform r, float to, float time) => tween_vector(r.gameObject, time, () => r.anchoredPosition3D, v => r.anchoredPosition3D = v, f => new Vector3(f.x, to, f.z));
	public static LTDescr moveLocal(GameObject g, Vector3 to, float time) => tween_vector(g, time, () => g.transform.localPosition, v => g.transform.localPosition = v, f => to);
	public static LTDescr moveLocalY(GameObject g, float to, float time) => tween_vector(g, time, () => g.transform.localPosition, v => g.transform.localPosition = v, f => new Vector3(f.x, to, f.z));

	// --- scale and rotation ---
	public static LTDescr scale(GameObject g, Vector3 to, float time) => tween_vector(g, time, () => g.transform.localScale, v => g.transform.localScale = v, f => to);
	public static LTDescr scale(RectTransform r, Vector3 to, float time) => scale(r.gameObject, to, time);
	public static LTDescr scaleX(GameObject g, float to, float time) => tween_vector(g, time, () => g.transform.localScale, v => g.transform.localScale = v, f => new Vector3(to, f.y, f.z));
	public static LTDescr rotateX(GameObject g, float to, float time) => tween_vector(g, time, () => g.transform.localEulerAngles, v => g.transform.localEulerAngles = v, f => new Vector3(to, f.y, f.z));
	public static LTDescr rotateZ(GameObject g, float to, float time) => tween_vector(g, time, () => g.transform.localEulerAngles, v => g.transform.localEulerAngles = v, f => new Vector3(f.x, f.y, to));

	// --- colour and alpha ---
	/// <summary>The colours a colour or alpha tween drives: the object's sprite, else every renderer
	/// and UI graphic below it.</summary>
	static List<(Func<Color> get, Action<Color> set)> paints(GameObject g)
	{
		var list = new List<(Func<Color>, Action<Color>)>();
		SpriteRenderer own = g.GetComponent<SpriteRenderer>();
		if (own != null) { list.Add((() => own.color, c => own.color = c)); return list; }
		Graphic ui = g.GetComponent<Graphic>();
		if (ui != null) { list.Add((() => ui.color, c => ui.color = c)); return list; }
		foreach (SpriteRenderer s in g.GetComponentsInChildren<SpriteRenderer>(true)) list.Add((() => s.color, c => s.color = c));
		foreach (Graphic s in g.GetComponentsInChildren<Graphic>(true)) list.Add((() => s.color, c => s.color = c));
		foreach (Renderer r in g.GetComponentsInChildren<Renderer>(true))
			if (!(r is SpriteRenderer) && r.material != null) list.Add((() => r.material.color, c => r.material.color = c));
		return list;
	}
	static LTDescr tween_paint(GameObject g, float time, Func<Color, Color> target)
	{
		var from = new List<Color>();
		List<(Func<Color> get, Action<Color> set)> p = null;
		return push(g, time, () => { p = paints(g); from = p.Select(x => x.get()).ToList(); },
			e => { for (int i = 0; i < p.Count; i++) p[i].set(lerp(from[i], target(from[i]), e)); });
	}
	public static LTDescr alpha(GameObject g, float to, float time) => tween_paint(g, time, c => new Color(c.r, c.g, c.b, to));
	public static LTDescr alpha(RectTransform r, float to, float time) => alpha(r.gameObject, to, time);
	public static LTDescr color(GameObject g, Color to, float time) => tween_paint(g, time, c => to);
	public static LTDescr color(RectTransform r, Color to, float time) => color(r.gameObject, to, time);
}
