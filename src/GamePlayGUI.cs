/*
 * Runs the in-level play screen for the player's car. Each frame, Update folds the touches into
 * trackers, turns the on-screen wheel or the device tilt into the car's steering value, counts
 * down the level clock and ends the level when time runs out. OnGUI then draws whatever the shared
 * game state calls for: the driving HUD, which also writes throttle and brake into the car script,
 * or the pause, complete, failed or controls screen. Dialog buttons slide in and out through
 * LeanTween, and their action runs only when the closing tween completes. Play starts frozen at
 * timeScale 0 and runs once the help overlay is tapped away.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GamePlayGUI : MonoBehaviour
{

/// <summary>
/// Limits wheelAngle in both directions, in degrees. Because xAxis is -0.01 times the angle, a full
/// 500 gives a steering value of -5 or 5.
/// </summary>
public float maximumAngle = 500.0f;
/// <summary>
/// The inspector value is replaced in Start: it is set to 0.4 and then multiplied by the screen
/// height, so it ends up in pixels. On a 1080-pixel-high screen that is 432.
/// </summary>
public float wheelSize = 0.8f;
/// <summary>
/// Offset added to the wheel rect's centre when the drawn texture is rotated.
/// </summary>
public Vector2 deltaPivot = Vector2.zero;
/// <summary>
/// Degrees per second by which a released wheel turns back toward zero.
/// </summary>
public float wheelFreeSpeed = 200.0f;
public Texture2D wheelTexture;
private float wheelAngle = 0.0f;
private bool wheelBeingHeld = false;
/// <summary>
/// In GUI space, where y grows downward from the top edge.
/// </summary>
private Rect wheelPosition;
/// <summary>
/// In touch space, where y grows upward from the bottom edge, so it can be compared directly with
/// Touch.position.
/// </summary>
private Vector2 wheelCenter;
private float wheelTempAngle; //stores an angle of the wheel, when it started rotating
/// <summary>
/// fingerId of the finger holding the wheel. It stays -1 until the first grab.
/// </summary>
private int touchId = -1;
/// <summary>
/// Every live TouchTracker. Update keeps only the trackers that come back dirty after this frame's
/// touches and ends the rest.
/// </summary>
public ArrayList trackers = new ArrayList();
       //null key isn't allowed for hashtables
public Hashtable trackerLookup = new Hashtable();
/// <summary>
/// Read from PlayerPrefs in Start. When true, the on-screen wheel steers; otherwise device tilt
/// steers.
/// </summary>
public static bool isSteeringControl = true;
/// <summary>
/// Chooses the sign of yAxis in ShowGUI: forward gives +1, reverse gives -1.
/// </summary>
public static bool GearForward = true;
private GameObject Indicators;
private int w;
private int h;
/// <summary>
/// Whole seconds left, recomputed in every Update until the level is complete. It is then frozen so
/// the trophy check uses the finishing value.
/// </summary>
private int TimeRemaining;
/// <summary>
/// Whole seconds since the level loaded at the moment pause or the controls screen opened. Resuming
/// adds the time spent paused to TimeDuration.
/// </summary>
private int PauseTime;
/// <summary>
/// Refreshed only on PLAY GUI passes, so it keeps the last in-play value while the complete dialog
/// shows it.
/// </summary>
private int CompletedInTime;

/// <summary>
/// Static and shared. OnGUI switches on it, and Update, the collision callbacks and the dialog
/// buttons change it.
/// </summary>
public static GameState gameState;
private AppLevelData AppData;

/// <summary>
/// These rects are built from the screen size in Start. This class only reads Accelerate and Brake
/// after Start resets them to false.
/// </summary>
public static Rect AccelerateBtnRect;
public static Rect BrakeBtnRect;
public Rect GearBtnRect;
public static Rect Gear4WDRect;
public static Rect GearFRRect;
private Rect PauseBtnRect;
private Rect CameraBtnRect;
private Rect TimerRect;
private Rect ControlsBtnRect;

private GameObject MainCamera;
private GameObject InternalCamera;
private SmoothFollow2 SmoothFollowScript;
private TPCamera TPCameraScript;
private CameraView cameraView;

private Texture2D AccelerateBtnOnTex;
private Texture2D AccelerateBtnOffTex;
private Texture2D BrakeBtnOnTex;
private Texture2D BrakeBtnOffTex;
private Texture2D GearForward4WDTex;
private Texture2D GearForward2WDTex;
private Texture2D GearReverse4WDTex;
private Texture2D GearReverse2WDTex;
private Texture2D TimerTex;
private Texture2D FuelBoothTex;
private Texture2D FuelDotOffTex;
private Texture2D FuelDotOnTex;
private Texture2D FuelBarOffTex;
private Texture2D FuelBarOnTex;

public GUIStyle PauseBtnStyle;
public GUIStyle CameraBtnStyle;
public GUIStyle ControlsBtnStyle;
public GUIStyle ControlsHelpTex;
public AudioClip ClickSound;

private PlayerCarScript PlayerScript;
/// <summary>
/// Multiplier on tilt. An acceleration.x of 0.3 gives an xAxis of 3.
/// </summary>
private int SteerSensitivity = 10;
public static bool Brake;
public static bool Accelerate;
public static bool Gear4WD;
/// <summary>
/// 1 plays GearSound and 2 plays PowerGearSound. ShowGUI resets it to 0 after playing, so each
/// change sounds once.
/// </summary>
public static int GearChanged;
public AudioClip GearSound;
public AudioClip PowerGearSound;
public ParticleEmitter emitterFirst;
public ParticleEmitter emitterSecond;

/// <summary>
/// When true, the second exhaust emitter follows the first.
/// </summary>
public bool DoubleSilencer;

public ControlSelScript controlsScript;

private Texture2D DialogBgTex;
private Texture2D PauseTitleTex;
private Texture2D LevelCompleteTitleTex;
private Texture2D LevelFailedTitleTex;
private Texture2D TimeBgTex;
private Texture2D TrophyTex;

public GUIStyle ResumeBtnStyle;
public GUIStyle RestartBtnStyle;
public GUIStyle MenuBtnStyle;
public GUIStyle LFMenuBtnStyle;
public GUIStyle LCTimeBgStyle;
/// <summary>
/// Dialog rows start off screen and are slid into place by LeanTween. Their .rect values are what
/// the buttons are drawn and hit-tested against.
/// </summary>
private LTRect PDTitleRect;
private LTRect PDResumeRect;
private LTRect PDRestartRect;
private LTRect PDMenuRect;
private LTRect TrophyRect;

/// <summary>
/// Makes sure a dialog's opening animation starts only on its first GUI pass. EndAnimation sets it
/// back to true on resume so the next dialog animates again.
/// </summary>
private bool Animate = true;

/// <summary>
/// While true, a full-screen overlay covers the HUD. Tapping it clears the flag and starts time.
/// </summary>
private bool showHelpScreen = true;

public GUIStyle CustomGUI;
public GUISkin GSkin;

public AdsManager AdsManagerInstance;
/// <summary>
/// Limits the end-of-level interstitial to one, shared by the timeout and finish paths. The pause
/// button shows its ad without this check.
/// </summary>
public bool AdLoaded;

/// <summary>
/// Prepares the main camera and freezes time. Time.timeSinceLevelLoad is scaled time, so the level
/// clock does not run behind the help overlay.
/// </summary>
public void Awake()
{
	TPCamera.UseExistingOrCreateNewMainCamera();
	Time.timeScale = 0;
}

/// <summary>
/// Caches scene objects, reads the control preference, sets the level's time limit, lays out all
/// HUD rects as fractions of the screen and loads the textures. OnGUI relies on all of this being
/// in place.
/// </summary>
public void Start()
{
	SmoothFollowScript = (SmoothFollow2)GameObject.Find("Main Camera").GetComponent("SmoothFollow2");
	TPCameraScript = (TPCamera)GameObject.Find("Main Camera").GetComponent("TPCamera");
	w = Screen.width; h = Screen.height;
	AppData = AppLevelData.Instance;
	AdsManagerInstance = AdsManager.Instance;
	PlayerScript = (PlayerCarScript)transform.GetComponent("PlayerCarScript");
	gameState = GameState.PLAY;
	Animate = true;

	MainCamera = GameObject.Find("Main Camera");
	InternalCamera = transform.FindChild("InternalCamera").gameObject;
	Brake = false;
		Accelerate = false;
		GearForward = true;
		Gear4WD = false;
	cameraView = CameraView.NORMAL;

	Indicators = GameObject.Find("Indicators");
	// Hidden at first; ShowGUI shows it only while braking.
	Indicators.SetActive(false);

	// With no saved preference the default is STEERING_VALUE, so wheel control is used.
	if(PlayerPrefs.GetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE) == AppLevelData.STEERING_VALUE)
		isSteeringControl = true;
	else
		isSteeringControl = false;

	// Time limit in seconds, by scene index. Scene 3 gives 470, so after 100 seconds TimeRemaining
	// is 370. Unlisted indexes keep whatever TimeDuration already holds.
	switch (Application.loadedLevel)
	{
		case 1:
			AppLevelData.TimeDuration = 300;
			break;
		case 2:
			AppLevelData.TimeDuration = 360;
			break;
		case 3:
			AppLevelData.TimeDuration = 470;
			break;
		case 4:
			AppLevelData.TimeDuration = 390;
			break;
		case 5:
			AppLevelData.TimeDuration = 245;
			break;
		case 6:
			AppLevelData.TimeDuration = 450;
			break;
		case 7:
			AppLevelData.TimeDuration = 270;
			break;
		case 8:
			AppLevelData.TimeDuration = 210;
			break;
		case 9:
			AppLevelData.TimeDuration = 440;
			break;
		case 10:
			AppLevelData.TimeDuration = 330;
			break;
		case 11:
			AppLevelData.TimeDuration = 240;
			break;
		case 12:
			AppLevelData.TimeDuration = 450;
			break;
		case 13:
			AppLevelData.TimeDuration = 450;
			break;
		case 14:
			AppLevelData.TimeDuration = 210;
			break;
		case 15:
			AppLevelData.TimeDuration = 350;
			break;
		default:
			break;
	}

	wheelSize = 0.4f;
	wheelBeingHeld = false;
	wheelSize = wheelSize*Screen.height;
	// Places the wheel 4% of the width from the left edge, with its bottom 5% of the height above
	// the screen's bottom edge. At 1920x1080 this gives a 432-pixel square at x 76.8 and y
	// 1080-(432+54)=594.
	wheelPosition = new Rect(Screen.width*0.04f, Screen.height - (wheelSize + Screen.height*0.05f), wheelSize, wheelSize);
	// Converts the rect centre to touch space. With the numbers above, x is 76.8+216=292.8 and y
	// is 1080-594-216=270.
	wheelCenter = new Vector2(wheelPosition.x + (wheelPosition.width*0.5f), Screen.height - wheelPosition.y - (wheelPosition.height*0.5f));
	wheelAngle = 0;
	wheelTexture = Resources.Load("Steering") as Texture2D;

	// Widths, heights and vertical offsets are all fractions of the width. At 1920x1080 the
	// accelerate button sits at 1689.6, 696 and measures 192 by 345.6.
	AccelerateBtnRect = new Rect(w - w*0.12f, h - w*0.2f, w*0.1f, w*0.18f);
	BrakeBtnRect = new Rect(w - w*0.24f, h - w*0.1f, w*0.1f, w*0.08f);
	GearBtnRect = new Rect(w - w*0.17f, h - w*0.4f, w*0.17f, w*0.163f);
	Gear4WDRect = new Rect(w - w*0.17f, h - w*0.4f, w*0.07f, w*0.16f);
	GearFRRect = new Rect(w - w*0.08f, h - w*0.4f, w*0.08f, w*0.16f);
	PauseBtnRect = new Rect(w - w*0.07f, h*0.02f, w*0.05f, w*0.061f);
	CameraBtnRect = new Rect(w - w*0.14f, h*0.03f, w*0.05f, w*0.04f);
	ControlsBtnRect = new Rect(w - w*0.21f, h*0.02f, w*0.05f, w*0.05f);
	TimerRect = new Rect(0, h*0.014f, w*0.15f, w*0.035f);

	GearForward4WDTex = Resources.Load("D4WD") as Texture2D;
	GearForward2WDTex = Resources.Load("D2WD") as Texture2D;
	GearReverse4WDTex = Resources.Load("R4WD") as Texture2D;
	GearReverse2WDTex = Resources.Load("R2WD") as Texture2D;
	TimerTex = Resources.Load("TimerBg") as Texture2D;
	FuelBoothTex = Resources.Load("FuelBooth") as Texture2D;
	FuelDotOffTex = Resources.Load("FuelDotOff") as Texture2D;
	FuelDotOnTex = Resources.Load("FuelDotOn") as Texture2D;
	FuelBarOffTex = Resources.Load("FuelBarOff") as Texture2D;
	FuelBarOnTex = Resources.Load("FuelBarOn") as Texture2D;
	// ControlsHelpTex is a GUIStyle; its background becomes the full-screen help image drawn by
	// OnGUI.
	ControlsHelpTex.normal.background = (Texture2D)Resources.Load("ControlsHelp");

	AccelerateBtnOffTex = Resources.Load("AccelerateOff") as Texture2D;
	AccelerateBtnOnTex = Resources.Load("AccelerateOn") as Texture2D;
	BrakeBtnOffTex = Resources.Load("BrakeOff") as Texture2D;
	BrakeBtnOnTex = Resources.Load("BrakeOn") as Texture2D;

	PauseBtnStyle.normal.background = Resources.Load("PauseOff") as Texture2D;
	PauseBtnStyle.hover.background = Resources.Load("PauseOn") as Texture2D;
	PauseBtnStyle.active.background = Resources.Load("PauseOn") as Texture2D;

	CameraBtnStyle.normal.background = Resources.Load("CameraOff") as Texture2D;
	CameraBtnStyle.hover.background = Resources.Load("CameraOn") as Texture2D;
	CameraBtnStyle.active.background = Resources.Load("CameraOn") as Texture2D;

	ControlsBtnStyle.normal.background = Resources.Load("SettingsOff") as Texture2D;
	ControlsBtnStyle.hover.background = Resources.Load("SettingsOn") as Texture2D;
	ControlsBtnStyle.active.background = Resources.Load("SettingsOn") as Texture2D;

	// CustomGUI is also the style for the timer label in ShowGUI.
	CustomGUI.normal.background = Resources.Load("F2WD") as Texture2D;
	CustomGUI.active.background = Resources.Load("R2WD") as Texture2D;

	DialogBgTex = Resources.Load("DialogBg") as Texture2D;
	PauseTitleTex = Resources.Load("Paused") as Texture2D;
	LevelCompleteTitleTex = Resources.Load("LevelCompleteBg") as Texture2D;
	LevelFailedTitleTex = Resources.Load("LevelFailedBg") as Texture2D;
	TimeBgTex = Resources.Load("TimeSecs") as Texture2D;
	TrophyTex = Resources.Load("GoldTrophy") as Texture2D;

	ResumeBtnStyle.normal.background = Resources.Load("ResumeOff") as Texture2D;
	ResumeBtnStyle.hover.background = Resources.Load("ResumeOn") as Texture2D;
	ResumeBtnStyle.active.background = Resources.Load("ResumeOn") as Texture2D;

	RestartBtnStyle.normal.background = Resources.Load("RestartOff") as Texture2D;
	RestartBtnStyle.hover.background = Resources.Load("RestartOn") as Texture2D;
	RestartBtnStyle.active.background = Resources.Load("RestartOn") as Texture2D;

	MenuBtnStyle.normal.background = Resources.Load("MenuOff") as Texture2D;
	MenuBtnStyle.hover.background = Resources.Load("MenuOn") as Texture2D;
	MenuBtnStyle.active.background = Resources.Load("MenuOn") as Texture2D;

	LFMenuBtnStyle.normal.background = Resources.Load("LFMenuOff") as Texture2D;
	LFMenuBtnStyle.hover.background = Resources.Load("LFMenuOn") as Texture2D;
	LFMenuBtnStyle.active.background = Resources.Load("LFMenuOn") as Texture2D;

	LCTimeBgStyle.normal.background = Resources.Load("TimeSecs") as Texture2D;

	// The title and restart rows start just off the right edge, at x=w. The resume and menu rows
	// start just off the left, at -0.715w. Opening tweens bring the right-hand rows to w-0.715w
	// and the left-hand rows to 0.
	PDTitleRect = new LTRect(w, h*0.30f, w*0.715f, h*0.1f);
	PDResumeRect = new LTRect(-(w*0.715f), h*0.4f, w*0.715f, h*0.1f);
	PDRestartRect = new LTRect(w, h*0.5f, w*0.715f, h*0.1f);
	PDMenuRect = new LTRect(-(w*0.715f), h*0.6f, w*0.715f, h*0.1f);
	// The trophy starts above the top edge, by its own height.
	TrophyRect = new LTRect(w, -(w*0.24f), w*0.2f, w*0.24f);
}

public float GetAngle()
{
	return wheelAngle;
}

public void Update()
{
	// Each tracker is cleaned before this frame's touches are applied, so the isDirty check below
	// picks out trackers whose finger did not report this frame.
	foreach(TouchTracker tracker in trackers)
	{
		tracker.Clean();
	}

	foreach(Touch touch in Input.touches)
	{
		// Indexing the Hashtable gives null both for an unseen fingerId and for one nulled by
		// EndTracking. Either way a new tracker is begun.
		TouchTracker tracker = trackerLookup[touch.fingerId] as TouchTracker;
		if(tracker != null)
			tracker.Update(touch);
		else
			tracker = BeginTracking(touch);

		if(touch.phase == TouchPhase.Ended)
			EndTracking(tracker);
	}

	// Trackers are gathered into a separate list first because EndTracking removes them from
	// trackers, which cannot change while it is being enumerated.
	ArrayList lostTouches = new ArrayList();
	foreach(TouchTracker tracker in trackers)
	{
		if(tracker.isDirty == false)
		{
			lostTouches.Add(tracker);
		}
	}
	foreach(TouchTracker tracker in lostTouches)
	{
		EndTracking(tracker);
	}

	if(isSteeringControl)
		RotateSteeringWheel();
	else
		PlayerScript.xAxis = Input.acceleration.x * SteerSensitivity;

	// Example: with TimeDuration 300 and 250.7 seconds elapsed, the cast truncates 49.3 to 49.
	if (gameState != GameState.LEVEL_COMPLETE)
		TimeRemaining = (int)(AppLevelData.TimeDuration - Time.timeSinceLevelLoad);

	if(TimeRemaining <= 0)
	{
		// Pause and the controls screen are excluded so the clock running out behind them does not
		// switch to the fail dialog. Resuming from either then extends TimeDuration.
		if(gameState != GameState.PAUSE && gameState != GameState.SETTINGS)
			{
				// A timeout cannot overwrite a completed level.
				if(gameState != GameState.LEVEL_COMPLETE)
				{
					if(!AdLoaded)
					{
						AdLoaded = true;
						AdsManagerInstance.ShowHZInterstitial();
					}
					audio.Stop();
					gameState = GameState.GAME_OVER;
				}
			}
	}
	// Called in every state, so smoke follows the Accelerate flag even while a dialog is open.
	EmitSmoke(Accelerate);
}

/// <summary>
/// Ends the level as soon as the collider named TopCollider touches anything tagged Terrain. This
/// path sets GAME_OVER directly, without the ad or the audio stop used on timeout.
/// </summary>
public void OnCollisionEnter(Collision collision)
{
	foreach(ContactPoint contact in collision.contacts)
	{
		if(contact.thisCollider.name == "TopCollider" && contact.otherCollider.tag == "Terrain")
			gameState = GameState.GAME_OVER;
	}
}

/// <summary>
/// Entering the trigger named FinishCollider completes the level, freezing TimeRemaining and
/// showing the interstitial once.
/// </summary>
public void OnTriggerEnter(Collider other)
{
	if(other.collider.name.Equals("FinishCollider"))
	{
		if(!AdLoaded)
		{
			AdLoaded = true;
			AdsManagerInstance.ShowHZInterstitial();
		}
		audio.Stop();
		gameState = GameState.LEVEL_COMPLETE;
	}
}

/// <summary>
/// While a finger holds the wheel, it adds the change in the finger's angle from straight up since
/// the last frame. Vector2.Angle is unsigned (0 to 180), so the finger's side of the centre gives
/// the direction. From 30 to 45 degrees on the left, wheelAngle gains 15 and xAxis becomes -0.15;
/// on the right it loses 15. A released wheel eases back to zero.
/// </summary>
public void RotateSteeringWheel ()
{
	if (wheelBeingHeld == true) //touch event has started
	{
		Vector2 fingerPosition = new Vector2(0,0);
		foreach(Touch touch in Input.touches) //find touch with our private fingerId
		{
			if (touch.fingerId == touchId)
			{
				fingerPosition = touch.position; //update finger position
				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				wheelBeingHeld = false; //finger touch has ended or canceled
			}
		}
		float angle = Vector2.Angle(Vector2.up, fingerPosition - wheelCenter); //get the angle of finger position on wheel
		// A dead zone of 20 pixels, where the angle changes too sharply to be useful.
		if(Vector2.Distance(fingerPosition,wheelCenter) > 20) //for touches quite close to wheel center don't rotate
		{
			//screen space y coordinates are inverted, so we check only x coordinate
			if(fingerPosition.x <= wheelCenter.x)
				wheelAngle += (angle - wheelTempAngle);
			else
				wheelAngle -= (angle - wheelTempAngle);
		}
		//limit wheel angle to some value we want
		if(wheelAngle >= maximumAngle)
			wheelAngle = maximumAngle;
		else if(wheelAngle <= -maximumAngle)
			wheelAngle = -maximumAngle;
		// Storing the angle makes the next frame's rotation a delta from here, not from the first
		// grab.
		wheelTempAngle = angle; //save last angle
	}
	else //if touch event hasn't started yet check if any finger is over wheel
	{
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase == TouchPhase.Began)
			{
				// wheelPosition is in GUI space, so the touch y is flipped before the containment
				// test.
				if(wheelPosition.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
				{
					wheelBeingHeld = true;
					// Both touch.position and wheelCenter are in touch space, so no flip is needed
					// here.
					wheelTempAngle = Vector2.Angle(Vector2.up, touch.position - wheelCenter); //save start angle
					touchId = touch.fingerId; //store finger id for future use
				}
			}
		}

		//free wheel rotation when nobody holds it
		if(!Mathf.Approximately(0.0f, wheelAngle))
		{
			//decrease angle by some value, specified in inspector
			float wheelFreeRotation = wheelFreeSpeed * Time.deltaTime;
			//if rotation value greater than angle, just set angle to 0, else approach zero
			if((Mathf.Abs(wheelFreeRotation) > Mathf.Abs(wheelAngle)))
			{
				// Example: at 200 degrees per second and a 0.02 second frame, the step is 4. An
				// angle of 3 snaps to 0. The early return leaves xAxis at its previous value for
				// this frame; the next frame skips the easing and writes 0.
				wheelAngle = 0;
				return;
			}
			if(wheelAngle > 0)
				wheelAngle -= wheelFreeRotation;
			else
				wheelAngle += wheelFreeRotation;
		}
	}
	// This is the only place wheel steering reaches the car, and it runs every frame the wheel is
	// in use.
	PlayerScript.xAxis = -0.01f*wheelAngle;
}

/// <summary>
/// Called for each GUI event, and draws the screen for the current gameState. The help overlay
/// comes last so it sits on top and takes the first tap.
/// </summary>
public void OnGUI ()
{
	GUI.skin = GSkin;

	switch(gameState)
	{
		case GameState.PLAY:
			// Example: a TimeDuration of 300 with 49 seconds left records 251 as the completion
			// time.
			CompletedInTime = AppLevelData.TimeDuration - TimeRemaining;
			ShowGUI();
			break;
		case GameState.PAUSE:
			ShowPauseDialog();
			break;
		case GameState.LEVEL_COMPLETE:
			ShowLevelCompleteDialog();
			break;
		case GameState.GAME_OVER:
			ShowLevelFailedDialog();
			break;
		case GameState.SETTINGS:
			ShowControlsGUI();
			break;
		default:
			break;
	}

	if(showHelpScreen)
	{
		// The button covers the whole screen, so any tap dismisses the help and sets timeScale to
		// 1, starting physics and the clock.
		if(GUI.Button(new Rect(0, 0, w, h), string.Empty, ControlsHelpTex))
		{
			showHelpScreen = false;
			Time.timeScale = 1;
		}
	}
}

/// <summary>
/// Draws the driving HUD and applies throttle and brake to the car on every GUI pass in PLAY, so
/// these inputs take effect only while this screen is showing.
/// </summary>
public void ShowGUI ()
{
	if(Accelerate)
	{
		// With no fuel, yAxis is not written here, even while Accelerate is held.
		if(PlayerScript.Fuel > 0)
		{
			if(GearForward)
				PlayerScript.yAxis = 1f;
			else
				PlayerScript.yAxis = -1f;
		}
		GUI.DrawTexture(AccelerateBtnRect, AccelerateBtnOnTex);
	}
	else
	{
		PlayerScript.yAxis = 0;
		GUI.DrawTexture(AccelerateBtnRect, AccelerateBtnOffTex);
	}

	if(Brake)
	{
		// A fixed 1000 while held, and 0 otherwise.
		PlayerScript.BrakeTorque = 1000;
		Indicators.SetActive(true);
		GUI.DrawTexture(BrakeBtnRect, BrakeBtnOnTex);
	}
	else
	{
		PlayerScript.BrakeTorque = 0;
		Indicators.SetActive(false);
		GUI.DrawTexture(BrakeBtnRect, BrakeBtnOffTex);
	}

	// Picks one of four textures from the two gear flags.
	if(GearForward && Gear4WD)
		GUI.DrawTexture(GearBtnRect, GearForward4WDTex);
	else if(GearForward && !Gear4WD)
		GUI.DrawTexture(GearBtnRect, GearForward2WDTex);
	else if(!GearForward && Gear4WD)
		GUI.DrawTexture(GearBtnRect, GearReverse4WDTex);
	else if(!GearForward && !Gear4WD)
		GUI.DrawTexture(GearBtnRect, GearReverse2WDTex);

	if(GearChanged == 1)
	{
		GearChanged = 0;
		audio.PlayOneShot(GearSound);
	}
	else if(GearChanged == 2)
	{
		GearChanged = 0;
		audio.PlayOneShot(PowerGearSound);
	}

	if(GUI.Button(PauseBtnRect, string.Empty, PauseBtnStyle))
	{
		audio.PlayOneShot(ClickSound);
		// Every pause press shows an interstitial. PauseTime is recorded so EndAnimation can
		// extend the clock on resume.
		AdsManagerInstance.ShowHZInterstitial();
		PauseTime = (int)Time.timeSinceLevelLoad;
		gameState = GameState.PAUSE;
	}

	if(GUI.Button(ControlsBtnRect, string.Empty, ControlsBtnStyle))
	{
		audio.PlayOneShot(ClickSound);
		// The controls screen records PauseTime too; ResumeGame uses it to extend the clock.
		PauseTime = (int)Time.timeSinceLevelLoad;
		gameState = GameState.SETTINGS;
	}

	if(GUI.Button(CameraBtnRect, string.Empty, CameraBtnStyle))
	{
		audio.PlayOneShot(ClickSound);
		// Cycles NORMAL to BUMPER to FOLLOW and back to NORMAL. BUMPER swaps to the internal
		// camera. FOLLOW reactivates the main camera driven by SmoothFollow2. NORMAL switches that
		// camera to TPCamera.
		if(cameraView == CameraView.NORMAL)
		{
			MainCamera.SetActive(false);
			InternalCamera.SetActive(true);
			cameraView = CameraView.BUMPER;
		}
		else if(cameraView == CameraView.BUMPER)
		{
			SmoothFollowScript.enabled = true;
			TPCameraScript.enabled = false;
			MainCamera.SetActive(true);
			InternalCamera.SetActive(false);
			cameraView = CameraView.FOLLOW;
		}
		else if(cameraView == CameraView.FOLLOW)
		{
			SmoothFollowScript.enabled = false;
			TPCameraScript.enabled = true;
			cameraView = CameraView.NORMAL;
		}
	}

	// Display the remaining time
	GUI.DrawTexture(TimerRect, TimerTex);
	// The base size of 33 is passed through AppLevelData.GetFontSize before use.
	CustomGUI.fontSize = AppLevelData.GetFontSize(33);
	CustomGUI.alignment = TextAnchor.MiddleCenter;
	CustomGUI.normal.textColor = Color.white;
	GUI.Label(new Rect(0, h*0.01f, w*0.15f, w*0.035f), " Time  " + AppLevelData.FormatTime(TimeRemaining), CustomGUI);

	DrawFuelGauge();

	if(isSteeringControl)
	{
		// The GUI matrix is saved and restored so the rotation applies only to the wheel texture
		// and not to later GUI drawing.
		Matrix4x4 matrixBackup = GUI.matrix;
		GUIUtility.RotateAroundPivot(-wheelAngle, wheelPosition.center + deltaPivot);
		GUI.DrawTexture(wheelPosition, wheelTexture);
		GUI.matrix = matrixBackup;
	}
}

/// <summary>
/// Sets the maximum emission of the exhaust emitters: 400 while accelerating and 0 otherwise. The
/// second emitter follows only with DoubleSilencer.
/// </summary>
public void EmitSmoke (bool accelerate)
{
	if(accelerate)
	{
		emitterFirst.maxEmission = 400;
		if(DoubleSilencer)
			emitterSecond.maxEmission = 400;
	}
	else
	{
		emitterFirst.maxEmission = 0;
		if(DoubleSilencer)
			emitterSecond.maxEmission = 0;
	}
}

/// <summary>
/// Shows fuel as five dots, each standing for 20 units, plus a bar. Fuel 55 falls in the 40-to-60
/// band and lights three dots.
/// </summary>
public void DrawFuelGauge()
{
	GUI.DrawTexture(new Rect(w*0.009f, h*0.07f, w*0.024f, w*0.03f), FuelBoothTex);
	GUI.DrawTexture(new Rect(w*0.04f, h*0.115f, w*0.078f, w*0.003f), FuelBarOffTex);

	if(PlayerScript.Fuel > 80)
	{
		GUI.DrawTexture(new Rect(w*0.040f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.056f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.072f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.088f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.104f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
	}
	else if(PlayerScript.Fuel <= 80 && PlayerScript.Fuel > 60)
	{
		GUI.DrawTexture(new Rect(w*0.040f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.056f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.072f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.088f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.104f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
	}
	else if(PlayerScript.Fuel <= 60 && PlayerScript.Fuel > 40)
	{
		GUI.DrawTexture(new Rect(w*0.040f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.056f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.072f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.088f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
		GUI.DrawTexture(new Rect(w*0.104f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
	}
	else if(PlayerScript.Fuel <= 40 && PlayerScript.Fuel > 20)
	{
		GUI.DrawTexture(new Rect(w*0.040f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.056f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.072f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
		GUI.DrawTexture(new Rect(w*0.088f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
		GUI.DrawTexture(new Rect(w*0.104f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
	}
	else if(PlayerScript.Fuel <= 20 && PlayerScript.Fuel > 0)
	{
		GUI.DrawTexture(new Rect(w*0.040f, h*0.073f, w*0.014f, w*0.023f), FuelDotOnTex);
		GUI.DrawTexture(new Rect(w*0.056f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
		GUI.DrawTexture(new Rect(w*0.072f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
		GUI.DrawTexture(new Rect(w*0.088f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
		GUI.DrawTexture(new Rect(w*0.104f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
	}
	else
	{
		GUI.DrawTexture(new Rect(w*0.040f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
		GUI.DrawTexture(new Rect(w*0.056f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
		GUI.DrawTexture(new Rect(w*0.072f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
		GUI.DrawTexture(new Rect(w*0.088f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
		GUI.DrawTexture(new Rect(w*0.104f, h*0.073f, w*0.014f, w*0.023f), FuelDotOffTex);
	}

	// The bar width is 0.00078w per unit of fuel, so 100 fuel fills the full 0.078w of the off bar
	// drawn under it.
	GUI.DrawTexture(new Rect(w*0.04f, h*0.115f, w*(0.00078f*PlayerScript.Fuel), w*0.003f), FuelBarOnTex);
}

/// <summary>
/// Opening cases slide the rows in over 0.5 seconds, staggered by 0.1 seconds. Closing cases slide
/// them back out, and the last tween's completion passes the action string to EndAnimation. That is
/// about 0.8 seconds after a pause-dialog press, or 0.9 for the complete dialog.
/// </summary>
public void StartAnimation(DialogsAnim dlg)
{
	float AnimTime = 0.5f;
	switch(dlg)
	{
		case DialogsAnim.PD_PAUSE:
			LeanTween.move(PDTitleRect, new Vector2(w-(w*0.715f), PDTitleRect.rect.y), AnimTime);
			LeanTween.move(PDResumeRect, new Vector2(0, PDResumeRect.rect.y), AnimTime).setDelay(0.1f);
			LeanTween.move(PDRestartRect, new Vector2(w-(w*0.715f), PDRestartRect.rect.y), AnimTime).setDelay(0.2f);
			LeanTween.move(PDMenuRect, new Vector2(0, PDMenuRect.rect.y), AnimTime).setDelay(0.3f);
			break;

		case DialogsAnim.PD_RESUME:
			LeanTween.move(PDTitleRect, new Vector2(w, PDTitleRect.rect.y), AnimTime);
			LeanTween.move(PDResumeRect, new Vector2(-(w*0.715f), PDResumeRect.rect.y), AnimTime).setDelay(0.1f);
			LeanTween.move(PDRestartRect, new Vector2(w, PDRestartRect.rect.y), AnimTime).setDelay(0.2f);
			LeanTween.move(PDMenuRect, new Vector2(-(w*0.715f), PDMenuRect.rect.y), AnimTime).setDelay(0.3f).setOnComplete((object state) => EndAnimation((string)state)).setOnCompleteParam("RESUME");
			break;

		case DialogsAnim.PD_RESTART:
			LeanTween.move(PDTitleRect, new Vector2(w, PDTitleRect.rect.y), AnimTime);
			LeanTween.move(PDResumeRect, new Vector2(-(w*0.715f), PDResumeRect.rect.y), AnimTime).setDelay(0.1f);
			LeanTween.move(PDRestartRect, new Vector2(w, PDRestartRect.rect.y), AnimTime).setDelay(0.2f);
			LeanTween.move(PDMenuRect, new Vector2(-(w*0.715f), PDMenuRect.rect.y), AnimTime).setDelay(0.3f).setOnComplete((object state) => EndAnimation((string)state)).setOnCompleteParam("RESTART");
			break;

		case DialogsAnim.PD_MENU:
			LeanTween.move(PDTitleRect, new Vector2(w, PDTitleRect.rect.y), AnimTime);
			LeanTween.move(PDResumeRect, new Vector2(-(w*0.715f), PDResumeRect.rect.y), AnimTime).setDelay(0.1f);
			LeanTween.move(PDRestartRect, new Vector2(w, PDRestartRect.rect.y), AnimTime).setDelay(0.2f);
			LeanTween.move(PDMenuRect, new Vector2(-(w*0.715f), PDMenuRect.rect.y), AnimTime).setDelay(0.3f).setOnComplete((object state) => EndAnimation((string)state)).setOnCompleteParam("MENU");
			break;

		case DialogsAnim.LCD_COMPLETE:
			// The trophy is made transparent first so it can drop in after the rows and then fade
			// in at 0.6 seconds.
			LeanTween.alpha(TrophyRect, 0, 0.1f).setEase(LeanTweenType.easeOutQuad);
			LeanTween.move(PDTitleRect, new Vector2(w-(w*0.715f), PDTitleRect.rect.y), AnimTime);
			LeanTween.move(PDResumeRect, new Vector2(0, PDResumeRect.rect.y), AnimTime).setDelay(0.1f);
			LeanTween.move(PDRestartRect, new Vector2(w-(w*0.715f), PDRestartRect.rect.y), AnimTime).setDelay(0.2f);
			LeanTween.move(PDMenuRect, new Vector2(0, PDMenuRect.rect.y), AnimTime).setDelay(0.3f);
			LeanTween.move(TrophyRect, new Vector2((w*0.70f), (h*0.15f)), AnimTime).setDelay(0.4f);
			LeanTween.alpha(TrophyRect, 1, 0.5f).setDelay(0.6f);
			break;

		case DialogsAnim.LCD_RESTART:
			LeanTween.alpha(TrophyRect, 0, 0.5f);
			LeanTween.move(PDTitleRect, new Vector2(w, PDTitleRect.rect.y), AnimTime).setDelay(0.1f);
			LeanTween.move(PDResumeRect, new Vector2(-(w*0.715f), PDResumeRect.rect.y), AnimTime).setDelay(0.2f);
			LeanTween.move(PDRestartRect, new Vector2(w, PDRestartRect.rect.y), AnimTime).setDelay(0.3f);
			LeanTween.move(PDMenuRect, new Vector2(-(w*0.715f), PDMenuRect.rect.y), AnimTime).setDelay(0.4f).setOnComplete((object state) => EndAnimation((string)state)).setOnCompleteParam("RESTART");
			break;

		case DialogsAnim.LCD_MENU:
			LeanTween.alpha(TrophyRect, 0, 0.5f);
			LeanTween.move(PDTitleRect, new Vector2(w, PDTitleRect.rect.y), AnimTime).setDelay(0.1f);
			LeanTween.move(PDResumeRect, new Vector2(-(w*0.715f), PDResumeRect.rect.y), AnimTime).setDelay(0.2f);
			LeanTween.move(PDRestartRect, new Vector2(w, PDRestartRect.rect.y), AnimTime).setDelay(0.3f);
			LeanTween.move(PDMenuRect, new Vector2(-(w*0.715f), PDMenuRect.rect.y), AnimTime).setDelay(0.4f).setOnComplete((object state) => EndAnimation((string)state)).setOnCompleteParam("MENU");
			break;
	}
}

/// <summary>
/// Runs the action picked in a dialog once its closing tween ends. Example for RESUME: paused at
/// 100 and resumed at 112.6 seconds, a TimeDuration of 300 becomes (int)312.6, which is 312.
/// </summary>
public void EndAnimation(string State)
{
	if(State.Equals("RESUME"))
	{
		Animate = true;
		AppLevelData.TimeDuration = (int)(AppLevelData.TimeDuration + (Time.timeSinceLevelLoad-PauseTime));
		gameState = GameState.PLAY;
	}
	else if(State.Equals("RESTART"))
	{
		// Reloading the current scene runs Awake and Start again, so time is frozen and the help
		// overlay returns.
		Application.LoadLevel(Application.loadedLevel);
	}
	else if(State.Equals("MENU"))
	{
		AdsManagerInstance.ShowAdmobInterstitial();
		Application.LoadLevel("MainScene");
	}
}

/// <summary>
/// Sleep is called on every GUI pass because physics keeps running while paused.
/// </summary>
public void ShowPauseDialog()
{
	GetComponent<Rigidbody>().Sleep();
	if(Animate)
	{
		Animate = false;
		StartAnimation(DialogsAnim.PD_PAUSE);
	}
	GUI.DrawTexture(new Rect(0, 0, w, h), DialogBgTex);
	GUI.DrawTexture(PDTitleRect.rect, PauseTitleTex);
	if(GUI.Button(PDResumeRect.rect, string.Empty, ResumeBtnStyle))
	{
		StartAnimation(DialogsAnim.PD_RESUME);
	}
	if(GUI.Button(PDRestartRect.rect, string.Empty, RestartBtnStyle))
	{
		StartAnimation(DialogsAnim.PD_RESTART);
	}
	if(GUI.Button(PDMenuRect.rect, string.Empty, MenuBtnStyle))
	{
		StartAnimation(DialogsAnim.PD_MENU);
	}
}

/// <summary>
/// The middle row shows the completion time instead of a resume button. The restart and menu rows
/// use the complete-dialog closing animations.
/// </summary>
public void ShowLevelCompleteDialog()
{
	GetComponent<Rigidbody>().Sleep();
	if(Animate)
	{
		Animate = false;
		StartAnimation(DialogsAnim.LCD_COMPLETE);
	}
	GUI.DrawTexture(new Rect(0, 0, w, h), DialogBgTex);
	GUI.DrawTexture(PDTitleRect.rect, LevelCompleteTitleTex);
	LCTimeBgStyle.alignment = TextAnchor.MiddleRight;
	// Right padding of 0.15w keeps the right-aligned time text clear of the row's edge.
	LCTimeBgStyle.padding.right = (int)(w*0.15f);
	LCTimeBgStyle.fontSize = AppLevelData.GetFontSize(33);
	LCTimeBgStyle.fontStyle = FontStyle.Bold;
	GUI.DrawTexture(PDResumeRect.rect, LCTimeBgStyle.normal.background);
	GUI.Label(PDResumeRect.rect, " Time " + AppLevelData.FormatTime(CompletedInTime), LCTimeBgStyle);
	if(GUI.Button(PDRestartRect.rect, string.Empty, RestartBtnStyle))
	{
		StartAnimation(DialogsAnim.LCD_RESTART);
	}
	if(GUI.Button(PDMenuRect.rect, string.Empty, MenuBtnStyle))
	{
		StartAnimation(DialogsAnim.LCD_MENU);
	}

	// The trophy is chosen by seconds left: 20 or more gives gold, 10–19 silver, and 5–9 bronze.
	// Under 5 no trophy key is written, and a better trophy already saved is kept.
	string savedTrophy = PlayerPrefs.GetString(Application.loadedLevel.ToString()+AppLevelData.LEVEL_TROPHY, "none");
	if( TimeRemaining >= 20)
	{
		// The texture is reloaded on every GUI pass, because this block runs each time the dialog
		// draws.
		TrophyTex = Resources.Load("GoldTrophy") as Texture2D;
		PlayerPrefs.SetString(Application.loadedLevel.ToString()+AppLevelData.LEVEL_TROPHY, "SMGoldTrophy");
	}
	else if(TimeRemaining >= 10 && TimeRemaining <= 20)
	{
		TrophyTex = Resources.Load("SilverTrophy") as Texture2D;
		if(savedTrophy != "SMGoldTrophy")
			PlayerPrefs.SetString(Application.loadedLevel.ToString()+AppLevelData.LEVEL_TROPHY, "SMSilverTrophy");
	}
	else if(TimeRemaining >= 5 && TimeRemaining <= 10)
	{
		TrophyTex = Resources.Load("BronzeTrophy") as Texture2D;
		if(savedTrophy != "SMGoldTrophy" && savedTrophy != "SMSilverTrophy")
			PlayerPrefs.SetString(Application.loadedLevel.ToString()+AppLevelData.LEVEL_TROPHY, "SMBronzeTrophy");
	}

	// Unlocked levels are stored as the scene index plus one, never lowering a count already
	// saved. These writes and Save happen on every GUI pass while the dialog is shown.
	PlayerPrefs.SetInt(AppLevelData.UNLOCKED_LEVELS, Mathf.Max(PlayerPrefs.GetInt(AppLevelData.UNLOCKED_LEVELS, 1), Application.loadedLevel+1));
	PlayerPrefs.Save();

	GUI.DrawTexture(TrophyRect.rect, TrophyTex);
}

/// <summary>
/// Reuses the pause dialog's opening animation. Its menu button sits in the resume row, and restart
/// and menu use the pause closing animations.
/// </summary>
public void ShowLevelFailedDialog()
{
	GetComponent<Rigidbody>().Sleep();
	if(Animate)
	{
		Animate = false;
		StartAnimation(DialogsAnim.PD_PAUSE);
	}
	GUI.DrawTexture(new Rect(0, 0, w, h), DialogBgTex);
	GUI.DrawTexture(PDTitleRect.rect, LevelFailedTitleTex);
	if(GUI.Button(PDResumeRect.rect, string.Empty, LFMenuBtnStyle))
	{
		StartAnimation(DialogsAnim.PD_MENU);
	}
	if(GUI.Button(PDRestartRect.rect, string.Empty, RestartBtnStyle))
	{
		StartAnimation(DialogsAnim.PD_RESTART);
	}
}

/// <summary>
/// Keeps the car asleep and enables controlsScript on every GUI pass while in SETTINGS.
/// </summary>
public void ShowControlsGUI()
{
	GetComponent<Rigidbody>().Sleep();
	controlsScript.enabled = true;
}

/// <summary>
/// Leaves SETTINGS: it disables the controls script, extends TimeDuration by the seconds since
/// PauseTime and returns to PLAY.
/// </summary>
public void ResumeGame()
{
	controlsScript.enabled = false;
	AppLevelData.TimeDuration = (int)(AppLevelData.TimeDuration + (Time.timeSinceLevelLoad-PauseTime));
	gameState = GameState.PLAY;
}

/// <summary>
/// Registers a new tracker in both the list and the lookup. A reused fingerId overwrites its old
/// lookup entry.
/// </summary>
public TouchTracker BeginTracking(Touch touch)
{
	TouchTracker tracker = new TouchTracker(touch);
	trackers.Add(tracker);
	trackerLookup[touch.fingerId] = tracker;
	return tracker;
}

/// <summary>
/// Ends the tracker and drops it from the list. Its lookup slot is set to null, which Update treats
/// the same as a missing finger.
/// </summary>
public void EndTracking(TouchTracker tracker)
{
		tracker.End();
		trackers.Remove(tracker);
	trackerLookup[tracker.fingerId] = null;
  }
}
