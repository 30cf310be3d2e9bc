// Stand-in for the Unity engine (UnityEngine): time, input fed by the host, the application and
// screen, saved preferences, resources, the log, immediate-mode GUI buttons and the phone's Java
// bridge. Written from what the game's scripts call; not the engine's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>deltaTime and time are scaled by timeScale; time adds up in double precision, as in
	/// the engine, so a near-zero scale still moves it.</summary>
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		static double elapsed;
		public static float time { get { return (float)elapsed; } }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		internal static float unscaledDeltaTime;

		internal static void Reset()
		{
			deltaTime = 0f;
			elapsed = 0;
			frameCount = 0;
			timeScale = 1f;
			unscaledDeltaTime = 0f;
		}

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			elapsed += deltaTime;
		}
	}

	public enum KeyCode { Escape, UpArrow, DownArrow }
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Keys, axes, tilt, touches and clicks as the host feeds them; a key or click lasts one frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Queue<Touch[]> pendingTouches = new Queue<Touch[]>();
		static Touch[] currentTouches = new Touch[0];
		static Vector2? pendingClick;
		internal static Vector2? guiClick;

		public static Vector3 acceleration;

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static int touchCount { get { return currentTouches.Length; } }
		public static Touch GetTouch(int index) { return currentTouches[index]; }

		/// <summary>Host: the key is down during the next frame.</summary>
		public static void PressKey(KeyCode key) { pendingKeys.Add(key); }
		/// <summary>Host: holds an axis at a value until changed.</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		/// <summary>Host: the touches of one coming frame each; frames queue in order.</summary>
		public static void QueueTouches(params Touch[] frameTouches) { pendingTouches.Enqueue(frameTouches); }
		/// <summary>Host: a mouse click at a GUI point (from the top left) during the next frame.</summary>
		public static void Click(float x, float y) { pendingClick = new Vector2(x, y); }

		internal static void Reset()
		{
			pendingKeys.Clear();
			keysDown.Clear();
			axes.Clear();
			pendingTouches.Clear();
			currentTouches = new Touch[0];
			pendingClick = null;
			guiClick = null;
			acceleration = Vector3.zero;
		}

		internal static void BeginFrame()
		{
			keysDown.Clear();
			keysDown.UnionWith(pendingKeys);
			pendingKeys.Clear();
			currentTouches = pendingTouches.Count > 0 ? pendingTouches.Dequeue() : new Touch[0];
			guiClick = pendingClick;
			pendingClick = null;
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			guiClick = null;
		}
	}

	public static class GUI
	{
		/// <summary>True when the host clicked inside the rectangle this frame.</summary>
		public static bool Button(Rect position, string text)
		{
			return Input.guiClick.HasValue && position.Contains(Input.guiClick.Value);
		}
	}

	public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>Set by the host.</summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate = -1;
		/// <summary>Read by the host: Quit was called and the run should end.</summary>
		public static bool quitRequested;

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit()
		{
			quitRequested = true;
			Console.WriteLine("Application.Quit");
		}

		internal static void Reset()
		{
			quitRequested = false;
			targetFrameRate = -1;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	/// <summary>Kept in a file that persists between runs; the host may point path elsewhere.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "toonplane", "playerprefs.txt");

		public static string path {
			get { return filePath; }
			set { filePath = value; values = null; }
		}

		static Dictionary<string, string> Values {
			get {
				if(values == null) {
					values = new Dictionary<string, string>();
					if(File.Exists(filePath))
						foreach(string line in File.ReadAllLines(filePath)) {
							int tab = line.IndexOf('\t');
							if(tab > 0)
								values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return values;
			}
		}

		/// <summary>0 for a missing key.</summary>
		public static int GetInt(string key)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
		}
		public static float GetFloat(string key)
		{
			string v;
			float f;
			return Values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
		}
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

		public static void Save()
		{
			string dir = Path.GetDirectoryName(filePath);
			if(!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, string> pair in Values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(filePath, lines);
		}
	}

	/// <summary>Load returns what the host registered under that path, or null.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static void Register(string path, Object asset) { assets[path] = asset; }
		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
		public static void UnloadUnusedAssets() { }
		internal static void Reset() { assets.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>The phone: a plain stand-in whose objects print each method called on them.</summary>
	public class AndroidJavaObject
	{
		protected readonly string javaName;
		public AndroidJavaObject(string className, params object[] args) { javaName = className; }
		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("Android " + javaName + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if(typeof(FieldType) == typeof(AndroidJavaObject))
				return (FieldType)(object)new AndroidJavaObject(fieldName);
			return default(FieldType);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
