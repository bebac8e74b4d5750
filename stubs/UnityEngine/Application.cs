// Stand-in for the Unity engine: Time, Application, Screen, Debug, AsyncOperation, SystemInfo
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Time
	{
		static float s_time, s_delta, s_realtime, s_timeScale = 1f;
		static int s_frameCount;
		internal static float s_levelLoadTime;
		public static float time { get { return s_time; } }
		public static float deltaTime { get { return s_delta; } }
		public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
		public static float unscaledTime { get { return s_realtime; } }
		public static float smoothDeltaTime { get { return s_delta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get { return s_time; } }
		public static float maximumDeltaTime { get; set; } = 0.333333f;
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = Math.Max(0f, value); } }
		public static float realtimeSinceStartup { get { return s_realtime; } }
		public static float timeSinceLevelLoad { get { return s_time - s_levelLoadTime; } }
		public static int frameCount { get { return s_frameCount; } }
		internal static void Advance()
		{
			s_frameCount++;
			s_delta = EngineHost.FrameTime * s_timeScale;
			s_time += s_delta;
			s_realtime += EngineHost.FrameTime;
		}
		internal static void Reset() { s_time = s_delta = s_realtime = s_levelLoadTime = 0f; s_timeScale = 1f; s_frameCount = 0; }
	}

	public class AsyncOperation : YieldInstruction
	{
		bool m_done;
		public bool isDone { get { return m_done; } }
		public float progress { get { return m_done ? 1f : 0.9f; } }
		public int priority { get; set; }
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
		public static int loadedLevel { get { return s_loadedLevel; } }
		public static int levelCount { get { return EngineHost.Scenes.Count; } }
		public static bool isLoadingLevel { get; private set; }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = 30;
		public static string version { get { return "1.0"; } }
		public static string unityVersion { get { return "4.6.0"; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string persistentDataPath { get { return EngineHost.DataFolder ?? AppContext.BaseDirectory; } }
		public static string temporaryCachePath { get { return persistentDataPath; } }

		public static void LoadLevel(string name) { EngineHost.RequestLoad(name).allowSceneActivation = true; }
		public static void LoadLevel(int index) { LoadLevel(SceneName(index)); }
		public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(SceneName(index)); }
		static string SceneName(int index)
		{
			List<string> names = new List<string>(EngineHost.Scenes.Keys);
			return index >= 0 && index < names.Count ? names[index] : null;
		}
		public static void Quit() { EngineHost.QuitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		internal static void Reset() { s_loadedLevelName = ""; s_loadedLevel = -1; }
	}

	public sealed class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
		public static float dpi { get { return 320f; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; } = true;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "00000000000000000000000000000000"; } }
		public static string deviceModel { get { return "Phone"; } }
		public static string deviceName { get { return "Phone"; } }
		public static string operatingSystem { get { return "Android OS"; } }
		public static int systemMemorySize { get { return 2048; } }
	}

	public sealed class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		static void Write(string prefix, object message) { Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString())); }
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
		public static void LogException(Exception exception, Object context) { Write("Exception: ", exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
	}
}
