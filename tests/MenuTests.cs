/*
 * Plays the splash, main menu, info and both level-selection scenes through the same text commands
 * as the level tests. It checks the pictures drawn, the saved preferences and the ad, phone and
 * scene lines printed, including what changes between a first and a later start.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void SplashDrawsTheLogoCentredThenLoadsTheMainMenuAfterTwoSeconds()
	{
		Start("Splash");
		Do("wait 1.9");
		// The logo's centre is 434.8 + 410.4 / 2 = 640 across and 144 + 432 / 2 = 360 down. The
		// main menu then loads between 1.9 s and 2.1 s.
		Assert.Equal(new Rect(434.8f, 144, 410.4f, 432).ToString(), Drawn("Logo")[0].rect.ToString());
		Assert.DoesNotContain("MainScene loaded", Said());
		Do("wait 0.2");
		Assert.Contains("[scene] MainScene loaded", Said());
	}

	[Fact]
	public void MainMenuSeedsTheFirstStartSlidesItsButtonsInAndActs()
	{
		Start("MainScene");
		Do("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt(AppLevelData.UNLOCKED_LEVELS, 0));
		Assert.Equal("none", PlayerPrefs.GetString("5" + AppLevelData.LEVEL_TROPHY, ""));
		// On a first start the game saves one unlocked level and "none" trophies and prints no
		// interstitial. The second Start below does print one.
		Assert.Equal("[ads] ads set up\n[scene] MainScene loaded\n[ads] banner ad\n", Said().Replace("\r", ""));
		Do("wait 1");
		Assert.Equal(537.6f, Drawn("PlayOff")[0].rect.x, 1);
		Assert.Equal(0, Drawn("RateOff")[0].rect.x, 1);
		Assert.Equal(0, Drawn("ExitOff")[0].rect.y, 1);
		Do("tap 200 540", "tap 50 390", "tap 165 390");
		Assert.Contains("[phone] opens https://play.google.com/store/apps/details?id=com.telvito.offroaddrive", Said());
		Do("tap 1200 25");
		Assert.True(Engine.quit);

		// A later start shows an interstitial first.
		Start("MainScene");
		Do("wait 0.1");
		Assert.Contains("[ads] AdMob interstitial ad", Said());
	}

	[Fact]
	public void InfoScreenShowsTheCreditsAndItsCloseButtonReturnsToTheMenu()
	{
		Start("MainScene");
		Do("wait 1.1", "tap 200 650", "wait 1.4");
		Assert.Single(Drawn("\"OffRoad Drive v1.4\""));
		Assert.Empty(Drawn("TapToClose"));
		Do("wait 1.2");
		// TapToClose is not drawn 1.4 s after the tap, but it is by 2.6 s, at y 576.
		Assert.Equal(576, Drawn("TapToClose")[0].rect.y, 1);
		Do("tap 640 590");
		Assert.Single(Drawn("Jeep"));
	}

	[Fact]
	public void LevelSelectionShowsUnlockedLevelsAndTrophiesScrollsAndStartsALevel()
	{
		Start("MainScene");
		Do("wait 0.1");
		PlayerPrefs.SetInt(AppLevelData.UNLOCKED_LEVELS, 2);
		PlayerPrefs.SetString("2" + AppLevelData.LEVEL_TROPHY, "SMSilverTrophy");
		Do("tap 1000 600", "wait 1");
		Assert.Single(Drawn("Scene2Thumb"));
		Assert.Empty(Drawn("Scene3Thumb"));
		Assert.Equal(2, Drawn("SceneFrameLocked").Length);
		Assert.Single(Drawn("SMSilverTrophy"));
		// The result is thrown away, so the next Said() check sees only what the following tap
		// prints.
		Said();
		Do("tap 1000 350");
		// With only two levels unlocked, a tap at this point loads nothing.
		Assert.DoesNotContain("loaded", Said());

		Do("down 0 900 350", "move 0 800 350", "up 0");
		Assert.Equal(450, PlayerPrefs.GetFloat("ScrollPos", 0));
		// A drag lifted over an open card, at once or after a pause, starts no level.
		Do("down 0 300 350", "move 0 320 350", "up 0", "down 0 300 350", "move 0 280 350", "wait 0.1", "up 0");
		Assert.DoesNotContain("loaded", Said());
		// The expected x is written as 448 minus the saved scroll of 450 plus 30.7, which is 28.7,
		// so the thumbnail moved left by exactly the saved scroll.
		Assert.Equal(448 - 450 + 30.7f, Drawn("Scene2Thumb")[0].rect.x, 1);
		Do("tap 100 670");
		Assert.Single(Drawn("Jeep"));
		Engine.Load(Engine.IndexOf("MainScene"));
		Do("wait 0.1", "tap 1000 600");
		// After reloading the menu, the same 28.7 comes back from the saved ScrollPos.
		Assert.Equal(448 - 450 + 30.7f, Drawn("Scene2Thumb")[0].rect.x, 1);

		Do("tap 300 350");
		Assert.Single(Drawn("LoadingLarge"));
		Assert.Contains("[phone] vibrates\n[scene] Scene2 loaded", Said().Replace("\r", ""));
	}

	[Fact]
	public void ThreeLevelSelectionLocksLevelsShowsTrophiesAndLoadsTheLevelTapped()
	{
		Start("SelectionScene");
		Do("wait 1.1");
		Said();
		Assert.Equal(new Rect(64, 194.4f, 384, 294).ToString(), Drawn("SceneFrame1")[0].rect.ToString());
		Assert.Empty(Drawn("SMGoldTrophy"));
		// A trophy saved before the screen starts is the one shown.
		PlayerPrefs.SetString("1" + AppLevelData.LEVEL_TROPHY, "SMSilverTrophy");
		Engine.Load(Engine.IndexOf("SelectionScene"));
		Do("wait 1.1");
		Said();
		Assert.Single(Drawn("SMSilverTrophy"));
		// With one level open, the other two of the three frames are drawn locked. The tap on the
		// second frame loads nothing until UnlockedLevels reaches 3.
		Assert.Equal(2, Drawn("SceneFrameLocked").Length);
		Do("tap 600 300");
		Assert.DoesNotContain("loaded", Said());

		PlayerPrefs.SetInt(AppLevelData.UNLOCKED_LEVELS, 3);
		Do("tap 600 300");
		Assert.Single(Drawn("LoadingBg"));
		Assert.Contains("[scene] Scene2 loaded", Said());

		Start("SelectionScene");
		Do("wait 1.1", "tap 100 680");
		Assert.Contains("[scene] Scene1 loaded", Said());
	}
}
