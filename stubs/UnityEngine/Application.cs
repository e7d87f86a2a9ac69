// Part of the UnityEngine stand-in (the engine can't be had here): the application, its paths and scene loads
// (through the host's scene table), and the debug log.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Japanese = 22, English = 10, Unknown = 42 }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		static string dataRoot_;
		static string root(string sub)
		{
			// Unlike Unity's platform-specific paths, every path here lies under GAME_DATA_DIR or
			// a game-data folder in the temp directory, and each read creates that folder.
			if (dataRoot_ == null)
				dataRoot_ = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Path.GetTempPath(), "game-data");
			string p = Path.Combine(dataRoot_, sub);
			Directory.CreateDirectory(p);
			return p;
		}

		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Always LinuxPlayer, where Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool runInBackground { get; set; }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		/// <summary>
		/// Always Japanese, where Unity reports the operating system's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }
		public static string persistentDataPath { get { return root("persistent"); } }
		public static string temporaryCachePath { get { return root("cache"); } }
		public static string dataPath { get { return root("data"); } }
		public static string streamingAssetsPath { get { return root("streaming"); } }
		public static string version { get { return "1.0"; } }
		public static string unityVersion { get { return "5.6.0"; } }
		public static string bundleIdentifier { get { return "game"; } }
		public static int loadedLevel { get { return Player.loadedLevel; } }
		public static string loadedLevelName { get { return Player.loadedLevelName; } }
		public static int levelCount { get { return Player.sceneNames.Count; } }
		public static bool isQuitting { get; private set; }
		public static event Action<string, string, LogType> logMessageReceived;

		public static void LoadLevel(string name) { Player.RequestScene(name, null); }
		public static void LoadLevel(int index) { Player.RequestScene(Player.SceneName(index), null); }
		public static AsyncOperation LoadLevelAsync(string name) { var op = new AsyncOperation(); Player.RequestScene(name, op); return op; }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Player.SceneName(index)); }
		/// <summary>
		/// This only sets isQuitting, and the process keeps running, unlike Unity, where the player
		/// closes.
		/// </summary>
		public static void Quit() { isQuitting = true; }
		/// <summary>No browser here: the address is written to the log.</summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		internal static void Log(string text, LogType type)
		{
			Action<string, string, LogType> h = logMessageReceived;
			// The stack-trace argument is always empty here, where Unity passes the trace.
			if (h != null) h(text, "", type);
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		/// <summary>Where the log goes; the host sets it (standard error by default).</summary>
		public static TextWriter writer = Console.Error;
		static void write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			if (writer != null) writer.WriteLine("[" + type + "] " + text);
			Application.Log(text, type);
		}
		public static void Log(object message) { write(LogType.Log, message); }
		public static void Log(object message, Object context) { write(LogType.Log, message); }
		public static void LogFormat(string format, params object[] args) { write(LogType.Log, string.Format(format, args)); }
		public static void LogWarning(object message) { write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { write(LogType.Warning, message); }
		public static void LogWarningFormat(string format, params object[] args) { write(LogType.Warning, string.Format(format, args)); }
		public static void LogError(object message) { write(LogType.Error, message); }
		public static void LogError(object message, Object context) { write(LogType.Error, message); }
		public static void LogErrorFormat(string format, params object[] args) { write(LogType.Error, string.Format(format, args)); }
		public static void LogException(Exception exception) { write(LogType.Exception, exception); }
		public static void LogException(Exception exception, Object context) { write(LogType.Exception, exception); }
		public static void Assert(bool condition) { if (!condition) write(LogType.Assert, "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) write(LogType.Assert, message); }
		/// <summary>
		/// Break and the Draw calls below do nothing here, where Unity pauses the editor or draws
		/// lines in the scene view.
		/// </summary>
		public static void Break() { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
