// Stand-in for Unity's static services: Debug, Application, Handheld, Time, Random (seedable),
// PlayerPrefs (kept in a file), JsonUtility (System.Text.Json), Input and the serialization attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.All)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.All)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.All)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
	[AttributeUsage(AttributeTargets.All)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.All)] public sealed class HideInInspector : Attribute { }

	public static partial class Debug {
		// Each line the game logs is printed, so a run shows what happens.
		public static Action<string> Output = Console.WriteLine;
		public static void Log(object message) { Output("[log] " + message); }
		public static void LogWarning(object message) { Output("[warning] " + message); }
		public static void LogError(object message) { Output("[error] " + message); }
		public static void LogException(Exception e) {
			Output("[exception] " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
			Exceptions.Add(e);
		}
		// exceptions the game raised inside messages, as Unity's console would show them
		public static readonly List<Exception> Exceptions = new List<Exception>();
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, OSXEditor, LinuxPlayer }
	public static partial class Application {
		/// <summary>
		/// Always Android, whatever the host; Unity reports the platform the player actually runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Only prints the URL, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Output("[open url] " + url); }
		/// <summary>
		/// Only prints, and the run goes on; Unity closes the player outside the editor.
		/// </summary>
		public static void Quit() { Debug.Output("[quit]"); }
	}

	public static partial class Handheld {
		public static void Vibrate() { Debug.Output("[vibrate]"); }
	}

	public static partial class Time {
		public static float deltaTime { get { return EngineLoop.FrameTime; } }
		public static float time { get { return EngineLoop.time; } }
		/// <summary>
		/// deltaTime above ignores this field, unlike Unity, which scales deltaTime by timeScale.
		/// </summary>
		public static float timeScale = 1f;
		public static int frameCount { get { return EngineLoop.frameCount; } }
	}

	public static partial class Random {
		// seed: the setting UNITY_RANDOM_SEED (1 by default), so a run on the same input is the same run
		static System.Random rng = Seeded();
		static System.Random Seeded() {
			int.TryParse(Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED") ?? "1", out int s);
			return new System.Random(s);
		}
		public static void InitState(int seed) { rng = new System.Random(seed); }
		internal static void Reseed() { rng = Seeded(); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// Never returns max, where Unity's float Range may.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public static partial class PlayerPrefs {
		// kept in the file that the setting UNITY_PLAYERPREFS names (PlayerPrefs.json in the working folder by default)
		static Dictionary<string, string> data;
		static string loadedFrom;
		static string PathNow { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.json"; } }
		static Dictionary<string, string> Data {
			get {
				if (data == null || loadedFrom != PathNow) {
					loadedFrom = PathNow;
					data = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom)) : new Dictionary<string, string>();
				}
				return data;
			}
		}
		/// <summary>
		/// Writes the file on every change, where Unity writes on Save or on quit.
		/// </summary>
		static void Set(string key, string v) { Data[key] = v; Save(); }
		static string Get(string key) { return Data.TryGetValue(key, out string v) ? v : null; }
		public static void Save() { File.WriteAllText(PathNow, JsonSerializer.Serialize(Data)); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return int.TryParse(Get(key), out int v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) {
			return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { Data.Remove(key); Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }
	}

	public static partial class JsonUtility {
		// hands on to System.Text.Json, fields included
		internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions {
			IncludeFields = true, NumberHandling = JsonNumberHandling.AllowReadingFromString,
			Converters = { new JsonStringEnumConverter() }
		};
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, Options); }
		public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, Options); }
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), Options); }
		/// <summary>
		/// pretty is ignored, so the output is always compact, unlike Unity.
		/// </summary>
		public static string ToJson(object obj, bool pretty) { return ToJson(obj); }
	}

	public enum KeyCode { None, Escape, Space, Return }

	public static partial class Input {
		// The host names what the finger is on: a tap holds the button down for one frame at that object.
		public static GameObject touchTarget;
		internal static int downFrame = -1;
		public static Vector3 mousePosition;
		public static void Tap(GameObject target) {
			touchTarget = target;
			mousePosition = target != null ? target.transform.position : Vector3.zero;
			downFrame = EngineLoop.frameCount;
		}
		public static bool GetMouseButtonDown(int button) { return button == 0 && downFrame == EngineLoop.frameCount; }
		/// <summary>
		/// Reports up in the same frame as down, where Unity reports them in separate frames.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && downFrame == EngineLoop.frameCount; }
		public static bool GetMouseButton(int button) { return button == 0 && downFrame == EngineLoop.frameCount; }
		/// <summary>
		/// Always false, so no key is ever pressed in this stub.
		/// </summary>
		public static bool GetKeyDown(KeyCode k) { return false; }
		public static int touchCount { get { return GetMouseButton(0) ? 1 : 0; } }
		public static float GetAxis(string axis) { return 0f; }
	}

	public static partial class Screen {
		public static int width = 750;
		public static int height = 1334;
	}
}
