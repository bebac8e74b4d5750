// Stand-in for the Unity engine: Input (one finger and keys, driven by the host), Touch, TouchPhase, KeyCode
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public sealed class Input
	{
		static bool s_hasNext, s_hasTouch;
		static Vector2 s_nextPos, s_pos, s_lastPos;
		static TouchPhase s_nextPhase, s_phase;
		internal static readonly HashSet<KeyCode> s_nextKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();

		internal static void SetNext(Vector2 pos, TouchPhase phase) { s_hasNext = true; s_nextPos = pos; s_nextPhase = phase; }
		internal static void ClearNext() { s_hasNext = false; }
		internal static void BeginFrame()
		{
			s_lastPos = s_hasTouch ? s_pos : s_nextPos;
			s_hasTouch = s_hasNext; s_pos = s_nextPos; s_phase = s_nextPhase;
			s_keys.Clear();
			s_keys.UnionWith(s_nextKeys);
			s_nextKeys.Clear();
		}
		internal static void EndFrame()
		{
			// a finger that went down or moved stays down where it is; a lifted one is gone
			if (s_hasNext && (s_nextPhase == TouchPhase.Began || s_nextPhase == TouchPhase.Moved)) s_nextPhase = TouchPhase.Stationary;
			else if (s_hasNext && (s_nextPhase == TouchPhase.Ended || s_nextPhase == TouchPhase.Canceled)) s_hasNext = false;
		}
		internal static void Reset() { s_hasNext = s_hasTouch = false; s_nextKeys.Clear(); s_keys.Clear(); }

		public static bool multiTouchEnabled { get; set; } = true;
		public static bool touchSupported { get { return true; } }
		public static bool mousePresent { get { return false; } }
		public static int touchCount { get { return s_hasTouch ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (!s_hasTouch || index != 0) throw new ArgumentException("Index out of bounds.");
			return new Touch { fingerId = 0, position = s_pos, rawPosition = s_pos, deltaPosition = s_pos - s_lastPos, deltaTime = Time.deltaTime, tapCount = 1, phase = s_phase };
		}
		public static Touch[] touches { get { return s_hasTouch ? new[] { GetTouch(0) } : new Touch[0]; } }
		public static Vector3 mousePosition { get { return new Vector3(s_pos.x, s_pos.y, 0f); } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_hasTouch && s_phase == TouchPhase.Began; }
		public static bool GetMouseButton(int button) { return button == 0 && s_hasTouch && s_phase != TouchPhase.Ended && s_phase != TouchPhase.Canceled; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_hasTouch && (s_phase == TouchPhase.Ended || s_phase == TouchPhase.Canceled); }
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
		public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_keys.Contains(key); }
		public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k); }
		public static bool GetKey(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKey(k); }
		public static bool GetKeyUp(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKeyUp(k); }
		public static bool GetButtonDown(string name) { return false; }
		public static bool GetButton(string name) { return false; }
		public static float GetAxis(string name) { return 0f; }
		public static bool anyKey { get { return s_keys.Count > 0 || s_hasTouch; } }
		public static bool anyKeyDown { get { return s_keys.Count > 0 || GetMouseButtonDown(0); } }
		public static Vector3 acceleration { get { return new Vector3(0f, 0f, -1f); } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279,
		PageUp = 280, PageDown = 281, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}
}
