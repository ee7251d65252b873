// Stand-in for Unity's Animator and legacy Animation without controller assets: Play sets the state,
// whose normalized time advances with the frames; parameters and triggers are only stored.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime, length, speed;
		public bool IsName(string name) => state == name || (state != null && state.EndsWith("." + name));
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		/// <summary>Length in seconds of states the host knows (an animation clip's length); others last 1 s.</summary>
		public Dictionary<string, float> state_lengths = new Dictionary<string, float>();
		internal string state = "";
		internal float state_time;
		[System.NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		[System.NonSerialized] public readonly HashSet<string> triggers = new HashSet<string>();

		float length_of(string s) => state_lengths.TryGetValue(s, out float l) ? l : 1f;
		public void Play(string state_name, int layer = -1, float normalized_time = 0f)
		{
			state = state_name;
			state_time = normalized_time * length_of(state_name);
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			float l = length_of(state);
			return new AnimatorStateInfo { state = state, length = l, speed = speed, normalizedTime = state_time / l };
		}
		/// <summary>The state the animator is crossing to; without a controller there is none.</summary>
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => default;

		public void SetTrigger(string n) => triggers.Add(n);
		public void SetBool(string n, bool v) => parameters[n] = v;
		public void SetFloat(string n, float v) => parameters[n] = v;
		public bool GetBool(string n) => parameters.TryGetValue(n, out object v) && (bool)v;
		public float GetFloat(string n) => parameters.TryGetValue(n, out object v) ? (float)v : 0f;

		internal static void advance_all()
		{
			foreach (GameObject g in Engine.all_objects())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Animator a && a.enabled) a.state_time += Time.deltaTime * a.speed;
		}
	}

	public class AnimationClip : Object { public float length = 1f; }
	public class AnimationState { public float time, speed = 1f; public string name; }

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool isPlaying { get; private set; }
		[System.NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string n] => states.TryGetValue(n, out AnimationState s) ? s : states[n] = new AnimationState { name = n };
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string n) => Play();
		public void Stop() => isPlaying = false;
	}
}
