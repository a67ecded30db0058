// Stand-in for the Unity engine (not Unity's code, written from the scripts' calls):
// Time, Application, Screen, RenderSettings, Debug, PlayerPrefs, Resources, Input, Touch,
// TouchPhase, KeyCode.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	// 30 frames a second: deltaTime = timeScale / 30; FixedUpdate runs once per 1/30 s of scaled
	// time (so once a frame at timeScale 1, never at 0), with deltaTime = 1/30 inside it.
	public static class Time
	{
		internal const float FixedStep = 1f / 30f;
		internal static double now;
		internal static bool inFixed;
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime => inFixed ? FixedStep : timeScale / 30f;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; } = -1;

		// Loads at the end of the current frame.
		public static void LoadLevel(string name) => Engine.QueueLoad(name);
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width => 480;
		public static int height => 800;
	}

	public static class RenderSettings
	{
		public static float fogEndDistance { get; set; } = 300f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());
	}

	// In memory; after UseFile(path) they are loaded from that file and Save() writes them there.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		static string s_file;

		public static void UseFile(string path)
		{
			s_file = path;
			s_values.Clear();
			if (!File.Exists(path)) return;
			var data = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path));
			foreach (var kv in data)
			{
				string v = kv.Value[1];
				s_values[kv.Key] = kv.Value[0] switch
				{
					"int" => (object)int.Parse(v, CultureInfo.InvariantCulture),
					_ => float.Parse(v, CultureInfo.InvariantCulture),
				};
			}
		}

		public static void Save()
		{
			if (s_file == null) return;
			var data = new SortedDictionary<string, string[]>(StringComparer.Ordinal);
			foreach (var kv in s_values)
				data[kv.Key] = kv.Value switch
				{
					int i => new[] { "int", i.ToString(CultureInfo.InvariantCulture) },
					_ => new[] { "float", ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) },
				};
			File.WriteAllText(s_file, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
		}

		internal static void Clear() { s_values.Clear(); s_file = null; }

		// Host entry: every saved key and its value as text, sorted by key.
		public static IEnumerable<KeyValuePair<string, string>> All()
		{
			var list = new List<KeyValuePair<string, string>>();
			foreach (var kv in s_values)
				list.Add(new KeyValuePair<string, string>(kv.Key, Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
			list.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
			return list;
		}

		public static int GetInt(string key, int defaultValue = 0) => s_values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => s_values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) => s_values[key] = value;
		public static void SetFloat(string key, float value) => s_values[key] = value;
		public static bool HasKey(string key) => s_values.ContainsKey(key);
	}

	// Reads Resources/<path>.json beside the program.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
		public int tapCount { get; internal set; }
	}

	// The host sets this frame's input with the Simulate* entries before Engine.Frame(); mouse
	// presses, keys and touches last one frame (the host sets a held finger again each frame).
	public static class Input
	{
		static bool s_mouseDown;
		static Vector3 s_mousePosition;
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		static Touch[] s_touches = new Touch[0];

		public static Vector3 mousePosition => s_mousePosition;
		public static bool GetMouseButtonDown(int button) => button == 0 && s_mouseDown;
		public static bool GetKeyDown(KeyCode key) => s_keys.Contains(key);
		public static int touchCount => s_touches.Length;
		public static Touch GetTouch(int index) => s_touches[index];
		public static Touch[] touches => (Touch[])s_touches.Clone();

		public static void SimulateMouseDown(Vector3 screenPos) { s_mouseDown = true; s_mousePosition = screenPos; }
		public static void SimulateTouch(Vector2 screenPos, TouchPhase phase, int tapCount = 1) =>
			s_touches = new[] { new Touch { position = screenPos, phase = phase, tapCount = tapCount } };
		public static void SimulateKeyDown(KeyCode key) => s_keys.Add(key);

		internal static void EndFrame() { s_mouseDown = false; s_keys.Clear(); s_touches = new Touch[0]; }
		internal static void ResetAll() { EndFrame(); s_mousePosition = Vector3.zero; }
	}
}
