/*
 * Shows a centered logo over a full-screen background, then after two seconds loads the scene
 * named "MainScene".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SplashScript : MonoBehaviour {
	public GUITexture GUIBackground;
	private Texture2D Logo;
	
	public virtual void  Start (){
		GUIBackground.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		Logo = Resources.Load("Logo") as Texture2D;

		StartCoroutine("StartGame");
	}

	public virtual void  OnGUI (){
		// The logo is sized from screen height only, 0.57h by 0.6h, and offset by half its size to
		// center it.
		GUI.DrawTexture(new Rect(Screen.width*0.5f - (Screen.height*0.57f)*0.5f, Screen.height*0.5f - (Screen.height*0.6f)*0.5f, Screen.height*0.57f, Screen.height*0.6f), Logo);
	}
	
	public virtual IEnumerator StartGame (){
		yield return new WaitForSeconds (2);
		Application.LoadLevel ("MainScene");
	}
}
