/*
 * Runs a menu scene drawn with Unity's immediate-mode GUI. OnGUI switches on gameState between a
 * main menu, an info screen, a horizontally scrolling level picker and a loading image. Start
 * caches the screen size and seeds PlayerPrefs on first run, then loads every texture and builds
 * the layout rectangles from w and h. Animated buttons are LeanTween LTRects whose slide-in tweens
 * start once per screen entry, gated by the shared firstStart flag that each transition sets back
 * to true. Update turns touches into strip scrolling and clears EnableButtons, which
 * DrawLevelButton checks so that a drag does not also start a level.
 */
using UnityEngine;

[System.Serializable]
public class MainSceneScript : MonoBehaviour
{
	/// <summary>
	/// Screen size cached in Start; every layout rectangle is a fraction of these, so the layout
	/// keeps the size it had when Start ran.
	/// </summary>
	private int w;
	private int h;
	public AudioClip clickSound;
	public AudioClip MusicSound;

	// Main Scene Resources 
	public GUITexture BgGUITexture;
	private Texture2D BgSelectionTexture;
	private Texture2D LoadingTex;
	public GUIStyle HeadingStyle;
	public GUIStyle NormalStyle;
	private Texture2D UpperBgTex;
	private Texture2D LowerBgTex;
	private Texture2D RocksBgTex;
	private Texture2D JeepBgTex;
	public GUIStyle FacebookTex;
	public GUIStyle GooglePlusTex;
	private Texture2D TitleTex;
	public GUIStyle TransparentImgTex;
	public GUIStyle PlayBtnGUIStyle;
	public GUIStyle RateBtnGUIStyle;
	public GUIStyle InfoBtnGUIStyle;
	public GUIStyle ExitBtnGUIStyle;
	public GUIStyle TapToCloseStyle;
	/// <summary>
	/// Fixed, invisible hit areas drawn with TransparentImgTex; the Play, Rate and Info actions run
	/// from these, while the animated styled buttons over them only show the artwork.
	/// </summary>
	private Rect TPlayRect;
	private Rect TRateRect;
	private Rect TInfoRect;
	/// <summary>
	/// LeanTween moves these rectangles; OnGUI reads their rect on every pass, so the drawn
	/// position follows each running tween.
	/// </summary>
	private LTRect TitleRect;
	private LTRect PlayRect;
	private LTRect RateRect;
	private LTRect InfoRect;
	private LTRect ExitRect;
	private LTRect TapToCloseRect;
	/// <summary>
	/// True means the current screen has not yet started its entry tweens; the screen's draw method
	/// clears it on its first pass, and each transition sets it again before changing gameState.
	/// </summary>
	private bool firstStart = true;
	private GameState gameState;

	// Sel Scene Resources
	public GUIStyle BackBtnGUIStyle;
	public GUIStyle LevelBtnStyle;
	private Texture2D RockyMountainsTex;
	private Texture2D LockedLevelTex;
	private Texture2D GoldTrophyTex;
	private Texture2D SilverTrophyTex;
	private Texture2D BronzeTrophyTex;
	private Texture2D Level1Tex;
	private Texture2D Level2Tex;
	private Texture2D Level3Tex;
	private Texture2D Level4Tex;
	private Texture2D Level5Tex;
	private Texture2D Level6Tex;
	private Texture2D Level7Tex;
	private Texture2D Level8Tex;
	private Texture2D Level9Tex;
	private Texture2D Level10Tex;
	private Texture2D Level11Tex;
	private Texture2D Level12Tex;
	private Texture2D Level13Tex;
	private Texture2D Level14Tex;
	private Texture2D Level15Tex;
	private Texture2D Level16Tex;
	private Texture2D Scene1Thumb;
	private Texture2D Scene2Thumb;
	private Texture2D Scene3Thumb;
	private Texture2D Scene4Thumb;
	private Texture2D Scene5Thumb;
	private Texture2D Scene6Thumb;
	private Texture2D	Scene7Thumb;
	private Texture2D Scene8Thumb;
	private Texture2D Scene9Thumb;
	private Texture2D Scene10Thumb;
	private Texture2D Scene11Thumb;
	private Texture2D Scene12Thumb;
	private Texture2D Scene13Thumb;
	private Texture2D Scene14Thumb;
	private Texture2D Scene15Thumb;
	private Texture2D Scene16Thumb;
	public GUISkin SBSkin;
	private int selected = -1;
	private float scrollVelocity = 0.0f;
	private float timeTouchPhaseEnded;
	/// <summary>
	/// Only x is used; Update stores it under "ScrollPos" on every drag step and Start restores it,
	/// so the picker reopens where it was left.
	/// </summary>
	public Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Cleared by Update when a touch moves inside the level strip and set again when a touch
	/// begins or is cancelled; a level tap loads only while it is true.
	/// </summary>
	private bool EnableButtons = true;
	private LTRect TitleSelRect;
	private LTRect BackRect;
	/// <summary>
	/// Screen-space area of the level strip, shared by GUI.BeginScrollView and by the touch hit
	/// test in Update.
	/// </summary>
	private Rect scrollViewRect;
	private LTRect Level1Rect, Level2Rect, Level3Rect, Level4Rect;
	private LTRect Level5Rect, Level6Rect, Level7Rect, Level8Rect;
	private LTRect Level9Rect, Level10Rect, Level11Rect, Level12Rect;
	private LTRect Level13Rect, Level14Rect, Level15Rect, Level16Rect;
	public AdsManager AdsManagerInstance;
	/// <summary>
	/// Touch is a struct, so this holds a copy of the touch as it was at Began; later phases
	/// measure the drag from its position.
	/// </summary>
	public Touch firstTouch;
	/// <summary>
	/// Seconds summed over every frame; nothing shown resets it per touch, so it keeps growing for
	/// the life of the scene.
	/// </summary>
	public float totalTime;


	/// <summary>
	/// Awake runs before Start, so the ads instance is fetched and InitiateAds is called before
	/// Start asks it for an interstitial or banner.
	/// </summary>
	public virtual void Awake ()
	{
		AdsManagerInstance = AdsManager.Instance;
		AdsManagerInstance.InitiateAds ();

	}
	// Use this for initialization
	public virtual void  Start ()
	{
		// Must be set before InitMainScreenResources and InitSelScreenResources, which build all
		// rectangles from w and h.
		w = Screen.width;
		h = Screen.height;

		gameState = GameState.PLAY;

		// Only ShowLoading draws this texture.
		LoadingTex = Resources.Load ("LoadingLarge") as Texture2D;

		// With no saved value the strip starts at offset 0, with level 1 at the left edge.
		scrollPosition.x = PlayerPrefs.GetFloat ("ScrollPos", 0.0f);

		// A missing key reads as "true", so a fresh install unlocks only level 1 and sets every
		// trophy to "none", and it skips the interstitial on that first launch.
		if (PlayerPrefs.GetString (AppLevelData.FIRST_START, "true") == "true") {
		
			PlayerPrefs.SetInt (AppLevelData.UNLOCKED_LEVELS, 1);
			PlayerPrefs.SetString (AppLevelData.FIRST_START, "false");
		
			// Keys are the index followed by LEVEL_TROPHY, counting from 0; DrawTrophyTexture also
			// reads with a "none" default, so a key absent here still draws no trophy.
			for (int i = 0; i < AppLevelData.NumberOfLevels; i++)
				PlayerPrefs.SetString (i.ToString () + AppLevelData.LEVEL_TROPHY, "none");

			// Writes the prefs to storage at once, so the first-run flag persists even if the app
			// is closed before a normal quit.
			PlayerPrefs.Save ();
		} else {
			AdsManagerInstance.ShowAdmobInterstitial ();
		}
		
		// Both screens load their textures up front, so switching between them loads nothing
		// later.
		InitMainScreenResources ();
		InitSelScreenResources ();

		AdsManagerInstance.ShowBannerAd ();
	
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		totalTime += Time.deltaTime;
		foreach (Touch touch in Input.touches) {

			// Touch positions have a bottom-left origin and GUI rectangles a top-left one, so y is
			// flipped before testing against scrollViewRect.
			Vector2 baseInputPos = new Vector2 (touch.position.x, Screen.height - touch.position.y);

			if (touch.phase == TouchPhase.Began) {

				// Each new touch re-enables the level buttons, so a plain tap after a drag works
				// again.
				firstTouch = touch;
				EnableButtons = true;

			} else if (touch.phase == TouchPhase.Moved) {
			
				if (scrollViewRect.Contains (baseInputPos)) {
				
					// Drag from the touch start divided by totalTime; for example 300 px right
					// after 2 s of scene time gives v.x = 150.
					Vector2 v = touch.position - firstTouch.position;
					v /= totalTime;

					// Together these clauses cover every value of v, so any move inside the strip
					// disables level buttons until the next touch begins or this one is cancelled.
					if ((v.x <= 200 && Mathf.Abs (v.y) < 200) || v.x >= 200 || Mathf.Abs(v.y) >=200)
						EnableButtons = false;

					// The strip moves 4.5 px per finger pixel, against the finger: a move with
					// deltaPosition.x = -10 adds 45 to scrollPosition.x and reveals later levels.
					scrollPosition.x = scrollPosition.x - touch.deltaPosition.x * 4.5f;
					PlayerPrefs.SetFloat ("ScrollPos", scrollPosition.x);
				}
			
			} else if (touch.phase == TouchPhase.Stationary) {
				// A drag that pauses keeps the buttons off: OnGUI handles the release after Update.
			} else if (touch.phase == TouchPhase.Ended) {
				// Left as the drag set it, so the release that OnGUI handles next starts no level.
			} else if (touch.phase == TouchPhase.Canceled) {
				EnableButtons = true;
			}
		}
	}

	/// <summary>
	/// Unity calls OnGUI once per GUI event, often several times a frame, so one-time screen setup
	/// is guarded by firstStart instead of being done here.
	/// </summary>
	public virtual void  OnGUI ()
	{

		switch (gameState) {
		case GameState.PLAY:
			ShowGUI ();
			break;
		case GameState.INFO:
			ShowInfoScreen ();
			break;
		case GameState.SELECTION:
			ShowSelectionScreenGUI ();
			break;
		case GameState.LOADING:
			ShowLoading ();
			break;
		}
	}

	// Main Screen
	public virtual void InitMainScreenResources ()
	{
		// Stretches the background GUITexture to cover the whole screen in pixels.
		BgGUITexture.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		// Loaded here but only assigned to the background once the selection screen is drawn.
		BgSelectionTexture = Resources.Load ("SelectionBG") as Texture2D;

		UpperBgTex = Resources.Load ("UpperBg") as Texture2D;
		LowerBgTex = Resources.Load ("LowerBg") as Texture2D;
		RocksBgTex = Resources.Load ("RocksBg") as Texture2D;
		JeepBgTex = Resources.Load ("Jeep") as Texture2D;
		FacebookTex.normal.background = Resources.Load ("FacebookLogo") as Texture2D;
		GooglePlusTex.normal.background = Resources.Load ("GooglePlusLogo") as Texture2D;
			
		TitleTex = Resources.Load ("Title") as Texture2D;
		// Each button style uses its "Off" image at rest and the same "On" image for hover and
		// press.
		PlayBtnGUIStyle.normal.background = Resources.Load ("PlayOff") as Texture2D;
		PlayBtnGUIStyle.hover.background = Resources.Load ("PlayOn") as Texture2D;
		PlayBtnGUIStyle.active.background = Resources.Load ("PlayOn") as Texture2D;
		RateBtnGUIStyle.normal.background = Resources.Load ("RateOff") as Texture2D;
		RateBtnGUIStyle.hover.background = Resources.Load ("RateOn") as Texture2D;
		RateBtnGUIStyle.active.background = Resources.Load ("RateOn") as Texture2D;
		InfoBtnGUIStyle.normal.background = Resources.Load ("InfoOff") as Texture2D;
		InfoBtnGUIStyle.hover.background = Resources.Load ("InfoOn") as Texture2D;
		InfoBtnGUIStyle.active.background = Resources.Load ("InfoOn") as Texture2D;
		ExitBtnGUIStyle.normal.background = Resources.Load ("ExitOff") as Texture2D;
		ExitBtnGUIStyle.hover.background = Resources.Load ("ExitOn") as Texture2D;
		ExitBtnGUIStyle.active.background = Resources.Load ("ExitOn") as Texture2D;

		TapToCloseStyle.normal.background = Resources.Load ("TapToClose") as Texture2D;

		// Also called on its own when leaving the selection screen, to put the menu buttons back
		// at their off-screen start positions.
		InitMainRects ();
	}

	public virtual void InitMainRects ()
	{
		// Heights come from w so buttons keep their aspect ratio; on 1280x720 PlayRect starts at x
		// = 1280, just off the right edge, and its tween brings it to 537.6, while RateRect starts
		// at -768 and InfoRect at -652.8, both fully off the left edge.
		TitleRect = new LTRect (w * 0.001f, h * 0.001f, w * 0.398f, w * 0.2f);
		PlayRect = new LTRect (w, h * 0.670f, w * 0.62f, w * 0.19f);
		RateRect = new LTRect (-w * 0.6f, h * 0.670f, w * 0.6f, w * 0.11f);
		InfoRect = new LTRect (-w * 0.51f, h * 0.52f, w * 0.51f, w * 0.11f);
		// Starts above the top edge (y = -0.044w, its own height) and drops to y = 0.
		ExitRect = new LTRect (w * 0.9f, -w * 0.044f, w * 0.1f, w * 0.044f);
		// Centred horizontally, 0.375w = 0.5w - 0.125w, and parked at y = h, just below the
		// screen.
		TapToCloseRect = new LTRect (w * 0.5f - (w * 0.25f) * 0.5f, h, w * 0.25f, w * 0.026f);
		// These sit over where the animated buttons come to rest, and they respond even while the
		// slide-in is still running.
		TPlayRect = new Rect (w * 0.63f, h * 0.73f, w * 0.35f, w * 0.12f);
		TRateRect = new Rect (w * 0.01f, h * 0.70f, w * 0.47f, w * 0.06f);
		TInfoRect = new Rect (w * 0.01f, h * 0.852f, w * 0.38f, w * 0.06f);
	}

	// Select Scene Screen
	public virtual void InitSelScreenResources ()
	{
		BgGUITexture.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		// Starts 27% down the screen; its height of 0.265w fits the 0.23w level frames placed
		// 0.03h into the content.
		scrollViewRect = new Rect (0, h * 0.27f, w, w * 0.265f);

		TitleTex = Resources.Load ("Title") as Texture2D;
		RockyMountainsTex = Resources.Load ("RockyMountains") as Texture2D;
		LockedLevelTex = Resources.Load ("SceneFrameLocked") as Texture2D;
		GoldTrophyTex = Resources.Load ("SMGoldTrophy") as Texture2D;
		SilverTrophyTex = Resources.Load ("SMSilverTrophy") as Texture2D;
		BronzeTrophyTex = Resources.Load ("SMBronzeTrophy") as Texture2D;

		BackBtnGUIStyle.normal.background = Resources.Load ("BackOff") as Texture2D;
		BackBtnGUIStyle.hover.background = Resources.Load ("BackOn") as Texture2D;
		BackBtnGUIStyle.active.background = Resources.Load ("BackOn") as Texture2D;

		LevelBtnStyle.normal.background = Resources.Load ("SceneFrame") as Texture2D;
		Level1Tex = Resources.Load ("Level1") as Texture2D;
		Level2Tex = Resources.Load ("Level2") as Texture2D;
		Level3Tex = Resources.Load ("Level3") as Texture2D;
		Level4Tex = Resources.Load ("Level4") as Texture2D;
		Level5Tex = Resources.Load ("Level5") as Texture2D;
		Level6Tex = Resources.Load ("Level6") as Texture2D;
		Level7Tex = Resources.Load ("Level7") as Texture2D;
		Level8Tex = Resources.Load ("Level8") as Texture2D;
		Level9Tex = Resources.Load ("Level9") as Texture2D;
		Level10Tex = Resources.Load ("Level10") as Texture2D;
		Level11Tex = Resources.Load ("Level11") as Texture2D;
		Level12Tex = Resources.Load ("Level12") as Texture2D;
		Level13Tex = Resources.Load ("Level13") as Texture2D;
		Level14Tex = Resources.Load ("Level14") as Texture2D;
		Level15Tex = Resources.Load ("Level15") as Texture2D;
		Level16Tex = Resources.Load ("Level16") as Texture2D;

		Scene1Thumb = Resources.Load ("Scene1Thumb") as Texture2D;
		Scene2Thumb = Resources.Load ("Scene2Thumb") as Texture2D;
		Scene3Thumb = Resources.Load ("Scene3Thumb") as Texture2D;
		Scene4Thumb = Resources.Load ("Scene4Thumb") as Texture2D;
		Scene5Thumb = Resources.Load ("Scene5Thumb") as Texture2D;
		Scene6Thumb = Resources.Load ("Scene6Thumb") as Texture2D;
		Scene7Thumb = Resources.Load ("Scene7Thumb") as Texture2D;
		Scene8Thumb = Resources.Load ("Scene8Thumb") as Texture2D;
		Scene9Thumb = Resources.Load ("Scene9Thumb") as Texture2D;
		Scene10Thumb = Resources.Load ("Scene10Thumb") as Texture2D;
		Scene11Thumb = Resources.Load ("Scene11Thumb") as Texture2D;
		Scene12Thumb = Resources.Load ("Scene12Thumb") as Texture2D;
		Scene13Thumb = Resources.Load ("Scene13Thumb") as Texture2D;
		Scene14Thumb = Resources.Load ("Scene14Thumb") as Texture2D;
		Scene15Thumb = Resources.Load ("Scene15Thumb") as Texture2D;
		Scene16Thumb = Resources.Load ("Scene16Thumb") as Texture2D;

		InitSelRects ();
	}

	public virtual void InitSelRects ()
	{
		// Level frames are 0.3w wide at x = 0.05w + 0.3w·(n-1), so they touch edge to edge; level
		// 4 sits at 0.95w and level 16 ends at 4.85w, inside the 4.9w scroll content.
		TitleSelRect = new LTRect (w * 0.003f, h * 0.003f, w * 0.298f, w * 0.15f);
		// Starts off the left edge and slides to x = 0 when the selection screen opens.
		BackRect = new LTRect (-w * 0.25f, h * 0.88f, w * 0.2f, w * 0.058f);
		Level1Rect = new LTRect (w * 0.05f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level2Rect = new LTRect (w * 0.35f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level3Rect = new LTRect (w * 0.65f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level4Rect = new LTRect (w * 0.95f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level5Rect = new LTRect (w * 1.25f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level6Rect = new LTRect (w * 1.55f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level7Rect = new LTRect (w * 1.85f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level8Rect = new LTRect (w * 2.15f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level9Rect = new LTRect (w * 2.45f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level10Rect = new LTRect (w * 2.75f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level11Rect = new LTRect (w * 3.05f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level12Rect = new LTRect (w * 3.35f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level13Rect = new LTRect (w * 3.65f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level14Rect = new LTRect (w * 3.95f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level15Rect = new LTRect (w * 4.25f, h * 0.03f, w * 0.3f, w * 0.23f);
		Level16Rect = new LTRect (w * 4.55f, h * 0.03f, w * 0.3f, w * 0.23f);
	} 

	public virtual void ShowGUI ()
	{
		// Begin Main Menu Group
		GUI.BeginGroup (new Rect (0, 0, w, h));

		GUI.DrawTexture (new Rect (0, 0, w, h * 0.63f), UpperBgTex);
		GUI.DrawTexture (new Rect (0, h * 0.63f, w, h * 0.4f), LowerBgTex);
		GUI.DrawTexture (new Rect (0, h * 0.63f - h * 0.3f, w, h * 0.3f), RocksBgTex);
		// The jeep is sized from h, while the buttons are sized from w.
		GUI.DrawTexture (new Rect (w - h * 0.88f, h * 0.63f - h * 0.53f, h * 0.87f, h * 0.51f), JeepBgTex);

		// The two social buttons open external web pages through Application.OpenURL.
		if (GUI.Button (new Rect (w * 0.01f, h * 0.63f - h * 0.14f, h * 0.12f, h * 0.12f), string.Empty, FacebookTex)) {
			Application.OpenURL ("https://www.facebook.com/TelviTo");
		}

		if (GUI.Button (new Rect (w * 0.03f + h * 0.12f, h * 0.63f - h * 0.14f, h * 0.12f, h * 0.121f), string.Empty, GooglePlusTex)) {
			Application.OpenURL ("https://plus.google.com/100000000000000000001/posts");
		}

		GUI.EndGroup ();

		// final group

		GUI.DrawTexture (TitleRect.rect, TitleTex);

		// First pass after entering the main menu starts four one-second ease-out slides; later
		// passes only draw the rectangles as the tweens move them.
		if (firstStart) {
			firstStart = false;

			LeanTween.move (PlayRect, new Vector2 (w * 0.42f, PlayRect.rect.y), 1.0f, new object[] { "ease", LeanTweenType.easeOutQuad });
			LeanTween.move (RateRect, new Vector2 (0, RateRect.rect.y), 1.0f, new object[] { "ease", LeanTweenType.easeOutQuad });
			LeanTween.move (InfoRect, new Vector2 (0, h * 0.82f), 1.0f, new object[] { "ease", LeanTweenType.easeOutQuad });
			LeanTween.move (ExitRect, new Vector2 (ExitRect.rect.x, 0), 1.0f, new object[] { "ease", LeanTweenType.easeOutQuad });
		}

		// Resets the selection rectangles and sets firstStart, so the Back button slides in again
		// on the selection screen.
		if (GUI.Button (TPlayRect, string.Empty, TransparentImgTex)) {
			// The audio shortcut is the AudioSource on this GameObject, so one has to be attached
			// for the click sounds to play.
			audio.PlayOneShot (clickSound);
			AdsManagerInstance.ShowAdmobInterstitial ();
			InitSelRects ();
			firstStart = true;
			gameState = GameState.SELECTION;
		}

		// Drawn after the transparent hit area so the artwork paints over it; its click handler is
		// empty.
		if (GUI.Button (PlayRect.rect, string.Empty, PlayBtnGUIStyle)) {
			
		}

		if (GUI.Button (TRateRect, string.Empty, TransparentImgTex)) {
			audio.PlayOneShot (clickSound);
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.telvito.offroaddrive");
		}

		if (GUI.Button (RateRect.rect, string.Empty, RateBtnGUIStyle)) {

		} 

		if (GUI.Button (TInfoRect, string.Empty, TransparentImgTex)) {
			audio.PlayOneShot (clickSound);
			firstStart = true;
			gameState = GameState.INFO;
		}

		if (GUI.Button (InfoRect.rect, string.Empty, InfoBtnGUIStyle)) {

		}

		// Unlike the other menu buttons, Exit acts on its own animated rectangle; Application.Quit
		// has no effect in the editor.
		if (GUI.Button (ExitRect.rect, string.Empty, ExitBtnGUIStyle)) {
			audio.PlayOneShot (clickSound);
			Application.Quit ();
		}
	} 

	public virtual void ShowInfoScreen ()
	{
		// The close prompt slides up from below the screen to 0.8h after a 1.5 s delay.
		if (firstStart) {
			firstStart = false;
			LeanTween.move (TapToCloseRect, new Vector2 (TapToCloseRect.rect.x, h * 0.80f), 1.0f, new object[] { "ease", LeanTweenType.easeOutQuad, "delay", 1.5f });
		}
		GUI.DrawTexture (new Rect (0, 0, w, h * 0.63f), UpperBgTex);
		GUI.DrawTexture (new Rect (0, h * 0.63f, w, h * 0.4f), LowerBgTex);

		HeadingStyle.fontSize = AppLevelData.GetFontSize (30);
		HeadingStyle.normal.textColor = Color.white;
		GUI.Label (new Rect (w * 0.1f, h * 0.35f, w * 0.4f, h * 0.4f), "OffRoad Drive v1.4", HeadingStyle);
		GUI.Label (new Rect (w * 0.65f, h * 0.35f, w * 0.4f, h * 0.4f), "Install updates for", HeadingStyle);
		NormalStyle.fontSize = AppLevelData.GetFontSize (30);
		NormalStyle.normal.textColor = Color.white;
		GUI.Label (new Rect (w * 0.1f, h * 0.44f, w * 0.4f, h * 0.4f), "TelviTo \nwww.telvito.com \nCOPYRIGHT  TelviTo 2013-2015", NormalStyle);
		GUI.Label (new Rect (w * 0.65f, h * 0.44f, w * 0.4f, h * 0.4f), "- New Level’s, SUV’s and 4x4 Jeeps \n- Bug fixing \n- Improved Performance", NormalStyle);
	
		if (GUI.Button (TapToCloseRect.rect, string.Empty, TapToCloseStyle)) {
			AdsManagerInstance.ShowAdmobInterstitial ();
			audio.PlayOneShot (clickSound);
			// A new LTRect at y = h replaces the moved one, so the next visit slides it in from
			// below again; firstStart stays false, so the menu buttons keep their positions
			// instead of sliding in once more.
			TapToCloseRect = new LTRect (w * 0.5f - (w * 0.25f) * 0.5f, h, w * 0.25f, w * 0.026f);
			gameState = GameState.PLAY;
		}

		// Drawn last so the title paints over the labels.
		GUI.DrawTexture (TitleRect.rect, TitleTex);
	}
	// Select Scene Screen

	public virtual void ShowSelectionScreenGUI ()
	{
		// Assigned on every pass while this screen is drawn.
		BgGUITexture.texture = BgSelectionTexture;
		if (firstStart) {
			firstStart = false;
			LeanTween.move (BackRect, new Vector2 (0, BackRect.rect.y), 1.0f, new object[] { "ease", LeanTweenType.easeOutQuad });
		}

		GUI.DrawTexture (TitleSelRect.rect, TitleTex);
		GUI.DrawTexture (new Rect (w * 0.65f, h * 0.9f, w * 0.30f, w * 0.04f), RockyMountainsTex);

		// InitMainRects puts the menu buttons off-screen and firstStart makes their slide-in run
		// again on the main menu.
		if (GUI.Button (BackRect.rect, string.Empty, BackBtnGUIStyle)) {
			AdsManagerInstance.ShowAdmobInterstitial ();
			audio.PlayOneShot (clickSound);
			InitMainRects ();
			firstStart = true;
			gameState = GameState.PLAY;
		}

		GUI.skin = SBSkin;
		// The content is 4.9w wide inside a w-wide viewport, giving 3.9w of horizontal travel; the
		// offset itself comes from the touch drag in Update.
		scrollPosition = GUI.BeginScrollView (
		scrollViewRect, scrollPosition, new Rect (0, 0, w * 4.9f, w * 0.2f), false, false);

		DrawLevelButton (Level1Rect, 1, Level1Tex, Scene1Thumb);
		DrawLevelButton (Level2Rect, 2, Level2Tex, Scene2Thumb);
		DrawLevelButton (Level3Rect, 3, Level3Tex, Scene3Thumb);
		DrawLevelButton (Level4Rect, 4, Level4Tex, Scene4Thumb);
		DrawLevelButton (Level5Rect, 5, Level5Tex, Scene5Thumb);
		DrawLevelButton (Level6Rect, 6, Level6Tex, Scene6Thumb);
		DrawLevelButton (Level7Rect, 7, Level7Tex, Scene7Thumb);
		DrawLevelButton (Level8Rect, 8, Level8Tex, Scene8Thumb);
		DrawLevelButton (Level9Rect, 9, Level9Tex, Scene9Thumb);
		DrawLevelButton (Level10Rect, 10, Level10Tex, Scene10Thumb);
		DrawLevelButton (Level11Rect, 11, Level11Tex, Scene11Thumb);
		DrawLevelButton (Level12Rect, 12, Level12Tex, Scene12Thumb);
		DrawLevelButton (Level13Rect, 13, Level13Tex, Scene13Thumb);
		DrawLevelButton (Level14Rect, 14, Level14Tex, Scene14Thumb);
		DrawLevelButton (Level15Rect, 15, Level15Tex, Scene15Thumb);
		DrawLevelButton (Level16Rect, 16, Level16Tex, Scene16Thumb);
	
		GUI.EndScrollView ();
	}

	/// <summary>
	/// BeginGroup makes every rectangle inside relative to the frame; a level is playable when its
	/// number is at most UNLOCKED_LEVELS (default 1), so a stored value of 3 opens levels 1 to 3
	/// and draws 4 to 16 as locked.
	/// </summary>
	public virtual void DrawLevelButton (LTRect btnRect, int level, Texture2D levelTex, Texture2D sceneThumb)
	{
		GUI.BeginGroup (btnRect.rect);
		int imgWidth = (int)btnRect.rect.width;
		int imgHeight = (int)btnRect.rect.height;
		if (PlayerPrefs.GetInt (AppLevelData.UNLOCKED_LEVELS, 1) >= level) {

			GUI.DrawTexture (new Rect (imgWidth * 0.08f, imgHeight * 0.08f, imgWidth * 0.85f, imgHeight * 0.8f), sceneThumb);
			// The button is evaluated before EnableButtons, so a release after a drag is still
			// taken by the button, but no level starts.
			if (GUI.Button (new Rect (0, 0, imgWidth, imgHeight), string.Empty, LevelBtnStyle) && EnableButtons) {
				audio.PlayOneShot (clickSound);
				// LOADING makes the following OnGUI passes draw only the loading image; the scene
				// name is "Scene" plus the number, so level 7 loads "Scene7".
				gameState = GameState.LOADING;
				Handheld.Vibrate ();
				Application.LoadLevel ("Scene" + level);
			}
			GUI.DrawTexture (new Rect (imgWidth * 0.08f, imgHeight * 0.085f, imgWidth * 0.25f, imgHeight * 0.07f), levelTex);
		} else {
			// Locked frames have no button: the lock image is drawn, then the frame texture over
			// it.
			GUI.DrawTexture (new Rect (0, 0, imgWidth, imgHeight), LockedLevelTex);
			GUI.DrawTexture (new Rect (0, 0, imgWidth, imgHeight), LevelBtnStyle.normal.background);
			GUI.DrawTexture (new Rect (imgWidth * 0.08f, imgHeight * 0.085f, imgWidth * 0.25f, imgHeight * 0.07f), levelTex);
		}
		// Width and height both come from imgWidth, so the trophy stays square.
		DrawTrophyTexture (level, new Rect (imgWidth * 0.81f, imgHeight * 0.75f, imgWidth * 0.1f, imgWidth * 0.1f));
		GUI.EndGroup ();
	}

	public virtual void DrawTrophyTexture (int level, Rect rect)
	{
		// Only the three trophy names draw an image; "none" or any other stored value draws
		// nothing.
		if (PlayerPrefs.GetString (level.ToString () + AppLevelData.LEVEL_TROPHY, "none") == "SMGoldTrophy")
			GUI.DrawTexture (rect, GoldTrophyTex);
		else if (PlayerPrefs.GetString (level.ToString () + AppLevelData.LEVEL_TROPHY, "none") == "SMSilverTrophy")
			GUI.DrawTexture (rect, SilverTrophyTex);
		else if (PlayerPrefs.GetString (level.ToString () + AppLevelData.LEVEL_TROPHY, "none") == "SMBronzeTrophy")
			GUI.DrawTexture (rect, BronzeTrophyTex);
	}


	public virtual void ShowLoading ()
	{
		// Centred on screen: x = 0.5w - 0.225w = 0.275w, with height 0.094w.
		GUI.DrawTexture (new Rect (w * 0.5f - (w * 0.45f) * 0.5f, h * 0.5f - (w * 0.094f) * 0.5f, w * 0.45f, w * 0.094f), LoadingTex);
	}

}
