// Stand-in for the engine's runtime services: simulated Time, Input set by the player or a test,
// Screen, Application, Debug (to standard output), Resources from registered assets, PlayerPrefs
// kept in a file, and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class Time
	{
		static float current, fixedCurrent;
		static bool inFixedStep;
		const float frameDelta = 1f / 60f;

		public static float time { get { return inFixedStep ? fixedCurrent : current; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float fixedTime { get { return fixedCurrent; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		/// <summary>No time scale is set, so the game's clock is the real one of the simulation.</summary>
		public static float realtimeSinceStartup { get { return current; } }
		public static int frameCount { get; private set; }

		internal static void BeginFrame()
		{
			frameCount++;
			current += frameDelta;
		}
		internal static void BeginFixedStep() { fixedCurrent += fixedDeltaTime; inFixedStep = true; }
		internal static void EndFixedStep() { inFixedStep = false; }
		internal static void Reset()
		{
			current = fixedCurrent = 0f;
			frameCount = 0;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<(KeyCode key, bool press)> queued = new List<(KeyCode, bool)>();
		static Vector3 pointer, queuedPointer;

		public static Vector3 mousePosition { get { return pointer; } }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }

		/// <summary>Stand-in's own: the pointer (screen pixels, origin bottom left) from the next frame on.</summary>
		public static void SetPointer(float x, float y) { queuedPointer = new Vector3(x, y, 0f); }
		/// <summary>Stand-in's own: a key or button pressed or released; each change lands in a frame of its own.</summary>
		public static void Queue(KeyCode key, bool press) { queued.Add((key, press)); }

		internal static void BeginFrame()
		{
			down.Clear();
			up.Clear();
			pointer = queuedPointer;
			while (queued.Count > 0)
			{
				var (key, press) = queued[0];
				if (press ? held.Contains(key) : !held.Contains(key)) { queued.RemoveAt(0); continue; }
				if ((press ? up : down).Contains(key)) break;
				queued.RemoveAt(0);
				if (press) { held.Add(key); down.Add(key); }
				else { held.Remove(key); up.Add(key); }
			}
		}
		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); queued.Clear();
			pointer = queuedPointer = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static RuntimePlatform? platformSet;
		static string persistentPath;

		public static int loadedLevel { get; internal set; }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return Engine.EditorMode; } }
		/// <summary>Android as the game is built for, or the editor's platform when the player runs as the editor.</summary>
		public static RuntimePlatform platform
		{
			get { return platformSet ?? (Engine.EditorMode ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android); }
			set { platformSet = value; }
		}
		public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");
		/// <summary>Where the prefs file lives; a test points it at a folder of its own.</summary>
		public static string persistentDataPath
		{
			get { return persistentPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "CrazySlingshot"); }
			set { persistentPath = value; PlayerPrefs.Unload(); }
		}
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void LoadLevel(string name)
		{
			int index = Engine.SceneIndex(name);
			if (index < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else Engine.RequestLoad(index);
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get; set; }
		/// <summary>Stand-in's own: each line logged, for the player and tests to read back.</summary>
		public static event Action<string> Logged;

		static void Write(string line)
		{
			Console.WriteLine(line);
			Logged?.Invoke(line);
		}
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception); }
	}

	public class AsyncOperation : YieldInstruction, IWait
	{
		bool IWait.keepWaiting { get { return false; } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Stand-in's own: an asset that Load finds at this path (without extension).</summary>
		public static void Register(string path, Object asset) { assets[path] = asset; }
		public static Object Load(string path)
		{
			assets.TryGetValue(path, out Object asset);
			return asset;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		/// <summary>No asset memory is held apart from the registry, so there is nothing to unload.</summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath))
						foreach (var kv in JsonConvert.DeserializeObject<Dictionary<string, Newtonsoft.Json.Linq.JToken>>(File.ReadAllText(FilePath)))
						{
							var v = kv.Value;
							values[kv.Key] = v.Type == Newtonsoft.Json.Linq.JTokenType.Integer ? (object)v.ToObject<int>() : v.ToObject<string>();
						}
				}
				return values;
			}
		}
		/// <summary>Forgets what is in memory; the next read comes from the prefs file, as at a new start.</summary>
		internal static void Unload() { values = null; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void Save()
		{
			if (values == null) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
