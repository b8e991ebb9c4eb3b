// A stand-in for the Unity engine: time, input fed by the host, the screen, player prefs in memory and the application.
// There is no device: the host sets the touches and key presses of each frame.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Time {
		public static float timeScale { get; set; } = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }

		/// The frame's time is scaled by timeScale.
		internal static void Advance(float seconds) {
			deltaTime = seconds * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}

		internal static void Reset() {
			timeScale = 1;
			deltaTime = time = timeSinceLevelLoad = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

		/// The host's touches for the coming frame.
		public static void SetTouches(params Touch[] frameTouches) {
			touches.Clear();
			touches.AddRange(frameTouches);
		}

		/// The host presses a key in the coming frame.
		public static void PressKey(KeyCode key) => pressed.Add(key);

		internal static void EndFrame() {
			touches.Clear();
			pressed.Clear();
		}
	}

	public class TouchScreenKeyboard {
		public static bool visible { get; set; }
	}

	public sealed class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	/// The host may set the size of its pretend screen.
	public static class Screen {
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// From min up to, not including, max.
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Application {
		/// A folder the host may set.
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "persistentDataPath");
		public static bool isPlaying { get; internal set; } = true;

		/// There is no browser: the address is written to the console.
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

		/// Ends the player loop: isPlaying turns false.
		public static void Quit() => isPlaying = false;
	}
}
