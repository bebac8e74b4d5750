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
		public TouchPhase phase { get; set; }
	}

	public sealed class Input
	{
		static bool s_hasNext, s_hasTouch;
		static Vector2 s_nextPos, s_pos;
		static TouchPhase s_nextPhase, s_phase;
		internal static readonly HashSet<KeyCode> s_nextKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();

		internal static void SetNext(Vector2 pos, TouchPhase phase) { s_hasNext = true; s_nextPos = pos; s_nextPhase = phase; }
		internal static void ClearNext() { s_hasNext = false; }
		internal static void BeginFrame()
		{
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

		/// <summary>
		/// Stored but never read; touchCount stays at most 1, unlike Unity, which reports every
		/// finger when multi-touch is on.
		/// </summary>
		public static bool multiTouchEnabled { get; set; } = true;
		public static int touchCount { get { return s_hasTouch ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (!s_hasTouch || index != 0) throw new ArgumentException("Index out of bounds.");
			return new Touch { fingerId = 0, position = s_pos, phase = s_phase };
		}
		public static Vector3 mousePosition { get { return new Vector3(s_pos.x, s_pos.y, 0f); } }
		/// <summary>
		/// Only button 0 reads as pressed, and only from the one simulated finger, unlike Unity,
		/// which reads the real mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_hasTouch && s_phase == TouchPhase.Began; }
		public static bool GetMouseButton(int button) { return button == 0 && s_hasTouch && s_phase != TouchPhase.Ended && s_phase != TouchPhase.Canceled; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_hasTouch && (s_phase == TouchPhase.Ended || s_phase == TouchPhase.Canceled); }
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
	}

	// The keys the game reads (the phone's back and home keys).
	public enum KeyCode { Escape = 27, Home = 278 }
}
