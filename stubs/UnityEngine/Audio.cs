// Stand-in for Unity's audio: sources keep what plays (clip, one-shots, pitch, volume) and stop when the
// clip's length has passed; the listener keeps its volume, the mixer its parameters. Nothing is heard.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool loop;
		bool playing;
		/// <summary>One-shots still sounding, with the time left.</summary>
		[System.NonSerialized] public readonly List<(AudioClip clip, float left)> one_shots = new List<(AudioClip, float)>();
		/// <summary>How often this source was started (Play or PlayOneShot).</summary>
		public int plays;

		public bool isPlaying => playing || one_shots.Count > 0;
		public void Play() { playing = true; time = 0; plays++; }
		public void Stop() { playing = false; time = 0; one_shots.Clear(); }
		public void PlayOneShot(AudioClip c, float v = 1f) { if (c != null) { one_shots.Add((c, c.length)); plays++; } }

		internal static void advance_all()
		{
			foreach (GameObject g in Engine.all_objects())
				foreach (Component c in g.components)
					if (c is AudioSource s && (s.playing || s.one_shots.Count > 0)) s.advance(Time.deltaTime);
		}
		void advance(float dt)
		{
			for (int i = one_shots.Count - 1; i >= 0; i--)
			{
				float left = one_shots[i].left - dt * pitch;
				if (left <= 0) one_shots.RemoveAt(i); else one_shots[i] = (one_shots[i].clip, left);
			}
			if (!playing) return;
			time += dt * pitch;
			float len = clip != null ? clip.length : 0f;
			if (time >= len) { if (loop && len > 0) time %= len; else { playing = false; time = 0; } }
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		public bool SetFloat(string n, float v) { values[n] = v; return true; }
		public bool GetFloat(string n, out float v) => values.TryGetValue(n, out v);
	}
}
