// Stand-in for Unity's run-time services: Time, Input, Screen, Application, Debug, PlayerPrefs and Resources.
// Input and the screen size come from the host; PlayerPrefs persist to a file named by a setting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Static fields hold the host-driven state; deltaTime here stays 0.02 until s_DeltaTime is
	/// changed, unlike Unity, which measures each frame.
	/// </summary>
	public static class Time
	{
		internal static float s_DeltaTime = 0.02f, s_Time, s_Realtime;
		static float s_TimeScale = 1f;
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float time { get { return s_Time; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value; } }
		public static float realtimeSinceStartup { get { return s_Realtime; } }
		internal static void Reset() { s_DeltaTime = 0.02f; s_Time = s_Realtime = 0; s_TimeScale = 1f; }
	}

	/// <summary>
	/// Only four key codes exist here, where Unity defines many.
	/// </summary>
	public enum KeyCode { None, Escape, F12, Mouse0 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		static Vector2 s_Mouse;
		internal static string s_Typed = "";

		public static Vector3 mousePosition { get { return new Vector3(s_Mouse.x, Screen.height - s_Mouse.y, 0); } }
		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		/// <summary>
		/// This stub always reports zero touches, unlike Unity, which reports touches on touch
		/// screens.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		// ---- host side: screen pixels from the top left ----
		public static void MoveMouse(float x, float y) { s_Mouse = new Vector2(x, y); }
		public static void Press(KeyCode key) { s_Held.Add(key); s_Down.Add(key); }
		public static void Release(KeyCode key) { if (s_Held.Remove(key)) s_Up.Add(key); }
		public static void TypeText(string text) { s_Typed += text; }
		internal static Vector2 GuiMouse { get { return s_Mouse; } }
		internal static void EndFrame() { s_Down.Clear(); s_Up.Clear(); }
		internal static void Reset() { s_Held.Clear(); EndFrame(); s_Mouse = new Vector2(); s_Typed = ""; }
	}

	public static class Screen
	{
		static int s_Width = 960, s_Height = 640;
		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		/// <summary>
		/// The fullscreen flag is ignored here, unlike Unity.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { s_Width = width; s_Height = height; }
	}

	/// <summary>
	/// Empty here, unlike Unity's AsyncOperation, which reports progress and completion.
	/// </summary>
	public sealed class AsyncOperation { }

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name) { Engine.RequestLoad(name); return new AsyncOperation(); }
		public static void Quit() { Engine.QuitRequested = true; }
		/// <summary>The setting UNITY_DATA_PATH, else the program's folder.</summary>
		public static string dataPath
		{
			get { return (Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? AppContext.BaseDirectory).TrimEnd('/'); }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception exception) { Engine.LogException(exception); }
		internal static void LogError(object message) { Engine.Errors.Add(message + ""); Console.WriteLine("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		sealed class Store { public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>(); public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>(); }
		static Store s_Store;
		static string s_Path;

		/// <summary>The save file: the setting PLAYERPREFS_FILE, else ~/.df/PlayerPrefs.json.</summary>
		public static string FilePath
		{
			get
			{
				return s_Path ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".df", "PlayerPrefs.json");
			}
			set { s_Path = value; Reload(); }
		}
		internal static void Reload() { s_Store = null; }
		static Store Data
		{
			get
			{
				if (s_Store == null)
					s_Store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return s_Store;
			}
		}
		static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}

		public static int GetInt(string key) { int v; return Data.Ints.TryGetValue(key, out v) ? v : 0; }
		/// <summary>
		/// Each set writes the file at once, unlike Unity, which saves on quit or on a public
		/// PlayerPrefs.Save.
		/// </summary>
		public static void SetInt(string key, int value) { Data.Ints[key] = value; Save(); }
		public static string GetString(string key) { string v; return Data.Strings.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) { Data.Strings[key] = value; Save(); }
	}

	public class TextAsset : Object
	{
		internal string m_Text;
		public string text { get { return m_Text; } }
	}

	public static class Resources
	{
		/// <summary>The folders that hold text assets: a Resources folder beside the program.</summary>
		public static readonly List<string> Folders = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };

		public static Object Load(string path) { return (Object)Engine.Prefab(path) ?? LoadText(path); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			return systemTypeInstance == typeof(TextAsset) ? LoadText(path) : Engine.Prefab(path);
		}

		static TextAsset LoadText(string path)
		{
			if (path == "") return null;
			foreach (string folder in Folders)
			{
				string dir = Path.GetDirectoryName(Path.Combine(folder, path));
				if (!Directory.Exists(dir)) continue;
				string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
				if (file != null) return new TextAsset { name = Path.GetFileName(path), m_Text = File.ReadAllText(file) };
			}
			return null;
		}
	}
}
