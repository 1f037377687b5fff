/// <summary>
/// Lists the three camera view choices: normal, bumper and follow.
/// </summary>
public enum CameraView 
{
	NORMAL,BUMPER,FOLLOW
}
