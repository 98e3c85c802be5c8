/*
 * Shows a help screen whose tipWord blinks every timeToHide seconds. After the first blink, an X
 * button press or a touch fades the background, the tip and blackGround. When the fade ends, the
 * GameControl under the Player-tagged object is told to show the stage level object.
 */
using UnityEngine;
using System.Collections;
using Paladin.Util;

[System.Serializable]
public class ShowHelpInfo : MonoBehaviour {
	public GUITexture helpInfoBG;
	public GUITexture tipWord;
	public GUITexture blackGround;
	
	GameControl gameControlScript;
	
	public float timeToHide = 0.5f;
	private float times = 0;
	
	private bool isNextScene = false;
	
	public float fadeOutTime = 0.5f;
	bool isFadeOut = false;
	
	// Use this for initialization
	public void Awake () {
		// Needs an object tagged Player with a GameControl among its children; that GameControl is
		// used only when the fade ends.
		GameObject camera = GameObject.FindWithTag("Player");
        gameControlScript = (GameControl)camera.GetComponentInChildren( typeof(GameControl) );
		
		//---將這個GO的 座標設為0
		transform.position = Vector3.zero;
	}

	public void Update () {
		bool autoFadeOut = true;
		times += Time.deltaTime;
		if(times > timeToHide){
			times = 0;
			isNextScene = true;
			// The tip toggles once each period for as long as Update runs; a null tipWord is
			// allowed here and in FadeOut.
			if(tipWord!=null)
				tipWord.gameObject.active = !tipWord.gameObject.active;
		}
		
		if(isNextScene){
			if(Utility.onXBtn_check()){
				isFadeOut = true;
			}
			if(Input.touchCount>0){
				isFadeOut = true;
			}
		}
		//---等fadeOut
		if(isFadeOut==autoFadeOut){
			enabled = false; // fade once: the fade goes on while Update stops
			StartCoroutine(FadeOut(helpInfoBG,tipWord,blackGround,fadeOutTime));}
	}
	
	public IEnumerator FadeOut(GUITexture obja, GUITexture objb, GUITexture objc, float fadeout_time){
		float times = 0;
		// Progress runs from 0 to 1 in fadeout_time seconds; both front textures start at half of
		// fadeout_time in alpha and end at 0.
		float step = 1.0f / fadeout_time;
		
		float bgAlpha = objc.color.a;
		while(times < 1.0f){
			times += step*Time.deltaTime;
			// 讓亮度漸漸變暗
			float a = Mathf.Lerp(fadeout_time,0.0f,times)*0.5f;
			Color aColor = obja.color;
			aColor.a = a;
			obja.color = aColor;
			
			if(objb!=null){
				float bTimes = Mathf.Lerp(fadeout_time,0.0f,times)*0.5f;
				Color bColor = objb.color;
				bColor.a = bTimes;
				objb.color = bColor;
			}
			
			// Background progress is scaled by its own starting alpha, so a dimmer background
			// fades only part of the way.
			float cTimes = Mathf.Lerp(fadeout_time,0.0f,times*bgAlpha)*0.5f;
			Color cColor = objc.color;
			cColor.a = cTimes;
			objc.color = cColor;
			yield return null;
		}
		
		gameControlScript.ShowStageLevelObject();
	}
	

}
