/*
 * Plays scenes through typed commands and checks gameplay rules against engine state: trophy
 * thresholds, gear shifts by wheel rpm, fuel burn, fuel gauge dots and the steering wheel's limit
 * and return. Each test boots a scene from a fresh prefs file and taps 640 360 before acting.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	PlayerCarScript Car { get { return Find<PlayerCarScript>(); } }

	[Theory]
	[InlineData(20, "SMGoldTrophy")]
	[InlineData(19, "SMSilverTrophy")]
	[InlineData(10, "SMSilverTrophy")]
	[InlineData(9, "SMBronzeTrophy")]
	[InlineData(5, "SMBronzeTrophy")]
	[InlineData(4, "none")]
	public void TrophyFollowsTheSecondsLeftAtTheFinish(int secondsLeft, string trophy)
	{
		Start("Scene1");
		Do("tap 640 360");
		// The extra second covers the 0.1 s wait before finish, so for 19 the duration is 20 and
		// silver is still expected.
		AppLevelData.TimeDuration = secondsLeft + 1;
		Do("wait 0.1", "finish", "wait 0.1");
		Assert.Equal(trophy, PlayerPrefs.GetString("1" + AppLevelData.LEVEL_TROPHY, "none"));
	}

	[Fact]
	public void EngineShiftsUpAndDownByWheelRpmAndKeepsItsGearWhereNoneFits()
	{
		Start("Scene2");
		Do("tap 640 360", "wheels 60 0", "wait 0.1");
		Assert.Equal(1, Car.CurrentGear);
		Do("wheels 80 0", "wait 0.1");
		Assert.Equal(2, Car.CurrentGear);
		Do("wheels 40 0", "wait 0.1");
		Assert.Equal(1, Car.CurrentGear);
		Do("wheels 300 0", "wait 0.1");
		// 300 rpm fits no gear, so gear 1 is kept.
		Assert.Equal(1, Car.CurrentGear);
	}

	[Fact]
	public void FuelBurnsByTheTorqueOfTheDrivenWheelsInEitherGear()
	{
		Start("Scene1");
		Do("tap 640 360", "down 1 1190 600", "wait 1");
		float burned = 100 - Car.Fuel;
		Assert.Equal(30 * 2 * 150 / 4.31f * 0.001f, burned, 2);
		Do("tap 1230 300");
		// Resetting fuel before each one-second wait measures a single second's burn.
		Car.Fuel = 100;
		Do("wait 1");
		Assert.Equal(burned, 100 - Car.Fuel, 2);
		Do("tap 1100 300");
		Car.Fuel = 100;
		Do("wait 1");
		Assert.Equal(2 * burned, 100 - Car.Fuel, 2);
	}

	[Theory]
	[InlineData(100, 5)]
	[InlineData(80, 4)]
	[InlineData(60, 3)]
	[InlineData(40, 2)]
	[InlineData(20, 1)]
	[InlineData(0, 0)]
	public void FuelGaugeLightsADotForEachTwentyUnits(float fuel, int dots)
	{
		Start("Scene1");
		Do("tap 640 360");
		Car.Fuel = fuel;
		Do("wait 0.1");
		Assert.Equal(dots, GUI.drawn.FindAll(d => d.what == "FuelDotOn").Count);
	}

	[Fact]
	public void SteeringWheelStopsAtItsLimitAndSpringsBackWhenLetGo()
	{
		Start("Scene1");
		GamePlayGUI gui = Find<GamePlayGUI>();
		Do("tap 640 360", "down 3 195 420");
		// Twenty-four 45° steps around (195.2, 540) at radius 100 make three full turns, dragging
		// the wheel past its limit of -500.
		for (int step = 0; step < 24; step++)
		{
			double angle = (20 + 45 * step) * System.Math.PI / 180;
			Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "move 3 {0:0.#} {1:0.#}", 195.2 + 100 * System.Math.Sin(angle), 540 - 100 * System.Math.Cos(angle)));
		}
		Assert.Equal(-500, gui.GetAngle());
		Assert.Equal(5, Car.xAxis, 3);
		Do("up 3", "wait 1");
		// After release the wheel is expected at -300 one second later and at 0 two seconds after
		// that.
		Assert.Equal(-300, gui.GetAngle(), 0);
		Do("wait 2");
		Assert.Equal(0, gui.GetAngle());
		Assert.Equal(0, Car.xAxis, 3);
	}
}
