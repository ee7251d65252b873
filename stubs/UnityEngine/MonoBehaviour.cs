// Stand-in for UnityEngine.MonoBehaviour: coroutines, Invoke and print; the messages themselves
// (Awake, Start, Update, ...) are found and called by the loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		public bool useGUILayout;

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(this, routine);
			coroutines.Add(c);
			Host.run(c.step);
			return c;
		}
		public Coroutine StartCoroutine(string method) => StartCoroutine((IEnumerator)Engine.method(GetType(), method, 0).Invoke(this, null));
		public void StopCoroutine(Coroutine c) { if (c != null) { c.done = true; coroutines.Remove(c); } }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.root == routine) StopCoroutine(c); }
		public void StopCoroutine(string method) { foreach (Coroutine c in coroutines.ToArray()) if (c.method == method) StopCoroutine(c); }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; coroutines.Clear(); }

		public void Invoke(string method, float time) => invokes.Add(new Engine.Invocation { method = method, at = Time.time + time, repeat = -1 });
		public void InvokeRepeating(string method, float time, float rate) => invokes.Add(new Engine.Invocation { method = method, at = Time.time + time, repeat = rate });
		public void CancelInvoke() => invokes.Clear();
		public void CancelInvoke(string method) => invokes.RemoveAll(i => i.method == method);
		public bool IsInvoking(string method) => invokes.Exists(i => i.method == method);
		public bool IsInvoking() => invokes.Count > 0;
	}

	public class YieldInstruction { }
	public class CustomYieldInstruction : IEnumerator
	{
		public virtual bool keepWaiting => false;
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForSecondsRealtime : YieldInstruction
	{
		internal float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }
	public class WaitUntil : YieldInstruction
	{
		internal Func<bool> until;
		public WaitUntil(Func<bool> until) { this.until = until; }
	}
	public class WaitWhile : YieldInstruction
	{
		internal Func<bool> until;
		public WaitWhile(Func<bool> w) { until = () => !w(); }
	}

	/// <summary>A running coroutine: a stack of iterators and what the top one waits for.</summary>
	public class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal string method;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		Func<bool> waiting;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner; root = routine; stack.Push(routine);
		}

		/// <summary>Runs the coroutine on if what it waits for is over.</summary>
		internal void step()
		{
			if (done || (waiting != null && !waiting())) return;
			waiting = null;
			while (stack.Count > 0 && !done)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) { stack.Pop(); continue; }
				object y = top.Current;
				switch (y)
				{
					case null: waiting = once(); return;
					case WaitForSeconds w: { float until = Time.time + w.seconds; waiting = () => Time.time >= until; return; }
					case WaitForSecondsRealtime w: { float until = Time.realtimeSinceStartup + w.seconds; waiting = () => Time.realtimeSinceStartup >= until; return; }
					case WaitUntil w: waiting = w.until; return;
					case Coroutine c: waiting = () => c.done; return;
					case AsyncOperation a: waiting = () => a.isDone; return;
					case IEnumerator e: stack.Push(e); continue;
					default: waiting = once(); return;
				}
			}
			done = stack.Count == 0 || done;
		}

		static Func<bool> once() { int frame = Time.frameCount; return () => Time.frameCount > frame; }
	}
}
