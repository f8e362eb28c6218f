// Stand-in for the Unity engine's runtime services (Time, PlayerPrefs, Resources, Application,
// AsyncOperation, WaitForSeconds, Input, Screen, QualitySettings, Social, LayerMask) and its attributes
// and enums, for the members the game's scripts use. Input is set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	/// <summary>Saved values by key, each kept with its type as on a phone; held in memory.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.Load(path); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Host.Load(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>The phone the game targets; the host may set another.</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string loadedLevelName { get; internal set; } = string.Empty;

		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.LoadLevelAsync(name); }
		public static void Quit() { Host.QuitRequested = true; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>The player's fingers, tilt, keys and mouse, as the host sets them.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>Mouse movement this frame ("Mouse X", "Mouse Y") and whether button 0 is held.</summary>
		public static Vector2 mouse;
		public static bool mouseHeld;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static float GetAxis(string axisName) { return axisName == "Mouse X" ? mouse.x : axisName == "Mouse Y" ? mouse.y : 0; }
	}

	public static class Screen
	{
		public static int height = 1080;
	}

	public static class QualitySettings
	{
		public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			int layer;
			return Host.Layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}

	/// <summary>Sign-in stand-in: the local user signs in at once.</summary>
	public static class Social
	{
		public sealed class LocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}

		public static readonly LocalUser localUser = new LocalUser();

		public static void ShowAchievementsUI() { }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
