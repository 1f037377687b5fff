// Stand-in for the Unity engine (namespace UnityEngine): the player loop that a host drives (scenes,
// frames, time), and the application, screen, phone and resource calls of the game's scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's handle on the engine: it registers the build's scenes, loads the first and runs
	/// the frames, each as Unity runs one.
	/// </summary>
	public static class Engine
	{
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool built;
		internal static int pendingLevel = -1;

		/// <summary>The objects of the loaded scene, in the order they were made.</summary>
		public static List<GameObject> objects = new List<GameObject>();
		/// <summary>Seconds of one frame, before Time.timeScale.</summary>
		public static float frameStep = 1f / 30;
		public static bool quit;

		/// <summary>Registers the build's scenes in build order, each a name and a method that builds its objects.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void ClearScenes() { scenes.Clear(); }

		public static int IndexOf(string name) { return scenes.FindIndex(s => s.Key == name); }

		/// <summary>Replaces the scene with the one at that build index, then wakes each of its components.</summary>
		public static void Load(int index)
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
			objects = new List<GameObject>();
			pendingLevel = -1;
			built = false;
			Application.loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			scenes[index].Value();
			built = true;
			foreach (Component component in objects.SelectMany(o => o.components).ToArray())
				Call(component, "Awake");
			Console.WriteLine("[scene] " + scenes[index].Key + " loaded");
		}

		/// <summary>One frame: Start, Update, the coroutines, LateUpdate and OnGUI, then a scene load asked for.</summary>
		public static void Frame()
		{
			Time.deltaTime = frameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Running().Where(b => !b.started).ToArray())
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			Run("Update");
			foreach (MonoBehaviour behaviour in Running())
				behaviour.coroutines.RemoveAll(c => !c.Step());
			Run("LateUpdate");
			// As Unity does, a touch that ends is handed to OnGUI as an event first; then the
			// repaint, which records what is drawn.
			if (Input.Click())
				Run("OnGUI");
			GUI.BeginRepaint();
			foreach (GUITexture texture in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<GUITexture>())
				if (texture.enabled && texture.texture)
					GUI.Record("guitexture", texture.texture.name, texture.pixelInset);
			Run("OnGUI");
			GUI.EndRepaint();
			Input.EndFrame();
			if (pendingLevel >= 0)
				Load(pendingLevel);
		}

		/// <summary>The enabled behaviours on active objects, of the loaded scene.</summary>
		static IEnumerable<MonoBehaviour> Running()
		{
			return objects.ToArray().Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.ToArray())
				.OfType<MonoBehaviour>().Where(b => b.enabled && !b.destroyed);
		}

		static void Run(string message)
		{
			foreach (MonoBehaviour behaviour in Running().ToArray())
				if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
				{
					if (message == "OnGUI")
						GUI.Reset();
					Call(behaviour, message);
				}
		}

		/// <summary>Calls a message method, public or not, where the component has it; the value goes in where it takes one.</summary>
		internal static object Call(Component component, string name, object value = null)
		{
			Type type = component.GetType();
			MethodInfo method;
			if (!methods.TryGetValue((type, name), out method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				methods[(type, name)] = method;
			}
			if (method == null)
				return null;
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			return method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float timeSinceLevelLoad { get; internal set; }
		internal static float time;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>Loads the scene at the end of this frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static void LoadLevel(string name)
		{
			int index = Engine.IndexOf(name);
			if (index < 0)
				Console.WriteLine("[scene] " + name + " is not in the build");
			else
				LoadLevel(index);
		}

		public static void OpenURL(string url) { Console.WriteLine("[phone] opens " + url); }

		/// <summary>Saves the PlayerPrefs, as Unity does on quitting, and ends the game.</summary>
		public static void Quit()
		{
			Console.WriteLine("[phone] the game quits");
			PlayerPrefs.Save();
			Engine.quit = true;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("[phone] vibrates"); }
	}

	public static class Resources
	{
		/// <summary>The texture of that name among the game's art, or null where there is none.</summary>
		public static Object Load(string path)
		{
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
				return null;
			return new Texture2D { name = path };
		}
	}

	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();
		static string file;

		/// <summary>Reads the saved prefs from the host's file, where it exists; Save writes them there.</summary>
		public static void Open(string path)
		{
			file = path;
			prefs.Clear();
			if (!File.Exists(path))
				return;
			foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t')))
				prefs[line[0]] = line[1] == "int" ? int.Parse(line[2]) : line[1] == "float" ? float.Parse(line[2], System.Globalization.CultureInfo.InvariantCulture) : (object)line[2];
		}

		public static IEnumerable<KeyValuePair<string, object>> All { get { return prefs; } }

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }

		public static void Save()
		{
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t"
				+ Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture)));
		}
	}
}
