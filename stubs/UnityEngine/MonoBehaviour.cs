// Stand-in for UnityEngine.MonoBehaviour: coroutines and print; the messages themselves
// (Awake, Start, Update, ...) are found and called by the loop in Engine.cs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(routine);
			coroutines.Add(c);
			Host.run(c.step);
			return c;
		}
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; coroutines.Clear(); }
	}

	public class YieldInstruction { }

	/// <summary>A running coroutine: it goes on once a frame, after each yield.</summary>
	public class Coroutine : YieldInstruction
	{
		readonly IEnumerator routine;
		int frame = -1;
		internal bool done;

		internal Coroutine(IEnumerator routine) { this.routine = routine; }

		internal void step()
		{
			if (done || Time.frameCount <= frame) return;
			frame = Time.frameCount;
			done = !routine.MoveNext();
		}
	}
}
