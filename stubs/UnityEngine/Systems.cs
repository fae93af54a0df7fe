// Stand-in for the game engine's services: time, input, screen, application and scenes, saved preferences, resources, logging, quality, GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time, realtimeSinceStartup;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;

		internal static void Reset()
		{
			deltaTime = time = realtimeSinceStartup = 0;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		internal static void Reset()
		{
			pendingDown.Clear();
			pendingUp.Clear();
			axes.Clear();
			EndFrame();
			mousePosition = Vector3.zero;
		}

		internal static void BeginFrame()
		{
			down.UnionWith(pendingDown);
			up.UnionWith(pendingUp);
			pendingDown.Clear();
			pendingUp.Clear();
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		/// <summary>
		/// Only the name Fire1 is known, read as the left mouse button, and any other name gives
		/// false; Unity looks the name up in the Input Manager and throws for an undefined button.
		/// </summary>
		public static bool GetButtonDown(string button) { return button == "Fire1" && GetMouseButtonDown(0); }
		public static bool GetButtonUp(string button) { return button == "Fire1" && GetMouseButtonUp(0); }

		/// <summary>
		/// An axis never put in axes reads as 0 here; Unity throws for an axis name the Input
		/// Manager does not define.
		/// </summary>
		public static float GetAxis(string axis)
		{
			float value;
			return axes.TryGetValue(axis, out value) ? value : 0;
		}
	}

	public static class Screen
	{
		static Resolution? _pending;
		static bool _pendingFull;

		public static int width, height;
		public static bool fullScreen;
		public static Resolution currentResolution;
		public static Resolution[] resolutions;

		internal static void Reset()
		{
			width = 1024;
			height = 768;
			fullScreen = false;
			currentResolution = Size(1920, 1200);
			resolutions = new Resolution[] { Size(800, 600), Size(1024, 768), Size(1280, 720), Size(1280, 800), Size(1600, 1200), Size(1920, 1080), Size(1920, 1200) };
			_pending = null;
		}

		public static Resolution Size(int w, int h)
		{
			return new Resolution { width = w, height = h, refreshRate = 60 };
		}

		public static void SetResolution(int w, int h, bool full)
		{
			_pending = Size(w, h);
			_pendingFull = full;
			Debug.Log("Screen.SetResolution " + w + "x" + h + (full ? " fullscreen" : " windowed"));
		}

		internal static void ApplyPending()
		{
			if (_pending == null) return;
			width = _pending.Value.width;
			height = _pending.Value.height;
			fullScreen = _pendingFull;
			_pending = null;
		}
	}

	public class AsyncOperation
	{
	}

	public static class Application
	{
		public static bool isEditor, isQuitting;
		public static string loadedLevelName;
		public static SystemLanguage systemLanguage;
		public static List<string> openedURLs = new List<string>();

		internal static void Reset()
		{
			isEditor = isQuitting = false;
			loadedLevelName = string.Empty;
			systemLanguage = SystemLanguage.English;
			openedURLs.Clear();
		}

		public static int loadedLevel { get { return Array.IndexOf(Host.levels, loadedLevelName); } }

		public static void LoadLevel(int index) { Host.RequestLevel(Host.levels[index]); }
		public static void LoadLevel(string name) { Host.RequestLevel(name); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Host.RequestLevel(name);
			return new AsyncOperation();
		}

		public static void Quit()
		{
			isQuitting = true;
			Debug.Log("Application.Quit");
		}

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("Application.OpenURL " + url);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> _values = new Dictionary<string, string>();
		static string _path;

		internal static void Open(string path)
		{
			_path = path ?? System.Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
			_values = new Dictionary<string, string>();
			if (!File.Exists(_path)) return;
			foreach (string line in File.ReadAllLines(_path)) {
				string[] kv = line.Split('\t');
				if (kv.Length == 2) _values[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
			}
		}

		public static void Save()
		{
			if (_path == null) Open(null);
			File.WriteAllLines(_path, _values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
		}

		/// <summary>
		/// Every set rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// Save or a normal quit.
		/// </summary>
		static void Set(string key, string value)
		{
			if (_path == null) Open(null);
			_values[key] = value;
			Save();
		}

		static string Get(string key)
		{
			if (_path == null) Open(null);
			string value;
			return _values.TryGetValue(key, out value) ? value : null;
		}

		public static void SetInt(string key, int value) { Set(key, "i" + value); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key);
			return v != null && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			string v = Get(key);
			return v != null && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v = Get(key);
			return v != null && v[0] == 's' ? v.Substring(1) : defaultValue;
		}

		public static void DeleteKey(string key)
		{
			if (Get(key) == null) return;
			_values.Remove(key);
			Save();
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Only TextAsset loads are served, from a Resources folder beside the binary, and any
		/// other type gives null; Unity loads any asset type from its built resources.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(file);
			if (type != typeof(TextAsset) || !Directory.Exists(dir)) return null;
			string match = Directory.GetFiles(dir).FirstOrDefault(f => f == file || Path.Combine(dir, Path.GetFileNameWithoutExtension(f)) == file);
			return match == null ? null : new TextAsset(File.ReadAllText(match)) { name = Path.GetFileName(path) };
		}

		public static Object Load(string path) { return Load(path, typeof(TextAsset)); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.log.Add(message + string.Empty);
			Console.WriteLine(message);
		}

		public static void LogError(object message) { Log("Error: " + message); }
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Fixed values here; Unity reports those of the actual graphics device.
		/// </summary>
		public static int graphicsShaderLevel = 30;
		public static string graphicsDeviceName = "Stand-in graphics device";
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Handheld
	{
		public static float movieLength = 2f;

		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("Playing movie " + path);
			Host.movieEnd = Time.time + movieLength;
			Host.Broadcast("OnApplicationPause", true);
		}

		public static void PlayFullScreenMovie(string path)
		{
			PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Full);
		}
	}

	public static class GUI
	{
		internal static string focused, nextName;

		public static void SetNextControlName(string name) { nextName = name; }
		public static void FocusControl(string name) { focused = name; }
		public static string GetNameOfFocusedControl() { return focused ?? string.Empty; }

		public static bool Button(Rect position, string text)
		{
			nextName = null;
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static bool Button(Rect position, Texture image) { return Button(position, string.Empty); }
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>
		/// Draws nothing; Unity draws the wire sphere in the Scene view.
		/// </summary>
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class LayerMask
	{
		public static string[] names = new string[0];

		/// <summary>
		/// With names left empty every name gives -1, whereas Unity returns 0 for its built-in
		/// Default layer.
		/// </summary>
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
	}

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown }

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete, Menu,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		LeftShift, RightShift, LeftControl, RightControl,
		Mouse0, Mouse1, Mouse2
	}
}
