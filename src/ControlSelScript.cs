/*
 * Shows a control-type selection screen with a steering button and an accelerometer button, plus a
 * back button. Start loads every texture from Resources, highlights the button that matches the
 * saved control type, and builds layout rectangles scaled to the screen. OnGUI redraws the screen
 * each GUI pass. A click on either choice sets the shared GamePlayGUI.isSteeringControl flag,
 * saves the choice in PlayerPrefs and swaps which button looks active. Back sends "ResumeGame" to
 * the same GameObject.
 */
using UnityEngine;

[System.Serializable]
public class ControlSelScript : MonoBehaviour
{
		int w;
		int h;
		Texture2D TitleTex;
		Texture2D BackgroundImage; 
		Texture2D MidBGTex;
		public GUIStyle BackBtnGUIStyle; 
		public GUIStyle SteeringBtnStyle; 
		public GUIStyle AccelerometerBtnStyle; 
		public AudioClip ClickSound;
		Texture2D LockedLevelTex;
		 Texture2D SteeringControlTex;
		 Texture2D AccelerometerControlTex;
		Texture2D ActiveBtnTex;
		Texture2D InactiveBtnTex;
		LTRect TitleSelRect;
		LTRect BackRect;
		LTRect MidBGRect;
		LTRect SteeringFrameRect;
		LTRect AccelerometerFrameRect;		

		void Awake ()
		{
			// Starting disabled stops OnGUI from drawing, and delays Start, until something else
			// enables this component.
			this.enabled = false;
		}

		void Start ()
		{
			w = Screen.width;
			h = Screen.height;
			BackgroundImage = (Texture2D)Resources.Load ("SelectionBG"); 
			TitleTex = Resources.Load ("ControlsTitle") as Texture2D;
			MidBGTex = (Texture2D)Resources.Load ("ScenesFrameBG");
			LockedLevelTex = Resources.Load ("SceneFrameLocked") as Texture2D;
			SteeringControlTex = Resources.Load ("SteeringControl") as Texture2D;
			AccelerometerControlTex = Resources.Load ("AccelerometerControl") as Texture2D;
			ActiveBtnTex = Resources.Load ("ActiveRectangle") as Texture2D;
			InactiveBtnTex = Resources.Load ("InactiveRectangle") as Texture2D;
			
			// With no saved value the default is steering, so steering is highlighted on first
			// run.
			if (PlayerPrefs.GetString (AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE) == AppLevelData.STEERING_VALUE) {
				
				SteeringBtnStyle.normal.background = ActiveBtnTex; 
				AccelerometerBtnStyle.normal.background = InactiveBtnTex; 
			} else {
				SteeringBtnStyle.normal.background = InactiveBtnTex; 
				AccelerometerBtnStyle.normal.background = ActiveBtnTex; 
			}
			
			BackBtnGUIStyle.normal.background = (Texture2D)Resources.Load ("BackOff"); 
			BackBtnGUIStyle.hover.background = (Texture2D)Resources.Load ("BackOn"); 
			BackBtnGUIStyle.active.background = (Texture2D)Resources.Load ("BackOn"); 
			// Heights are taken from the screen width, so every box keeps its shape on any aspect
			// ratio; at w = 1280 the title is 512 by 102.4.
			TitleSelRect = new LTRect (w * 0.02f, h * 0.08f, w * 0.4f, w * 0.08f);
			BackRect = new LTRect (0, h * 0.86f, w * 0.25f, w * 0.08f);
			MidBGRect = new LTRect (0, h * 0.27f, w, w * 0.265f);
			// With w = 1000 the steering frame spans x 150 to 490 and the accelerometer frame
			// spans 530 to 870, leaving a 40-pixel gap either side of the centre.
			SteeringFrameRect = new LTRect (w * 0.5f - w * 0.35f, h * 0.29f, w * 0.34f, w * 0.25f);
			AccelerometerFrameRect = new LTRect ((w * 0.5f) + (w * 0.03f), h * 0.29f, w * 0.34f, w * 0.25f);
		}
		
		void OnGUI ()
		{
			ShowControlButtons (); 		
		}
		
		void ShowControlButtons ()
		{
			GUI.DrawTexture (new Rect (0, 0, w, h), BackgroundImage);
			
			GUI.DrawTexture (TitleSelRect.rect, TitleTex);			
		
			GUI.DrawTexture (MidBGRect.rect, MidBGTex);
		
			// Inside the group, rectangles are relative to the frame's top-left corner and are
			// clipped to the frame.
			GUI.BeginGroup (SteeringFrameRect.rect);
			float frmWidth1 = SteeringFrameRect.rect.width;
			float frmHeight1 = SteeringFrameRect.rect.height;
			GUI.DrawTexture (new Rect (0, 0, frmWidth1, frmHeight1), LockedLevelTex);
			// The button has no text; its look comes entirely from the style's background, which
			// the click handlers swap.
			if (GUI.Button (new Rect (frmWidth1 * 0.12f, frmHeight1 * 0.1f, frmWidth1 * 0.74f, frmHeight1 * 0.76f), "", SteeringBtnStyle)) {
				// The audio shortcut needs an AudioSource on this GameObject.
				audio.PlayOneShot (ClickSound); 

				GamePlayGUI.isSteeringControl = true;
				PlayerPrefs.SetString (AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE);
				PlayerPrefs.Save ();
				SteeringBtnStyle.normal.background = ActiveBtnTex; 
				AccelerometerBtnStyle.normal.background = InactiveBtnTex; 
			}
			// The icon is drawn after the button, so it sits on top of the button's background.
			GUI.DrawTexture (new Rect (frmWidth1 * 0.15f, frmHeight1 * 0.3f, frmWidth1 * 0.68f, frmHeight1 * 0.45f), SteeringControlTex);
			GUI.EndGroup ();
			
			GUI.BeginGroup (AccelerometerFrameRect.rect);
			float frmWidth2 = AccelerometerFrameRect.rect.width;
			float frmHeight2 = AccelerometerFrameRect.rect.height;
			GUI.DrawTexture (new Rect (0, 0, frmWidth2, frmHeight2), LockedLevelTex);
			if (GUI.Button (new Rect (frmWidth2 * 0.12f, frmHeight2 * 0.1f, frmWidth2 * 0.74f, frmHeight2 * 0.76f), "", AccelerometerBtnStyle)) {
				audio.PlayOneShot (ClickSound);
				GamePlayGUI.isSteeringControl = false;
				PlayerPrefs.SetString (AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ACCELEROMETER_VALUE);
				PlayerPrefs.Save ();
				SteeringBtnStyle.normal.background = InactiveBtnTex; 
				AccelerometerBtnStyle.normal.background = ActiveBtnTex; 
			}
			
			GUI.DrawTexture (new Rect (frmWidth2 * 0.18f, frmHeight2 * 0.18f, frmWidth2 * 0.65f, frmHeight2 * 0.65f), AccelerometerControlTex);
			GUI.EndGroup ();
			
			if (GUI.Button (BackRect.rect, "", BackBtnGUIStyle)) {
				audio.PlayOneShot (ClickSound);
				// SendMessage calls ResumeGame on every script on this GameObject; with no script
				// that has that method, Unity logs an error.
				gameObject.SendMessage ("ResumeGame");
			}
			
		}
}
