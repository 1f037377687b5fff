/*
 * Draws a minimap box with an arrow icon that shows the player's position and facing. Start picks
 * the box's screen offset from the loaded scene index. Each GUI pass during play scales the
 * player's world x and z onto the map and rotates the arrow by the player's yaw.
 */
using UnityEngine;

[System.Serializable]
public class MiniMapScript : MonoBehaviour
{
	public GUIStyle miniMap;
	public Transform player;
	public Transform enemy;
	public GUIStyle playerIcon;
	public int mapOffSetX = 762;
	public int mapOffSetY = 510;
	public int mapWidth	= 200;
	public int mapHeight = 200;

	public int sceneWidth = 500;
	public int sceneHeight = 500;

	public int iconSize = 10;
	public float iconHalfSize;
	int w;
	int h;
    public Texture2D Arrow;
	
	void Start()
	{
		w = Screen.width;
		h = Screen.height;
		int level = Application.loadedLevel;
		
		// Scene indices outside 1 to 15 keep the offsets set in the Inspector.
		if (level == 1) {
			mapOffSetX = (int) (w * 0.05f);
			mapOffSetY = (int) (h * 0.1f);
		}
		else if (level == 2) {
			mapOffSetX = (int) (w * 0.05f);
			mapOffSetY = (int) (h * 0.15f);
		}
		else if (level == 3) {
			mapOffSetX = (int) (w * 0.03f);
			mapOffSetY = (int) (h * 0.15f);
		}
		else if (level == 4) {
			mapOffSetX = (int) (w * 0.03f);
			mapOffSetY = (int) (h * 0.15f);
		}
		else if (level == 5) {
			mapOffSetX = (int) (w * 0.05f);
			mapOffSetY = (int) (h * 0.17f);
		}
		else if (level == 6) {
			mapOffSetX = (int) (w * 0.03f);
			mapOffSetY = (int) (h * 0.15f);
		}
		else if (level == 7) {
			mapOffSetX = (int) (w * 0.035f);
			mapOffSetY = (int) (h * 0.08f);
		}
		else if (level == 8) {
			mapOffSetX = (int) (w * 0.03f);
			mapOffSetY = (int) (h * 0.16f);
		}
		else if (level == 9) {
			mapOffSetX = (int) (w * 0.05f);
			mapOffSetY = (int) (h * 0.17f);
		}
		else if (level == 10) {
			mapOffSetX = (int) (w * 0.03f);
			mapOffSetY = (int) (h * 0.16f);
		}
		else if (level == 11) {
			mapOffSetX = (int) (w * 0.035f);
			mapOffSetY = (int) (h * 0.08f);
		}
		else if (level == 12) {
			mapOffSetX = (int) (w * 0.03f);
			mapOffSetY = (int) (h * 0.15f);
		}
		else if (level == 13) {
			mapOffSetX = (int) (w * 0.03f);
			mapOffSetY = (int) (h * 0.15f);
		}
		else if (level == 14) {
			mapOffSetX = (int) (w * 0.03f);
			mapOffSetY = (int) (h * 0.16f);
		}
		else if (level == 15) {
			mapOffSetX = (int) (w * 0.005f);
			mapOffSetY = (int) (h * 0.07f);
		}
		Arrow = Resources.Load("Arrow") as Texture2D;
	}
	
	void Update()
	{
		// This is integer division before the float store, so an iconSize of 11 gives 5, not 5.5.
		iconHalfSize = iconSize / 2;
	}
	
	public float GetMapPos (float pos, int mapSize, int sceneSize)
	{
		// Linear scale from world units to map pixels: pos 250 with mapSize 200 and sceneSize 500
		// gives 100.
		return ((pos * mapSize) / sceneSize);
	}
	public void OnGUI()
	{
		if(GamePlayGUI.gameState == GameState.PLAY)
		{
			GUI.BeginGroup(new Rect(mapOffSetX, mapOffSetY, mapWidth, mapHeight),miniMap);
			
			float playerMapX = GetMapPos (player.transform.position.x, mapWidth, sceneWidth);
			float playerMapZ = GetMapPos (player.transform.position.z, mapHeight, sceneHeight);
			
			float playerPosX = playerMapX - iconHalfSize;
			// GUI y grows downward, so z is flipped against mapHeight: z 100 maps to 40, and y
			// becomes -40 - 5 + 200 = 155.
			float playerPosZ = playerMapZ * -1 - iconHalfSize + mapHeight;
			Rect playerIconRect = new Rect(playerPosX,
				               playerPosZ,
				               iconSize,
				               iconSize);
			// The rotation changes GUI.matrix, so it is saved here and restored after drawing, or
			// later GUI would be drawn rotated too.
			Matrix4x4 matrixBackup = GUI.matrix;
			GUIUtility.RotateAroundPivot(player.transform.rotation.eulerAngles.y, playerIconRect.center);
			GUI.DrawTexture(playerIconRect, Arrow);
			GUI.matrix = matrixBackup;
			
			GUI.EndGroup();
		}
	}
}
