// Stand-in for the Unity engine: Time, Application, Screen, Debug, AsyncOperation
using System;

namespace UnityEngine
{
	public sealed class Time
	{
		static float s_time, s_delta, s_realtime;
		static int s_frameCount;
		public static float time { get { return s_time; } }
		public static float deltaTime { get { return s_delta; } }
		public static float realtimeSinceStartup { get { return s_realtime; } }
		public static int frameCount { get { return s_frameCount; } }
		internal static void Advance()
		{
			s_frameCount++;
			s_delta = EngineHost.FrameTime;
			s_time += s_delta;
			// Real time advances by the host's fixed frame time, unlike Unity, where it follows
			// the wall clock.
			s_realtime += EngineHost.FrameTime;
		}
		internal static void Reset() { s_time = s_delta = s_realtime = 0f; s_frameCount = 0; }
	}

	public class AsyncOperation : YieldInstruction
	{
		bool m_done;
		public bool isDone { get { return m_done; } }
		public bool allowSceneActivation { get; set; } = true;
		internal void Complete() { m_done = true; }
		internal static AsyncOperation Done() { AsyncOperation op = new AsyncOperation(); op.m_done = true; return op; }
	}

	public sealed class Application
	{
		internal static string s_loadedLevelName = "";
		internal static int s_loadedLevel = -1;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get { return s_loadedLevelName; } }
		public static bool runInBackground { get; set; }

		public static void LoadLevel(string name) { EngineHost.RequestLoad(name).allowSceneActivation = true; }
		public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.RequestLoad(name); }
		public static void Quit() { EngineHost.QuitRequested = true; }
		internal static void Reset() { s_loadedLevelName = ""; s_loadedLevel = -1; }
	}

	public sealed class Screen
	{
		/// <summary>
		/// Width and height are fixed at 640x960, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	public sealed class Debug
	{
		static void Write(string prefix, object message) { Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString())); }
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
	}
}
