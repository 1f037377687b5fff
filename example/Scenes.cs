// The host's part: the build's scenes, each built in code as the scene would hold its objects,
// with the game's scripts wired to each other.
using UnityEngine;

public static class Scenes
{
	// The vehicles that PlayerCarScript tunes by name; the levels take them in turn.
	static readonly string[] Cars = { "Hummer-H1", "Hummer-H2", "Mitsubishi-L200", "LandRover", "DodgeRam" };

	/// <summary>0 "Splash", 1 to 16 "Scene1" to "Scene16", 17 "MainScene", 18 "SelectionScene".</summary>
	public static void Register()
	{
		// Clearing first means a second Boot registers the same indices instead of appending after
		// the old ones.
		Engine.ClearScenes();
		Engine.AddScene("Splash", Splash);
		for (int level = 1; level <= AppLevelData.NumberOfLevels; level++)
		{
			// The copy gives each lambda its own level; capturing the shared loop variable would
			// make every level build as level 17.
			int number = level;
			Engine.AddScene("Scene" + level, () => Level(number));
		}
		// Registering after the sixteen levels puts MainScene at index 17 and SelectionScene at
		// 18.
		Engine.AddScene("MainScene", MainScene);
		Engine.AddScene("SelectionScene", SelectionScene);
	}

	static void Splash()
	{
		GameObject splash = new GameObject("Splash");
		// The splash script draws through the GUITexture on its own object.
		splash.AddComponent<SplashScript>().GUIBackground = splash.AddComponent<GUITexture>();
	}

	static void MainScene()
	{
		GUITexture background = new GameObject("Background").AddComponent<GUITexture>();
		GameObject menu = new GameObject("MainScene");
		menu.AddComponent<AudioSource>().isPlaying = true;
		MainSceneScript script = menu.AddComponent<MainSceneScript>();
		script.BgGUITexture = background;
		script.clickSound = Clip("Click");
		script.MusicSound = Clip("Music");
	}

	static void SelectionScene()
	{
		GUITexture background = new GameObject("Background").AddComponent<GUITexture>();
		// This object carries no components; it is there only under its name.
		new GameObject("LoadingGlowAnim");
		GameObject selection = new GameObject("SelectionScene");
		selection.AddComponent<AudioSource>();
		selection.AddComponent<SelectionSceneScript>().BgGUITexture = background;
	}

	static void Level(int level)
	{
		GameObject terrain = new GameObject("Terrain");
		terrain.tag = "Terrain";
		terrain.AddComponent<Terrain>();
		terrain.AddComponent<Collider>();
		// The finish sits 460 units ahead of the car's start at (250, 1, 20), straight along z.
		new GameObject("FinishCollider").AddComponent<Collider>().transform.position = new Vector3(250, 0, 480);
		new GameObject("Indicators");
		GameObject camera = new GameObject("Main Camera");

		// Levels take the cars in turn: level 1 and level 6 both get Hummer-H1, and level 16 gets
		// Hummer-H1 again, since 15 % 5 is 0.
		GameObject car = new GameObject(Cars[(level - 1) % Cars.Length]);
		car.transform.position = new Vector3(250, 1, 20);
		car.AddComponent<Rigidbody>();
		AudioSource engineSound = car.AddComponent<AudioSource>();
		engineSound.isPlaying = true;
		engineSound.pitch = 0.8f;

		PlayerCarScript player = car.AddComponent<PlayerCarScript>();
		player.FrontLeftWheel = Child(car, "FrontLeftWheel", -0.9f, -0.5f, 1.4f).AddComponent<WheelCollider>();
		player.FrontRightWheel = Child(car, "FrontRightWheel", 0.9f, -0.5f, 1.4f).AddComponent<WheelCollider>();
		player.RearLeftWheel = Child(car, "RearLeftWheel", -0.9f, -0.5f, -1.4f).AddComponent<WheelCollider>();
		player.RearRightWheel = Child(car, "RearRightWheel", 0.9f, -0.5f, -1.4f).AddComponent<WheelCollider>();
		player.GearRatio = new float[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f };
		player.EngineTorque = 150;
		player.MaxEngineRPM = 200;
		player.MinEngineRPM = 100;
		player.targetPitch = 1.6f;

		GamePlayGUI gui = car.AddComponent<GamePlayGUI>();
		gui.ClickSound = Clip("Click");
		gui.GearSound = Clip("GearSound");
		gui.PowerGearSound = Clip("PowerGearSound");
		gui.emitterFirst = Child(car, "ExhaustLeft", -0.4f, 0.2f, -2.2f).AddComponent<ParticleEmitter>();
		gui.emitterSecond = Child(car, "ExhaustRight", 0.4f, 0.2f, -2.2f).AddComponent<ParticleEmitter>();
		gui.DoubleSilencer = true;
		gui.controlsScript = car.AddComponent<ControlSelScript>();
		// The controls script plays the same click clip as the HUD.
		gui.controlsScript.ClickSound = gui.ClickSound;
		car.AddComponent<MiniMapScript>().player = car.transform;

		// The skid mark is a prefab: an asset, not in the scene.
		GameObject skidMark = new GameObject("SkidMark");
		// Taken out of the scene's list, the skid mark is never woken or run by frames, and a
		// scene load does not destroy it; the wheels only keep it as SlipPrefab.
		Engine.objects.Remove(skidMark);
		foreach (WheelCollider wheel in new[] { player.FrontLeftWheel, player.FrontRightWheel, player.RearLeftWheel, player.RearRightWheel })
		{
			Vector3 place = wheel.transform.localPosition;
			// Each wheel mesh is placed at its collider's local offset and named after it, with
			// "Mesh" appended.
			WheelAlignment_Script mesh = Child(car, wheel.name + "Mesh", place.x, place.y, place.z).AddComponent<WheelAlignment_Script>();
			mesh.CorrespondingCollider = wheel;
			wheel.radius = 0.4f;
			wheel.suspensionDistance = 0.3f;
			mesh.SlipPrefab = skidMark;
		}
		Child(car, "InternalCamera", 0, 0.8f, 2.1f).SetActive(false);
		// Drive's crash command finds this child by the name TopCollider.
		Child(car, "TopCollider", 0, 1.2f, 0).AddComponent<Collider>();

		SmoothFollow2 follow = camera.AddComponent<SmoothFollow2>();
		follow.target = car.transform;
		// Both camera scripts would place the camera in LateUpdate; with SmoothFollow2 disabled,
		// TPCamera alone does.
		follow.enabled = false;
		camera.AddComponent<TPCamera>().target = car.transform;
	}

	static GameObject Child(GameObject parent, string name, float x, float y, float z)
	{
		GameObject child = new GameObject(name);
		// The parent is set before the local position, so the offsets are measured from the car.
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, z);
		return child;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}
}
