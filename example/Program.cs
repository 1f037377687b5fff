// The start: plays the Unity engine's part for the game. It loads the first scene on a 1280x720
// screen and runs the frames, 30 a second, from commands typed one a line.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const string Help = "commands: tap X Y | down ID X Y | move ID X Y | up ID | wait SECONDS | tilt X | axis NAME VALUE"
		+ " | wheels RPM SLIP | pose X Z YAW | finish | crash | screen | objects | prefs";

	public static void Main(string[] args)
	{
		// With no argument the game starts at the Splash scene; the prefs file name is relative,
		// so it resolves against the working directory.
		Boot(args.Length > 0 ? args[0] : "Splash", "PlayerPrefs.txt");
		string line;
		// The loop ends when Application.Quit sets Engine.quit, or when ReadLine returns null at
		// the end of input.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>Starts the game at the scene named, with the PlayerPrefs kept in the file named.</summary>
	public static void Boot(string sceneName, string prefsFile)
	{
		// Screen size and frame step are set before any scene loads, because At and the scripts'
		// layout read Screen during the first frames.
		Screen.width = 1280;
		Screen.height = 720;
		Engine.frameStep = 1f / 30;
		Engine.quit = false;
		Time.timeScale = 1;
		Input.Clear();
		// Prefs are opened before Load, so that anything a scene reads from PlayerPrefs during
		// Awake already sees the file's values.
		PlayerPrefs.Open(prefsFile);
		Scenes.Register();
		int index = Engine.IndexOf(sceneName);
		// IndexOf gives -1 for an unknown name, and Math.Max turns that into 0, the first
		// registered scene.
		if (index < 0)
			Console.WriteLine("no scene " + sceneName + ": starting at the first");
		Engine.Load(Math.Max(0, index));
	}

	/// <summary>Runs one typed command; a wrong one prints one line saying so.</summary>
	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		float[] numbers = new float[words.Length];
		// numbers[i] holds the word after the command at position i, so numbers[0] parses
		// words[1]; All stops at the first word that fails, and invariant culture makes "0.5"
		// parse the same everywhere.
		bool numeric = words.Skip(1).Select((w, i) => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])).All(ok => ok);
		GameObject car = Engine.objects.FirstOrDefault(o => o.GetComponent<PlayerCarScript>() != null);
		// The key joins the command, its argument count and "?" when any argument is not a number:
		// "tap 100 200" gives "tap 2", "axis Horizontal 1" gives "axis 2?", and "tap 1 2 3" gives
		// "tap 3", which falls to default.
		switch (words[0] + " " + (words.Length - 1) + (numeric ? "" : "?"))
		{
			case "tap 2":
				// Takes the lowest finger id from 0 to 9 not already down, so a tap leaves fingers
				// held by down untouched.
				int finger = Enumerable.Range(0, 10).First(id => !Input.touches.Any(t => t.fingerId == id));
				// Two frames are needed so that the touch is seen beginning and then ending, which
				// is what lets a GUI button report a click.
				Input.Press(finger, At(numbers[0], numbers[1]));
				Engine.Frame();
				Input.Release(finger);
				Engine.Frame();
				break;
			case "down 3":
				Input.Press((int)numbers[0], At(numbers[1], numbers[2]));
				Engine.Frame();
				break;
			case "move 3":
				if (Input.Move((int)numbers[0], At(numbers[1], numbers[2])))
					Engine.Frame();
				else
					Console.WriteLine("finger " + words[1] + " is not down");
				break;
			case "up 1":
				if (Input.Release((int)numbers[0]))
					Engine.Frame();
				else
					Console.WriteLine("finger " + words[1] + " is not down");
				break;
			case "wait 1":
				// The frame count is the seconds divided by the unscaled step and rounded: "wait
				// 2" at 1/30 runs 60 frames; timeScale changes only each frame's deltaTime.
				for (int frame = 0; frame < Math.Round(numbers[0] / Engine.frameStep) && !Engine.quit; frame++)
					Engine.Frame();
				break;
			case "tilt 1":
				// No frame runs here; the tilt takes effect in the frames of a later command.
				Input.acceleration = new Vector3(numbers[0], 0, 0);
				break;
			case "axis 2?":
				float value;
				// The axis value is parsed again on its own, because the name in words[1] is what
				// made numeric false.
				if (float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
					Input.SetAxis(words[1], value);
				else
					Console.WriteLine("not a number: " + words[2]);
				break;
			case "wheels 2":
			case "pose 3":
			case "finish 0":
			case "crash 0":
				if (car == null)
					Console.WriteLine("no car in this scene");
				else
					Drive(car, words[0], numbers);
				break;
			case "screen 0":
				GUI.drawn.ForEach(d => Console.WriteLine(d));
				break;
			case "objects 0":
				// Only active objects are listed; each component's public fields are printed
				// through Show, and each object's first component is skipped.
				foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
				{
					Console.WriteLine(o.name + " at " + o.transform.position);
					foreach (Component c in o.GetComponents().Skip(1))
						Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", c.GetType().GetFields().Select(f => f.Name + "=" + Show(f.GetValue(c)))));
				}
				break;
			case "prefs 0":
				foreach (var pref in PlayerPrefs.All)
					Console.WriteLine(pref.Key + " = " + Show(pref.Value));
				break;
			default:
				Console.WriteLine("unknown command: " + line.Trim() + " (" + Help + ")");
				break;
		}
	}

	/// <summary>What physics and the level's colliders would do to the car.</summary>
	static void Drive(GameObject car, string what, float[] numbers)
	{
		PlayerCarScript player = car.GetComponent<PlayerCarScript>();
		if (what == "wheels")
			foreach (WheelCollider wheel in new[] { player.FrontLeftWheel, player.FrontRightWheel, player.RearLeftWheel, player.RearRightWheel })
			{
				// All four wheels get the same rpm and sideways slip.
				wheel.rpm = numbers[0];
				wheel.sidewaysSlip = numbers[1];
			}
		else if (what == "pose")
		{
			// The car keeps its height; only x, z and the yaw about the vertical axis change.
			car.transform.position = new Vector3(numbers[0], car.transform.position.y, numbers[1]);
			car.transform.rotation = Quaternion.Euler(0, numbers[2], 0);
		}
		else if (what == "finish")
			car.SendMessage("OnTriggerEnter", GameObject.Find("FinishCollider").GetComponent<Collider>());
		else
			car.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint {
				thisCollider = car.transform.FindChild("TopCollider").GetComponent<Collider>(), otherCollider = Terrain.activeTerrain.collider } } });
	}

	/// <summary>Screen pixels from the top-left, as a touch has them, from the bottom-left.</summary>
	static Vector2 At(float x, float y)
	{
		// Flips y against the screen height: on 720 rows, "tap 100 20" presses at (100, 700).
		return new Vector2(x, Screen.height - y);
	}

	static string Show(object value)
	{
		if (value is UnityEngine.Object)
			return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
		if (value is GUIStyle)
			return Show(((GUIStyle)value).normal.background);
		// Strings are excluded because they would otherwise be listed character by character.
		if (value is IEnumerable && !(value is string))
			return "[" + string.Join(" ", ((IEnumerable)value).Cast<object>().Select(Show)) + "]";
		return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
