using UnityEngine;

/// <summary>
/// The game's saved-data keys and values, the level's time limit, and the clock and font size
/// helpers that the menus, the HUD and the dialogs share.
/// </summary>
public class AppLevelData
{
	public static AppLevelData Instance = new AppLevelData();

	public const string CONTROL_TYPE_KEY = "ControlType";
	public const string UNLOCKED_LEVELS = "UnlockedLevels";
	public const string FIRST_START = "FirstStart";
	// Follows a level's number in its trophy key, so level 3's trophy is saved under "3LevelTrophy".
	public const string LEVEL_TROPHY = "LevelTrophy";
	public const string STEERING_VALUE = "Steering";
	public const string ACCELEROMETER_VALUE = "Accelerometer";

	// The levels that the selection strip shows.
	public const int NumberOfLevels = 16;

	// The loaded level's time limit in whole seconds; GamePlayGUI sets it per level and extends it
	// after a pause.
	public static int TimeDuration;

	/// <summary>
	/// Minutes and seconds, as the clock shows them: 298 gives "04:58".
	/// </summary>
	public static string FormatTime(int seconds)
	{
		return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}

	/// <summary>
	/// A font size given for the layout's 1280-wide reference screen, scaled to the screen's width.
	/// </summary>
	public static int GetFontSize(int size)
	{
		return (int)(size * Screen.width / 1280f);
	}
}
