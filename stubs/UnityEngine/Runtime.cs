// Stand-in for Unity's Time, Input, Screen, Application, PlayerPrefs, Debug, QualitySettings and
// the GUI value types (GUISkin, GUIStyle, GUIContent, Font), fed by the player.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Grows by the raw frame time given to Advance, a simulated clock; in Unity it is
		/// wall-clock time since startup.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float frameTime)
		{
			deltaTime = frameTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += frameTime;
			frameCount++;
		}

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			realtimeSinceStartup = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// The player holds one finger or presses a key; a touch also counts as mouse button 0.
	/// </summary>
	public static class Input
	{
		private static bool _touching;
		private static Vector2 _touchPos;
		private static int _heldFrames;
		private static bool _keyPressed;
		private static bool _keyDown;

		public static void SetTouch(float x, float y)
		{
			_touching = true;
			_touchPos = new Vector2(x, y);
		}

		public static void ReleaseTouch()
		{
			_touching = false;
			_heldFrames = 0;
		}

		/// <summary>
		/// The key is down for the next frame only.
		/// </summary>
		public static void PressKey()
		{
			_keyPressed = true;
		}

		internal static void BeginFrame()
		{
			_heldFrames = _touching ? _heldFrames + 1 : 0;
			_keyDown = _keyPressed;
			_keyPressed = false;
		}

		internal static void Reset()
		{
			ReleaseTouch();
			_keyPressed = false;
			_keyDown = false;
		}

		public static int touchCount
		{
			get { return _heldFrames > 0 ? 1 : 0; }
		}

		/// <summary>
		/// The index is ignored and the phase is only Began or Stationary; Unity also reports
		/// Moved, and Ended when the finger lifts, while here touchCount just drops to 0 on
		/// release.
		/// </summary>
		public static Touch GetTouch(int index)
		{
			Touch touch = new Touch();
			touch.position = _touchPos;
			touch.phase = _heldFrames == 1 ? TouchPhase.Began : TouchPhase.Stationary;
			return touch;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && _heldFrames > 0;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && _heldFrames == 1;
		}

		public static Vector3 mousePosition
		{
			get { return _touchPos; }
		}

		public static bool anyKeyDown
		{
			get { return _keyDown; }
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed 480 by 320 fields that anything may overwrite, unlike Unity's read-only width and
		/// height that report the real window.
		/// </summary>
		public static int width = 480;
		public static int height = 320;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		public static int level { get; private set; }

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = index;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate;

		/// <summary>
		/// The scene is loaded at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}

		/// <summary>
		/// Only prints the address; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Engine.Print("OpenURL: " + url);
		}
	}

	/// <summary>
	/// Kept in memory; a missing key, null included, reads as the default.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		private static T Get<T>(string key, T defaultValue)
		{
			object value;
			if (key != null && _values.TryGetValue(key, out value) && value is T)
			{
				return (T)value;
			}
			return defaultValue;
		}

		private static void Set(string key, object value)
		{
			if (key != null)
			{
				_values[key] = value;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteAll()
		{
			_values.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print("Log: " + message);
		}

		public static void LogWarning(object message)
		{
			Engine.Print("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Engine.Print("Error: " + message);
		}
	}

	public class Font : Object
	{
		public Font()
		{
			name = string.Empty;
		}

		public Font(string name)
		{
			this.name = name;
		}
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public Font font;
		public float fixedWidth;
		public float fixedHeight;
	}

	public class GUIContent
	{
		public string text = string.Empty;
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle FindStyle(string styleName)
		{
			foreach (GUIStyle style in customStyles)
			{
				if (style.name == styleName)
				{
					return style;
				}
			}
			return null;
		}
	}
}

namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
