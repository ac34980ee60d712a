// Stand-in for the Unity engine's runtime services: Time, Debug, Application (scene loading), PlayerPrefs,
// Input, GUILayout, Resources and the script attributes. Input and the scene list come from Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The frame's seconds times timeScale.</summary>
		public static float deltaTime { get; internal set; }

		/// <summary>Scaled seconds since the host started.</summary>
		public static float time { get; internal set; }

		public static float timeScale { get; set; } = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;

		/// <summary>The loaded scene's index in the host's scene list.</summary>
		public static int loadedLevel => Host.Scenes.IndexOf(loadedLevelName);

		/// <summary>At the end of the frame, every scene object not kept by DontDestroyOnLoad goes and the scene is built.</summary>
		public static void LoadLevel(string name)
		{
			if (Host.Scenes.Contains(name)) Scene.levelToLoad = name;
			else Debug.LogError($"Level '{name}' couldn't be loaded because it has not been added to the build settings.");
		}

		/// <summary>No browser here: prints the address.</summary>
		public static void OpenURL(string url) => Console.WriteLine("[open] " + url);
	}

	/// <summary>Values live in memory; Save writes them to Host.PrefsPath, read back at first use.</summary>
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static Store Values => store ??= File.Exists(Host.PrefsPath)
			? JsonSerializer.Deserialize<Store>(File.ReadAllText(Host.PrefsPath))
			: new Store();

		static T Get<T>(Dictionary<string, T> values, string key, T defaultValue) =>
			values.TryGetValue(key, out T value) ? value : defaultValue;

		static void Set<T>(Dictionary<string, T> values, string key, T value)
		{
			DeleteKey(key);
			values[key] = value;
		}

		public static int GetInt(string key, int defaultValue = 0) => Get(Values.Ints, key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(Values.Floats, key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(Values.Strings, key, defaultValue);
		public static void SetInt(string key, int value) => Set(Values.Ints, key, value);
		public static void SetFloat(string key, float value) => Set(Values.Floats, key, value);
		public static void SetString(string key, string value) => Set(Values.Strings, key, value);

		public static bool HasKey(string key) =>
			Values.Ints.ContainsKey(key) || Values.Floats.ContainsKey(key) || Values.Strings.ContainsKey(key);

		public static void DeleteKey(string key)
		{
			Values.Ints.Remove(key);
			Values.Floats.Remove(key);
			Values.Strings.Remove(key);
		}

		public static void DeleteAll() => store = new Store();

		public static void Save() => File.WriteAllText(Host.PrefsPath, JsonSerializer.Serialize(Values));
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Space, A, S, F }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>This frame's input, as the host set it.</summary>
	public static class Input
	{
		internal static Touch[] frameTouches = new Touch[0];
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseDown, mouseUp;

		public static Touch[] touches => frameTouches;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	/// <summary>What an OnGUI pass draws goes to Host.Drawn; a button is true in the frame the host clicks it.</summary>
	public static class GUILayout
	{
		public static void Label(string text) => Host.Drawn.Add(text);

		public static bool Button(string text)
		{
			Host.Drawn.Add("[" + text + "]");
			return Host.clicked == text;
		}

		public static void BeginHorizontal() => Host.Drawn.Add("<row>");

		public static void EndHorizontal() => Host.Drawn.Add("</row>");
	}

	public static class Resources
	{
		/// <summary>The game's art isn't here: a blank placeholder object named after the path.</summary>
		public static Object Load(string path) => new GameObject(path) { prefab = true };
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	/// <summary>Bounds the inspector's slider; not enforced on the value.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public readonly float min, max;

		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	/// <summary>AddComponent adds the required type first when the object lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type) { this.type = type; }
	}
}
