// Stand-in for UnityEngine.Input: keys, mouse and touches as the host feeds them (Host.press, Host.touch).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		LeftShift = 304, LeftControl = 306,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static readonly List<Touch> touch_list = new List<Touch>();

		internal static void set_key(KeyCode k, bool pressed)
		{
			if (pressed && held.Add(k)) down.Add(k);
			if (!pressed) held.Remove(k);
		}
		internal static void set_touch(int finger, Vector2 position, TouchPhase phase)
		{
			int i = touch_list.FindIndex(t => t.fingerId == finger);
			Vector2 last = i >= 0 ? touch_list[i].position : position;
			// tapCount is always 1 in this stub, while Unity counts quick successive taps at one
			// spot.
			var touch = new Touch { fingerId = finger, position = position, deltaPosition = position - last, phase = phase, tapCount = 1 };
			if (i >= 0) touch_list[i] = touch; else touch_list.Add(touch);
		}
		/// <summary>After a frame: keys pressed stay held, ended touches go, the others stand still.</summary>
		internal static void end_frame()
		{
			down.Clear();
			touch_list.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touch_list.Count; i++)
			{
				Touch t = touch_list[i];
				t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero;
				touch_list[i] = t;
			}
		}
		internal static void reset() { held.Clear(); down.Clear(); touch_list.Clear(); }

		public static bool GetKey(KeyCode k) => held.Contains(k);
		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static bool GetKeyDown(string k) => GetKeyDown(parse(k));
		/// <summary>
		/// Apart from "space" and "escape", a name is read as a KeyCode name, so a Unity key name
		/// such as "up" gives None, and so does any name that fails to parse; Unity throws an
		/// ArgumentException for an unknown name.
		/// </summary>
		static KeyCode parse(string k) => k == "space" ? KeyCode.Space : k == "escape" ? KeyCode.Escape : System.Enum.TryParse(k, true, out KeyCode c) ? c : KeyCode.None;
		/// <summary>The first touch also holds mouse button 0, as Unity's mouse simulation does.</summary>
		public static bool GetMouseButton(int b) => GetKey(KeyCode.Mouse0 + b) || (b == 0 && touch_list.Count > 0 && touch_list[0].phase != TouchPhase.Ended && touch_list[0].phase != TouchPhase.Canceled);
		public static Touch[] touches => touch_list.ToArray();
	}
}
