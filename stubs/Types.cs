// Stand-in for Unity's value types and services that the game calls: Vector3, Quaternion, Color,
// Color32, Mathf, Random, Time, Debug, Application, Resources, PlayerPrefs, WWW, TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		/// <summary>
		/// Keeps only the Euler angles it was made from; Unity's Quaternion stores x, y, z and w
		/// and converts Euler angles into them.
		/// </summary>
		public Vector3 eulerAngles;
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Mathf
	{
		/// <summary>
		/// Only the int overload exists here; Unity's Mathf.Max also takes floats and lists of
		/// values.
		/// </summary>
		public static int Max(int a, int b) { return a > b ? a : b; }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		static int seedValue;
		public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random(value); } }
		/// <summary>min to max-1; min when max is not above it.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Besides printing, each error is added to EngineHost.Errors, which the tests expect to
		/// stay empty; Unity's LogError only logs.
		/// </summary>
		public static void LogError(object message)
		{
			EngineHost.Errors.Add(Convert.ToString(message));
			Console.WriteLine("[error] " + message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		/// <summary>
		/// Always true here; in Unity it is false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		/// <summary>Loads at the end of the frame: scene objects not kept are destroyed, then the host builds the level.</summary>
		public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }
		/// <summary>There is no browser: the URL is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		public static Object Load(string path)
		{
			Object asset;
			if (cache.TryGetValue(path, out asset)) return asset;
			if (EngineHost.ResourceLoader == null) return null;
			asset = EngineHost.MakeAsset(EngineHost.ResourceLoader, path);
			if ((object)asset != null) cache[path] = asset;
			return asset;
		}
		/// <summary>Nothing is freed: every asset stays in the cache.</summary>
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Key-value saves kept in the file that PLAYERPREFS_FILE names (PlayerPrefs.txt by default).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				}
				return values;
			}
		}

		internal static void Reload() { values = null; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : string.Empty; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}
}
