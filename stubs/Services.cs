// Stand-in for the Unity engine: time, input, screen, application, log, PlayerPrefs kept in a file,
// Random, Resources read from JSON assets, JsonUtility and the scene manager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
	}

	public enum KeyCode { None, Space, Escape, Return, UpArrow, DownArrow, LeftArrow, RightArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		/// <summary>For the host: the key goes down or up, seen from the next frame.</summary>
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed && held.Remove(key)) up.Add(key);
		}

		internal static void EndFrame() { down.Clear(); up.Clear(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, whereas Unity reports the current screen or window
		/// size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum SystemLanguage { English = 10, Russian = 30, Unknown = 43 }
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		public static SystemLanguage systemLanguage
		{
			// Only Russian is told apart here and every other culture reads as English, while
			// Unity reports the device's own language.
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English; }
		}

		/// <summary>
		/// Always false in this stub; Unity returns true when running inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }

		internal static void Log(string message, string stackTrace, LogType type) { logMessageReceived?.Invoke(message, stackTrace, type); }
	}

	public static class Debug
	{
		/// <summary>
		/// Always true here; Unity gives true only in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		/// <summary>Whether Debug's lines are printed; the host prints them, tests may turn this off.</summary>
		public static bool print = true;

		public static void Log(object message) { Log(message, LogType.Log); }
		public static void LogError(object message) { Log(message, LogType.Error); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args), LogType.Log); }

		internal static void Log(object message, LogType type)
		{
			var text = message == null ? "Null" : message.ToString();
			if (print) Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.Log(text, type == LogType.Exception ? Environment.StackTrace : "", type);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in a PlayerPrefs.json file beside the program and read once on first use, where
		/// Unity keeps prefs in platform storage such as the registry.
		/// </summary>
		static Dictionary<string, string> values;
		static string file { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); } }

		static Dictionary<string, string> all
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				return values;
			}
		}

		static string Get(string key) { return all.TryGetValue(key, out var v) ? v : null; }

		public static int GetInt(string key, int defaultValue = 0) { var v = Get(key); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0f) { var v = Get(key); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static void SetInt(string key, int value) { all[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { all[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { all[key] = value; }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(all)); }
		public static void DeleteAll() { all.Clear(); Save(); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		/// <summary>
		/// Built on NextDouble, which stays below 1, so max itself is never returned, unlike
		/// Unity's float Range, which includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		/// <summary>
		/// Likewise below 1.0 here, while Unity's value can be 1.0.
		/// </summary>
		public static float value { get { return (float)random.NextDouble(); } }
	}

	public static class JsonUtility
	{
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			using (var doc = JsonDocument.Parse(json)) Serializer.Fill(objectToOverwrite, doc.RootElement);
		}
	}

	/// <summary>Assets are the JSON files under Resources beside the program; their "m_Script" names the class.</summary>
	public static class Resources
	{
		static List<KeyValuePair<string, Object>> assets;
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		static void Init()
		{
			if (assets != null) return;
			assets = new List<KeyValuePair<string, Object>>();
			var root = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(root)) return;
			var docs = new List<JsonDocument>();
			foreach (var file in Directory.GetFiles(root, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
			{
				var doc = JsonDocument.Parse(File.ReadAllText(file));
				var typeName = doc.RootElement.GetProperty("m_Script").GetString();
				var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
				var asset = (Object)Activator.CreateInstance(type);
				asset.name = Path.GetFileNameWithoutExtension(file);
				var folder = Path.GetRelativePath(root, Path.GetDirectoryName(file)).Replace('\\', '/');
				assets.Add(new KeyValuePair<string, Object>(folder, asset));
				docs.Add(doc);
			}
			for (int i = 0; i < docs.Count; i++) Serializer.Fill(assets[i].Value, docs[i].RootElement);
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			Init();
			return assets.Where(a => a.Key == path || a.Key.StartsWith(path + "/")).Select(a => a.Value).OfType<T>().ToArray();
		}

		internal static Object Resolve(string name, Type type)
		{
			if (string.IsNullOrEmpty(name)) return null;
			Init();
			if (typeof(ScriptableObject).IsAssignableFrom(type))
				return assets.Select(a => a.Value).FirstOrDefault(a => a.name == name && type.IsInstanceOfType(a));
			var key = type.Name + "/" + name;
			if (!placeholders.TryGetValue(key, out var o))
			{
				if (type == typeof(GameObject))
				{
					var model = Engine.MakePrefab(new GameObject(name));
					model.AddComponent<Animator>();
					o = model;
				}
				else o = (Object)Activator.CreateInstance(type);
				o.name = name;
				placeholders[key] = o;
			}
			return o;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string pending;
		static Scene active;

		/// <summary>For the host: the code that builds a scene's objects when it is loaded.</summary>
		public static void Register(string sceneName, Action build) { builders[sceneName] = build; }

		public static void LoadScene(string sceneName) { pending = sceneName; }
		public static Scene GetActiveScene() { return active; }

		internal static bool LoadPending()
		{
			if (pending == null) return false;
			var name = pending;
			pending = null;
			Engine.UnloadScene();
			active = new Scene { name = name };
			if (builders.TryGetValue(name, out var build)) build();
			else Debug.LogError("Scene '" + name + "' couldn't be loaded");
			return true;
		}
	}
}
