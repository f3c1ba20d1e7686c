// Stand-in for Unity's engine: time, screen, settings, levels, resources and layers.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		internal static float time;
		internal static int frameCount;
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width, height;
		// the display's own resolution, which the host sets
		public static Resolution currentResolution;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		static string file;

		// the host names the file that keeps the settings; none keeps them in memory
		public static void open(string path)
		{
			file = path;
			prefs = path != null && File.Exists(path)
				? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
				: new Dictionary<string, string>();
		}

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { return HasKey(key) ? int.Parse(prefs[key], CultureInfo.InvariantCulture) : 0; }
		public static float GetFloat(string key) { return HasKey(key) ? float.Parse(prefs[key], CultureInfo.InvariantCulture) : 0; }
		public static string GetString(string key) { return HasKey(key) ? prefs[key] : ""; }
		public static void SetInt(string key, int value) { set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { set(key, value); }

		static void set(string key, string value)
		{
			prefs[key] = value;
			if (file != null)
			{
				// Every set is written to the file at once, unlike Unity, which writes PlayerPrefs
				// on Save or on quit.
				File.WriteAllText(file, JsonSerializer.Serialize(prefs));
			}
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Host.level; } }

		// the level goes at the end of the frame
		public static void LoadLevel(int index)
		{
			Host.next = index;
		}

		public static void LoadLevel(string name)
		{
			Host.next = Host.levels.FindIndex(s => s.name == name);
		}

		public static void Quit()
		{
			Host.quit = true;
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object prefab;
			return Host.prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	public static class LayerMask
	{
		static List<string> layers = new List<string> { "Default" };

		public static int NameToLayer(string layerName)
		{
			// An unknown name is added here and given the next number, unlike Unity, which returns
			// -1 for a layer that is not defined.
			if (!layers.Contains(layerName))
			{
				layers.Add(layerName);
			}
			return layers.IndexOf(layerName);
		}
	}
}
