/// <summary>
/// Animation states for the pause, level-complete and level-failed dialogs.
/// </summary>
public enum DialogsAnim
{
    // Pause Dialog
	PD_PAUSE,
	PD_RESUME,
	PD_RESTART,
	PD_MENU,
    // Level complete dialog
    LCD_COMPLETE,
	LCD_RESTART,
	LCD_MENU,
    // Level Failed Dialog
    LFD_FAILED,

    LFD_RESTART,

	LFD_MENU,
};
