// Stand-in for the Unity engine: time, input, screen, application, resources, player prefs and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Time {
		public static float deltaTime { get; private set; }
		// Kept in double as Unity does inside, so a paused game's tiny steps (timeScale 0.00001) still add up.
		static double now;
		public static float time { get { return (float)now; } }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1f;
		internal static void Advance(float dt) {
			deltaTime = dt * timeScale;
			now += deltaTime;
			// Here realtimeSinceStartup only grows by the dt passed to Advance, unlike Unity,
			// where it follows the wall clock whatever timeScale is.
			realtimeSinceStartup += dt;
		}
		internal static void Reset() { deltaTime = 0f; now = 0d; realtimeSinceStartup = 0f; timeScale = 1f; }
	}

	public static class Input {
		public static Touch[] touches { get { return Engine.touches.ToArray(); } }
		public static int touchCount { get { return Engine.touches.Count; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		public static bool GetKey(string name) { return Engine.keys.Contains(name.ToLowerInvariant()); }
		public static bool GetKey(KeyCode key) { return GetKey(key.ToString()); }
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public static class Application {
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; }
		public static int levelCount { get { return Engine.SceneCount; } }
		/// <summary>The last address OpenURL was given (nothing is opened).</summary>
		public static string openedURL;
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void Quit() { Engine.quit = true; }
		public static void OpenURL(string url) { openedURL = url; }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	public static class Resources {
		/// <summary>The folder text assets are read from.</summary>
		public static string path = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Object Load(string name) {
			if (Engine.prefabs.TryGetValue(name, out Object prefab)) return prefab;
			foreach (string ext in new[] { ".xml", ".txt" }) {
				string file = Path.Combine(path, name + ext);
				if (File.Exists(file)) return new TextAsset { name = name, text = File.ReadAllText(file) };
			}
			return null;
		}
		/// <summary>
		/// UnloadAsset does nothing here; in Unity it frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object asset) { }
	}

	public static class PlayerPrefs {
		/// <summary>The file Save writes and the first read loads.</summary>
		public static string path = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values() {
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path)) {
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			return values;
		}
		internal static void Reset() { values = null; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) {
			return Values().TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue) {
			return Values().TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static void SetInt(string key, int value) { Values()[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values()[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values()) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("exception: " + e); }
		/// <summary>
		/// DrawLine does nothing here; in Unity it draws in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
