/// <summary>
/// Names the play, pause, end, loading and menu-screen game states.
/// </summary>
public enum GameState
{
	PLAY,
	PAUSE,
	GAME_OVER,
    LEVEL_COMPLETE,
	LOADING,
	INFO,
	SELECTION,
	SETTINGS
}
