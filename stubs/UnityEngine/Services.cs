// Stands in for the Unity engine's static services: Application, Time, Debug, Screen, Input, PlayerPrefs, SystemInfo, Handheld, Caching, GUI, WWW, AssetBundle, AndroidJava*.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static string s_dataPath = Path.GetFullPath("Assets").Replace('\\', '/');
		internal static LogCallback s_logCallback;

		// a desktop player: neither the Android nor the iOS native paths are taken
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; }
		public static string dataPath { get { return s_dataPath; } }
		public static string persistentDataPath { get { return PlayerPrefs.Folder; } }

		/// <summary>
		/// Only prints the URL, unlike Unity, which hands it to the system to open in a browser or
		/// other handler.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
		public static void Quit() { StandInPlayer.QuitRequested = true; }

		// only the loader scene asks for a level; there is no other scene to load
		public static AsyncOperation LoadLevelAsync(int index) { return new AsyncOperation(); }

		public static void RegisterLogCallback(LogCallback handler) { s_logCallback = handler; }
	}

	public static class Time
	{
		static float s_realtime;

		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get { return time; } }
		/// <summary>
		/// This is the sum of the steps passed to Advance, so it stays fixed within a frame, where
		/// Unity reads a real clock on every call.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_realtime; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float unscaled)
		{
			s_realtime += unscaled;
			deltaTime = unscaled * timeScale;
			time += deltaTime;
			frameCount++;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString(), LogType.Log); }
		public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args), LogType.Log); }
		public static void LogError(object message) { Write(message == null ? "Null" : message.ToString(), LogType.Error); }
		internal static void LogException(Exception e) { Write(e.GetType().FullName + ": " + e.Message, LogType.Exception, e.StackTrace ?? ""); }

		public static void Assert(bool condition)
		{
			if (!condition) Write("Assertion failed", LogType.Assert);
		}

		internal static void Write(string message, LogType type, string stackTrace = null)
		{
			Console.WriteLine(type == LogType.Log ? message : "[" + type + "] " + message + (string.IsNullOrEmpty(stackTrace) ? "" : "\n" + stackTrace));
			Application.LogCallback cb = Application.s_logCallback;
			if (cb == null) return;
			try { cb(message, stackTrace ?? Environment.StackTrace, type); }
			catch (Exception e) { Console.WriteLine("[Exception] in the log callback: " + e); }
		}
	}

	public static class StackTraceUtility
	{
		public static string ExtractStackTrace() { return Environment.StackTrace; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed values whatever the window is, where Unity reports the actual screen or
		/// window size.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	// no keyboard off-device: the debug keys are never down
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetKeyUp(string name) { return false; }
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string deviceModel { get { return "StandIn PC"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string deviceUniqueIdentifier { get { return Environment.MachineName.GetHashCode().ToString("x8"); } }
	}

	public static class Handheld
	{
		/// <summary>
		/// Plays nothing and returns true at once, where Unity on a handheld shows the movie before
		/// returning.
		/// </summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return true; }
		public static void Vibrate() { }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static long maximumAvailableDiskSpace { get; set; } = 4L << 30;
		public static long spaceOccupied { get { return 0L; } }
		public static long spaceFree { get { return maximumAvailableDiskSpace - spaceOccupied; } }
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}

	public sealed class Event
	{
		static readonly Event s_current = new Event();

		/// <summary>
		/// This is always one shared event whose type is Layout unless set, where Unity's
		/// Event.current is null outside OnGUI.
		/// </summary>
		public static Event current { get { return s_current; } }
		public EventType type { get; set; } = EventType.Layout;
		public int button { get; set; }
	}

	// string values kept in a JSON file the host names; written on every change
	public static class PlayerPrefs
	{
		static string s_file;
		static Dictionary<string, string> s_values = new Dictionary<string, string>();

		internal static string Folder
		{
			get { return Path.GetDirectoryName(Path.GetFullPath(s_file ?? "PlayerPrefs.json")).Replace('\\', '/'); }
		}

		internal static void Open(string file)
		{
			s_file = file;
			s_values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
		}

		public static string GetString(string key)
		{
			string v;
			return s_values.TryGetValue(key, out v) ? v : "";
		}

		public static void SetString(string key, string value) { s_values[key] = value ?? ""; Save(); }
		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_values.Remove(key); Save(); }
		public static void DeleteAll() { s_values.Clear(); Save(); }

		public static void Save()
		{
			if (s_file == null) return;
			string dir = Path.GetDirectoryName(Path.GetFullPath(s_file));
			Directory.CreateDirectory(dir);
			File.WriteAllText(s_file, JsonSerializer.Serialize(s_values));
		}
	}

	// downloads exist off-device only for file:// URLs (a folder read as an asset bundle); others fail
	public sealed class WWW : IDisposable
	{
		string _error;
		AssetBundle _bundle;

		public WWW(string url)
		{
			string path = url != null && url.StartsWith("file://") ? url.Substring(7) : null;
			if (path != null && Directory.Exists(path)) _bundle = new AssetBundle(path);
			else if (path == null || !File.Exists(path)) _error = "Cannot connect to destination host: " + url;
		}

		/// <summary>
		/// The version is ignored and nothing is cached, unlike Unity.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }

		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string error { get { return _error; } }
		public AssetBundle assetBundle { get { return _bundle; } }
		public void Dispose() { }
	}

	public sealed class AssetBundle : Object
	{
		string _root;

		internal AssetBundle(string root) { _root = root; _name = Path.GetFileName(root); }

		public Object Load(string name) { return Resources.LoadFrom(_root, name, typeof(Object)); }
		public Object Load(string name, Type type) { return Resources.LoadFrom(_root, name, type); }
		/// <summary>
		/// Does nothing, where Unity frees the bundle and, given true, also destroys the objects
		/// loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	// Java is not there off-device: every call is a no-op, object results are dummy objects
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public FieldType GetStatic<FieldType>(string fieldName) { return Dummy<FieldType>(); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Dummy<ReturnType>(); }
		public void Call(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Dummy<ReturnType>(); }
		public void Dispose() { }

		static T Dummy<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
