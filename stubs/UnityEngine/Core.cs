// Stand-in for the Unity engine: time, screen, input, log, level loading, vibration, saved
// preferences, random numbers, resources and math helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float frameTime;
		static float frameDelta;
		static bool inFixedStep;
		static float fixedTime;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		public static float time { get { return inFixedStep ? fixedTime : frameTime; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

		internal static void Reset()
		{
			frameTime = frameDelta = fixedTime = realtimeSinceStartup = 0;
			frameCount = 0;
			timeScale = 1f;
			inFixedStep = false;
		}

		internal static void BeginFrame(float realDelta)
		{
			frameCount++;
			realtimeSinceStartup += realDelta;
			frameDelta = realDelta * timeScale;
			frameTime += frameDelta;
		}

		internal static void BeginFixedStep()
		{
			fixedTime += fixedDeltaTime;
			inFixedStep = true;
		}

		internal static void EndFixedStep()
		{
			inFixedStep = false;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These start at 1136 by 640 and change only through SetResolution, which applies at once;
		/// Unity reports the real window or device screen size.
		/// </summary>
		public static int width { get; private set; } = 1136;
		public static int height { get; private set; } = 640;

		public static void SetResolution(int w, int h, bool fullscreen = true)
		{
			width = w;
			height = h;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print(message?.ToString());
		}

		public static void LogError(object message)
		{
			Engine.Print("Error: " + message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The level is built at the end of the frame, after every object not kept by
		/// DontDestroyOnLoad is destroyed.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.Print("load level: " + name);
			Engine.RequestLevel(name);
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Engine.Print("vibrate");
		}
	}

	/// <summary>
	/// Kept in memory; read from and saved to the file that the host names.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		public static string path;

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is float f ? f : defaultValue;
		}
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }

		public static void Load(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				if (parts[1] == "int") values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
			}
		}

		public static void Save()
		{
			// Nothing is written unless Load has set a path, and only this call writes the file;
			// Unity also saves its preferences when the application quits.
			if (path == null) return;
			var lines = new List<string>();
			foreach (KeyValuePair<string, object> entry in values) {
				string type = entry.Value is int ? "int" : "float";
				lines.Add(entry.Key + "\t" + type + "\t" + Convert.ToString(entry.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(path, lines);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			// A seed gives System.Random's sequence, so the numbers differ from the ones Unity
			// gives for the same seed.
			generator = new System.Random(seed);
		}

		/// <summary>
		/// The maximum is excluded; with the bounds reversed the result lies in (max, min].
		/// </summary>
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return generator.Next(min, max);
			return min - generator.Next(0, min - max);
		}

		/// <summary>
		/// Both ends are included.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (float)(generator.Next(0, (1 << 24) + 1) / (double)(1 << 24)) * (max - min);
		}
	}

	/// <summary>
	/// Reads Resources/&lt;path&gt;.* beside the program: a .wav gives an AudioClip, a .png a Sprite.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		public static Object Load(string path)
		{
			Object result;
			if (cache.TryGetValue(path, out result)) return result;
			string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(basePath + ".wav")) {
				byte[] data = File.ReadAllBytes(basePath + ".wav");
				int byteRate = BitConverter.ToInt32(data, 28);
				int dataSize = BitConverter.ToInt32(data, 40);
				result = new AudioClip(name, byteRate > 0 ? dataSize / (float)byteRate : 0f);
			}
			else if (File.Exists(basePath + ".png")) {
				byte[] data = File.ReadAllBytes(basePath + ".png");
				int w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				int h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				// The size assumes 100 pixels per unit, the Unity import default, so a sprite
				// imported with another setting would have a different size in Unity.
				result = new Sprite(name, new Vector2(w / 100f, h / 100f));
			}
			cache[path] = result;
			return result;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Clamp01(float f) { return Math.Max(0f, Math.Min(1f, f)); }
	}
}
