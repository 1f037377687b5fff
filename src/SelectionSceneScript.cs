/*
 * Builds a level-selection menu with Unity's immediate-mode GUI. Start loads the textures from
 * Resources, sets the button backgrounds, seeds trophy entries in PlayerPrefs and places the back
 * button and level frames off screen. The first ShowGUI pass starts tweens that slide them into
 * place. Each OnGUI then draws the title, the back button and three level frames, reading the
 * unlock count and trophies from PlayerPrefs. Picking an unlocked level shows the loading screen,
 * switches the state to LOADING so later OnGUI calls draw only that view, vibrates and loads the
 * scene.
 */
using UnityEngine;

[System.Serializable]
public class SelectionSceneScript : MonoBehaviour {
	/// <summary>
	/// Screen width and height are captured once in Start, and all layout below scales from these
	/// stored values.
	/// </summary>
	private int w;
	private int h;
	public GUITexture BgGUITexture;
	public GUIStyle BackBtnGUIStyle;
	public GUIStyle Level1BtnStyle;
	public GUIStyle Level2BtnStyle;
	public GUIStyle Level3BtnStyle;
	private Texture2D TitleTex;
	private Texture2D RockyMountainsTex;
	private Texture2D LockedLevelTex;
	private Texture2D GoldTrophyTex;
	private Texture2D SilverTrophyTex;
	private Texture2D BronzeTrophyTex;
	private LTRect TitleRect;
	private LTRect BackRect;
	private LTRect Level1Rect;
	private LTRect Level2Rect;
	private LTRect Level3Rect;
	/// <summary>
	/// Guards the one-time start of the slide-in tweens in ShowGUI.
	/// </summary>
	private bool firstStart 	 = true;
	private GameState gameState;
	private GameObject LoadingAnimGameObject;
 	private Texture2D LoadingBgTex;
 	public float hSbarValue;
    public Vector2 scrollPosition      = Vector2.zero;

	public virtual void  Start (){
		w = Screen.width;
		h = Screen.height;
		gameState = GameState.PLAY;
		
		// The loading animation object is found by name and hidden until ShowLoadingScreen turns
		// it back on. If no such object exists, Find returns null and SetActive throws here.
		LoadingAnimGameObject = GameObject.Find("LoadingGlowAnim");
		LoadingAnimGameObject.SetActive(false);
		
		// ShowLoadingScreen depends on this texture and on the animation object above, so it
		// relies on Start having run.
		LoadingBgTex = Resources.Load("LoadingBg") as Texture2D;
		
		BgGUITexture.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		
		TitleTex = Resources.Load("Title") as Texture2D;
		RockyMountainsTex = Resources.Load("RockyMountains") as Texture2D;
		LockedLevelTex = Resources.Load("SceneFrameLocked") as Texture2D;
		
		GoldTrophyTex = Resources.Load("SMGoldTrophy") as Texture2D;
		SilverTrophyTex = Resources.Load("SMSilverTrophy") as Texture2D;
		BronzeTrophyTex = Resources.Load("SMBronzeTrophy") as Texture2D;
		
		BackBtnGUIStyle.normal.background = (Resources.Load("BackOff") as Texture2D);
		BackBtnGUIStyle.hover.background = (Resources.Load("BackOn") as Texture2D);
		BackBtnGUIStyle.active.background = (Resources.Load("BackOn") as Texture2D);
		
		Level1BtnStyle.normal.background = (Resources.Load("SceneFrame1") as Texture2D);
		Level1BtnStyle.hover.background = (Resources.Load("SceneFrame1") as Texture2D);
		Level1BtnStyle.active.background = (Resources.Load("SceneFrame1") as Texture2D);
		
		Level2BtnStyle.normal.background = (Resources.Load("SceneFrame2") as Texture2D);
		Level2BtnStyle.hover.background = (Resources.Load("SceneFrame2") as Texture2D);
		Level2BtnStyle.active.background = (Resources.Load("SceneFrame2") as Texture2D);
		
		Level3BtnStyle.normal.background = (Resources.Load("SceneFrame3") as Texture2D);
		Level3BtnStyle.hover.background = (Resources.Load("SceneFrame3") as Texture2D);
		Level3BtnStyle.active.background = (Resources.Load("SceneFrame3") as Texture2D);

		// These writes run on every Start and keep the trophy stored for levels 1 to 3, or none.
		PlayerPrefs.SetString( "1"+AppLevelData.LEVEL_TROPHY,PlayerPrefs.GetString( "1"+AppLevelData.LEVEL_TROPHY,"none"));
		PlayerPrefs.SetString( "2"+AppLevelData.LEVEL_TROPHY,PlayerPrefs.GetString( "2"+AppLevelData.LEVEL_TROPHY,"none"));
		PlayerPrefs.SetString( "3"+AppLevelData.LEVEL_TROPHY,PlayerPrefs.GetString( "3"+AppLevelData.LEVEL_TROPHY,"none"));
		
		// Heights use w, not h, so each rect keeps its shape as the width changes. The back button
		// starts left of the screen (x = -0.25w), and the level frames start at x = w, just past
		// the right edge; for w = 1000 and h = 600 the frames sit at (1000, 6) and are 300 by 230.
		TitleRect = new LTRect(w*0.003f, h*0.003f, w*0.3f, w*0.1f);
		BackRect = new LTRect(-w*0.25f, h*0.88f, w*0.2f, w*0.058f);
		Level1Rect = new LTRect(w, h*0.01f, w*0.3f, w*0.23f);
		Level2Rect = new LTRect(w, h*0.01f, w*0.3f, w*0.23f);
		Level3Rect = new LTRect(w, h*0.01f, w*0.3f, w*0.23f);
	}

	/// <summary>
	/// Any state other than PLAY or LOADING draws nothing.
	/// </summary>
	public virtual void  OnGUI (){
       switch(gameState)
		{
		case GameState.PLAY:
			ShowGUI();
			break;
		case GameState.LOADING:
			ShowLoadingScreen();
			break;
		}
	}

	public virtual void  ShowGUI (){
		// OnGUI can run several times per frame, so the flag keeps the tweens from restarting on
		// each call. Over one second the back button eases to x = 0 and the frames to x = 0.05w,
		// 0.35w and 0.65w at y = 0.27h; with w = 1000 and h = 600 that is x = 50, 350 and 650, y =
		// 162.
		if(firstStart) {
			firstStart = false;
			LeanTween.move(BackRect, new Vector2(0, BackRect.rect.y), 1.0f, new object[]{"ease", LeanTweenType.easeOutQuad});	
			LeanTween.move(Level1Rect, new Vector2(w*0.05f, h*0.27f), 1.0f, new object[]{"ease", LeanTweenType.easeOutQuad});	
			LeanTween.move(Level2Rect, new Vector2(w*0.35f, h*0.27f), 1.0f, new object[]{"ease", LeanTweenType.easeOutQuad});	
			LeanTween.move(Level3Rect, new Vector2(w*0.65f, h*0.27f), 1.0f, new object[]{"ease", LeanTweenType.easeOutQuad});
		}
		
		GUI.DrawTexture(TitleRect.rect, TitleTex);
		
		GUI.DrawTexture(new Rect(w*0.65f, h*0.9f, w*0.3f, w*0.04f), RockyMountainsTex);

		if(GUI.Button(BackRect.rect, string.Empty, BackBtnGUIStyle))
			Application.LoadLevel(1);
		
		//---Level 1
		GUI.BeginGroup(Level1Rect.rect);
		// Inside the group, rects are relative to the frame's top-left corner, so the button at
		// (0,0) fills the whole frame.
		int widthLevel1 = (int)Level1Rect.rect.width;
		int heightLevel1 = (int)Level1Rect.rect.height;
		
		if(GUI.Button(new Rect(0,0,widthLevel1, heightLevel1), string.Empty, Level1BtnStyle))
		{
			// Swapping the background here shows the loading view in the same GUI pass, before
			// LoadLevel runs.
			ShowLoadingScreen();
			gameState = GameState.LOADING;
			Handheld.Vibrate();
			Application.LoadLevel(1);
		}
		// The trophy sits at 81% of the frame width and 75% of its height, sized to 10% of the
		// width; a 300 by 230 frame gives a 30-pixel square at (243, 172).
		DrawTrophyTexture(1, new Rect(widthLevel1*0.81f, heightLevel1*0.75f, widthLevel1*0.1f, widthLevel1*0.1f));
		GUI.EndGroup();
		//---
		
		//---Level 2
		GUI.BeginGroup(Level2Rect.rect);
		int widthLevel2 = (int)Level2Rect.rect.width;
		int heightLevel2 = (int)Level2Rect.rect.height;
		// With no stored unlock count the default of 1 applies, so only level 1 is playable; level
		// n opens once the count is at least n.
		if(PlayerPrefs.GetInt(AppLevelData.UNLOCKED_LEVELS, 1)>= 2) {
			if(GUI.Button(new Rect(0,0,widthLevel2, heightLevel2), string.Empty, Level2BtnStyle))
			{
				ShowLoadingScreen();
				gameState = GameState.LOADING;
				Handheld.Vibrate();
				Application.LoadLevel(2);
			}
			DrawTrophyTexture(2, new Rect(widthLevel2*0.81f, heightLevel2*0.75f, widthLevel2*0.1f, widthLevel2*0.1f));
		}
		else {
			// A locked level gets no button: the locked frame texture is drawn, then the level's
			// own frame over it at the same spot.
			GUI.DrawTexture(new Rect(0,0,widthLevel1, heightLevel1), LockedLevelTex);
			GUI.DrawTexture(new Rect(0,0,widthLevel2, heightLevel2), Level2BtnStyle.normal.background);
		}
		GUI.EndGroup();
		//---
		
		//---Level 3
		GUI.BeginGroup(Level3Rect.rect);
		int widthLevel3 = (int)Level3Rect.rect.width;
		int heightLevel3 = (int)Level3Rect.rect.height;
		
		if(PlayerPrefs.GetInt(AppLevelData.UNLOCKED_LEVELS, 1)>= 3) {
			if(GUI.Button(new Rect(0,0,widthLevel3, heightLevel3), string.Empty, Level3BtnStyle))
			{
				ShowLoadingScreen();
				gameState = GameState.LOADING;
				Handheld.Vibrate();
				Application.LoadLevel(3);
			}
			DrawTrophyTexture(3, new Rect(widthLevel3*0.81f, heightLevel3*0.75f, widthLevel3*0.1f, widthLevel3*0.1f));
		}
		else {
			GUI.DrawTexture(new Rect(0,0,widthLevel1, heightLevel1), LockedLevelTex);
			GUI.DrawTexture(new Rect(0,0,widthLevel3, heightLevel3), Level3BtnStyle.normal.background);		
		}
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Replaces the background texture and turns on the animation; the callers set the LOADING
	/// state themselves.
	/// </summary>
	public virtual void  ShowLoadingScreen (){
		BgGUITexture.texture = LoadingBgTex;
		LoadingAnimGameObject.SetActive(true);
	}
	
	/// <summary>
	/// Reads the stored trophy name for the level, for example under the key "2"+LEVEL_TROPHY, and
	/// draws the matching texture; "none" or any other value draws nothing.
	/// </summary>
	public virtual void  DrawTrophyTexture (int level, Rect rect){
		if(PlayerPrefs.GetString( level+AppLevelData.LEVEL_TROPHY,"none") == "SMGoldTrophy")
			GUI.DrawTexture(rect, GoldTrophyTex);
		else if(PlayerPrefs.GetString( level+AppLevelData.LEVEL_TROPHY,"none") == "SMSilverTrophy")
			GUI.DrawTexture(rect, SilverTrophyTex);
		else if(PlayerPrefs.GetString( level+AppLevelData.LEVEL_TROPHY,"none") == "SMBronzeTrophy")
			GUI.DrawTexture(rect, BronzeTrophyTex);
	}
}
