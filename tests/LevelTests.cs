/*
 * Plays the level scenes through text commands, such as taps, held and moved fingers, tilt and
 * waits, and checks what the game does: the labels and pictures drawn, the car's wheel torques and
 * steering, the saved preferences file, and the sound, ad and scene lines printed. Each test
 * starts a scene, runs commands with Do, and reads back with Drawn, Said, Find and Object from
 * Play. Engine.Load reloads a scene by index, and preferences saved before it are the ones the
 * reloaded scene uses.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// A "down" command names a finger number and a screen point, and that finger stays down
	/// through later commands until an "up" with the same number; a "tap" names only a point.
	/// </summary>
	const string Accelerate = "down 1 1190 600", Brake = "down 2 1030 640", GearForward = "tap 1230 300", Gear4WD = "tap 1100 300";
	const string Pause = "tap 1220 50", Camera = "tap 1130 45", Controls = "tap 1040 45", CloseHelp = "tap 640 360";
	const string Resume = "tap 400 320", Restart = "tap 800 395", Menu = "tap 400 465";

	PlayerCarScript Car { get { return Find<PlayerCarScript>(); } }

	/// <summary>
	/// Takes the first label drawn, so it depends on the time label being the first label the level
	/// draws.
	/// </summary>
	string Clock { get { return GUI.drawn.First(d => d.kind == "label").what; } }

	[Fact]
	public void LevelStartsBehindTheHelpPictureWithItsTimeLimitAndTheSavedControls()
	{
		Start("Scene5");
		Do("wait 2");
		Assert.Single(Drawn("ControlsHelp"));
		Assert.Equal("\" Time  04:05\"", Clock);
		Do(CloseHelp, "wait 2.5");
		Assert.Empty(Drawn("ControlsHelp"));
		Assert.Equal("\" Time  04:02\"", Clock);
		Assert.Single(Drawn("Steering"));

		// Saving the control type and then reloading the level switches it to tilt steering
		// without going through the controls screen.
		PlayerPrefs.SetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ACCELEROMETER_VALUE);
		Engine.Load(5);
		Do("tilt 0.3", CloseHelp);
		Assert.Empty(Drawn("Steering"));
		// With tilt steering the axis comes out as ten times the tilt: 0.3 gives 3 here, and −0.2
		// gives −2 in the controls test.
		Assert.Equal(3, Car.xAxis, 3);
	}

	[Fact]
	public void DrivingBurnsFuelBrakesSwitchesGearsAndSteers()
	{
		Start("Scene1");
		Do(CloseHelp, Accelerate, "wait 1");
		// The rear wheel gets 150 / 4.31 ≈ 34.80 and the front gets none.
		Assert.Equal(150 / 4.31f, Car.RearLeftWheel.motorTorque, 2);
		Assert.Equal(0, Car.FrontLeftWheel.motorTorque);
		Assert.True(Car.Fuel < 100);
		Assert.Equal(400, Car.GetComponent<GamePlayGUI>().emitterFirst.maxEmission);
		Assert.True(Car.audio.pitch > 0.8f);
		// After these two taps the front wheel carries the same 34.80 negated, and one more tap on
		// the 4WD point brings it back to 0.
		Do(GearForward, Gear4WD, "wait 0.1");
		Assert.Contains("[sound] GearSound\n[sound] PowerGearSound", Said().Replace("\r", ""));
		Assert.Equal(-150 / 4.31f, Car.FrontLeftWheel.motorTorque, 2);
		Do(Gear4WD, "wait 0.1");
		Assert.Equal(0, Car.FrontLeftWheel.motorTorque);
		Do(Gear4WD);
		// Finger 1 comes up before finger 2 goes down. While finger 2 is held the Indicators
		// object is active and the emitter is at 0, where it was at 400 under acceleration.
		Do("up 1", Brake, "wait 0.1");
		Assert.Equal(1000, Car.RearRightWheel.brakeTorque);
		Assert.True(Object("Indicators").activeSelf);
		Assert.Equal(0, Car.GetComponent<GamePlayGUI>().emitterFirst.maxEmission);
		Do("up 2", "wait 0.1");
		Assert.False(Object("Indicators").activeSelf);

		// Finger 3 drags 120 px right and 120 px down. The expected steer angle of 5.4 is six
		// times the expected axis of 0.9.
		Do("down 3 195 420", "move 3 315 540", "wheels 60 0", "wait 0.1");
		Assert.Equal(0.9f, Car.xAxis, 1);
		Assert.Equal(5.4f, Car.FrontLeftWheel.steerAngle, 1);
		Assert.Equal(1, Car.CurrentGear);
		// The stub AudioSource prints "falls silent" only for a source that was playing, so this
		// line proves the engine sound was running before the fuel reached 0.
		Car.Fuel = 0;
		Do("wait 0.1");
		Assert.Contains("[sound] Hummer-H1 falls silent", Said());
	}

	[Fact]
	public void WheelsSitOnTheGroundTurnAndLeaveSkidMarksWhileSlipping()
	{
		Start("Scene1");
		Do(CloseHelp, "wheels 30 1", "wait 0.1");
		WheelAlignment_Script wheel = Find<WheelAlignment_Script>();
		Assert.Equal(0.4f, wheel.transform.position.y, 3);
		float turned = Spin(wheel.transform);
		Do("wait 0.5");
		// At 30 rpm the wheel makes half a turn a second, which is 180° a second, so 0.5 s gives
		// 90°. Adding 360 before % 360 keeps the difference positive when Spin wraps from +180 to
		// −180.
		Assert.Equal(90, (Spin(wheel.transform) - turned + 360) % 360, 0);
		Assert.DoesNotContain(Engine.objects, o => o.name == "SkidMark(Clone)");
		Do("wheels 30 3", "wait 0.1");
		// A second wheels value of 1 left no SkidMark clone, but 3 makes one. Comparing the
		// ToString results makes the stub's two-decimal Vector3 format the tolerance.
		Assert.Equal(new Vector3(249.1f, 0, 21.4f).ToString(), Object("SkidMark(Clone)").transform.position.ToString());
	}

	/// <summary>How far a wheel has turned about its axle, in degrees.</summary>
	static float Spin(Transform wheel)
	{
		Vector3 up = wheel.rotation * Vector3.up;
		// This is the angle of the wheel's up vector about the x axis, from −180 to 180: up (0, 1,
		// 0) gives 0 and (0, 0, 1) gives 90.
		return (float)(System.Math.Atan2(up.z, up.y) * 180 / System.Math.PI);
	}

	[Fact]
	public void HudShowsTheClockFuelGearAndWheel()
	{
		Start("Scene1");
		Do(CloseHelp, "wait 1.5");
		Assert.Equal("\" Time  04:58\"", Clock);
		Assert.Equal(5, Drawn("FuelDotOn").Length);
		Car.Fuel = 55;
		Do(Gear4WD, "down 3 195 420", "move 3 315 540");
		// Five fuel dots are lit early in the level and three at 55 fuel. The bar is expected to
		// be 0.78 × 55 × 1.28 ≈ 54.9 px wide.
		Assert.Equal(3, Drawn("FuelDotOn").Length);
		Assert.Equal(0.78f * 55 * 1.28f, Drawn("FuelBarOn")[0].rect.width, 1);
		Assert.Single(Drawn("D4WD"));
		// The same drag that gives an axis of 0.9 in the driving test turns the drawn steering
		// wheel 90°.
		Assert.Equal(90, Drawn("Steering")[0].angle, 0);
	}

	[Fact]
	public void CameraButtonCyclesNormalBumperAndFollowViews()
	{
		Start("Scene1");
		Do(CloseHelp, "pose 100 200 90", "wait 0.1");
		GameObject mainCamera = Object("Main Camera");
		// For a car posed at (100, 200) with heading 90, the camera is expected 6 back along x and
		// 3.5 up. After following for three seconds to (100, 300) it is 8 back.
		Assert.Equal(new Vector3(94, 3.5f, 200).ToString(), mainCamera.transform.position.ToString());
		Do(Camera);
		Assert.False(mainCamera.activeSelf);
		Assert.True(Car.transform.FindChild("InternalCamera").gameObject.activeSelf);
		Do(Camera);
		Assert.True(mainCamera.activeSelf && mainCamera.GetComponent<SmoothFollow2>().enabled && !mainCamera.GetComponent<TPCamera>().enabled);
		Do("pose 100 300 90", "wait 3");
		Assert.Equal(92, mainCamera.transform.position.x, 0);
		Assert.Equal(300, mainCamera.transform.position.z, 0);
		Do(Camera);
		Assert.True(mainCamera.GetComponent<TPCamera>().enabled && !mainCamera.GetComponent<SmoothFollow2>().enabled);
	}

	[Fact]
	public void PauseDialogResumesWithThePausedTimeGivenBackRestartsAndGoesToTheMenu()
	{
		Start("Scene1");
		Do(CloseHelp, "wait 2", Pause, "wait 1");
		Assert.Contains("[ads] HZ interstitial ad", Said());
		Assert.Equal(0, Drawn("ResumeOff")[0].rect.x, 1);
		Do("wait 5", Resume, "wait 1");
		// Nine seconds pass, yet the clock is only two below the 04:58 it shows at 1.5 s in the
		// HUD test, so the five seconds with the dialog open do not count.
		Assert.Equal("\" Time  04:56\"", Clock);
		Do(Pause, "wait 1", Restart, "wait 1");
		Assert.Contains("[scene] Scene1 loaded", Said());
		Assert.Single(Drawn("ControlsHelp"));
		Do(CloseHelp, Pause, "wait 1", Menu, "wait 1");
		Assert.Contains("[ads] AdMob interstitial ad\n[ads] ads set up\n[scene] MainScene loaded", Said().Replace("\r", ""));
	}

	[Fact]
	public void ControlsScreenSavesTheChoiceAppliesItAndGivesTheTimeBack()
	{
		Start("Scene1");
		Do(CloseHelp, "wait 1", Controls, "wait 0.1");
		Assert.Single(Drawn("SteeringControl"));
		Do("tap 880 370", "wait 3");
		// Each line of the preferences file holds a key, a type and a value, separated by tabs.
		Assert.Contains("ControlType\tstring\tAccelerometer", System.IO.File.ReadAllText(prefsFile));
		Assert.Single(Drawn("ActiveRectangle"));
		Do("tap 150 670", "tilt -0.2", "wait 0.1");
		Assert.Equal("\" Time  04:58\"", Clock);
		Assert.Empty(Drawn("Steering"));
		Assert.Equal(-2, Car.xAxis, 3);

		// The clock running out behind the controls screen leaves it open and is given back on return.
		Do(Controls, "wait 300");
		Assert.Empty(Drawn("LevelFailedBg"));
		Do("tap 150 670", "wait 0.1");
		Assert.Equal("\" Time  04:58\"", Clock);
	}

	[Fact]
	public void FinishShowsTheTimeTakenAndATrophySavesItAndUnlocksTheNextLevel()
	{
		Start("Scene3");
		Do(CloseHelp, "wait 3", "finish", "wait 1.2");
		Assert.Single(Drawn("\" Time 00:03\""));
		// The trophy is 256 wide and 307.2 = 256 × 1.2 high. Finishing level 3 saves gold and
		// raises UnlockedLevels to 4.
		Assert.Equal(new Rect(896, 108, 256, 307.2f).ToString(), Drawn("GoldTrophy")[0].rect.ToString());
		string saved = System.IO.File.ReadAllText(prefsFile);
		Assert.Contains("3LevelTrophy\tstring\tSMGoldTrophy", saved);
		Assert.Contains("UnlockedLevels\tint\t4", saved);
		Do(Restart, "wait 1");
		Assert.Contains("[scene] Scene3 loaded", Said());
		Do(CloseHelp, "finish", "wait 1", Menu, "wait 1");
		Assert.Contains("[scene] MainScene loaded", Said());

		// Replaying a level for silver keeps its gold; finishing an earlier one keeps the levels unlocked.
		Engine.Load(3);
		Do(CloseHelp, "finish", "wait 1.2");
		Engine.Load(3);
		Do(CloseHelp, "wait 455", "finish", "wait 1.2");
		Assert.Single(Drawn("SilverTrophy"));
		Assert.Equal("SMGoldTrophy", PlayerPrefs.GetString("3" + AppLevelData.LEVEL_TROPHY, ""));
		Engine.Load(1);
		Do(CloseHelp, "finish", "wait 1.2");
		Assert.Equal(4, PlayerPrefs.GetInt(AppLevelData.UNLOCKED_LEVELS, 0));
	}

	[Fact]
	public void RunningOutOfTimeOrLandingOnTheRoofFailsTheLevel()
	{
		Start("Scene8");
		Do(CloseHelp, "wait 211");
		Assert.Single(Drawn("LevelFailedBg"));
		// Running out of time prints the HZ interstitial on exactly one line. The later roof
		// failure prints none.
		Assert.Single(Said().Split('\n'), line => line.Contains("HZ interstitial"));
		Do(Restart, "wait 1", CloseHelp, "crash", "wait 1");
		Assert.Single(Drawn("LevelFailedBg"));
		Assert.DoesNotContain("HZ interstitial", Said());
		Do("tap 400 320", "wait 1");
		Assert.Contains("[scene] MainScene loaded", Said());
	}

	[Fact]
	public void MiniMapDrawsTheCarsArrowAtItsPlaceAndHeading()
	{
		Start("Scene4");
		Do(CloseHelp, "pose 100 300 90", "wait 0.1");
		GUI.Drawn arrow = Drawn("Arrow")[0];
		// Posing the car at (100, 300) with heading 90 places the 10 × 10 arrow at (73, 183), and
		// the arrow is drawn turned by the same 90°.
		Assert.Equal(new Rect(38 + 35, 108 + 75, 10, 10).ToString(), arrow.rect.ToString());
		Assert.Equal(90, arrow.angle, 1);
	}
}
