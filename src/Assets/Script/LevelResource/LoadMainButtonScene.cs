/*
 * At startup, starts a Flurry analytics session once per run when enabled, then loads the main
 * menu button scene additively. Update plays music track 0 once, after a short delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadMainButtonScene : MonoBehaviour {
			
	public MusicObject musicScript;
	public float timeToPlayMusic=0.5f;
		
	public void Awake (){}

	// Use this for initialization
	public void Start () {
		
		// 120000 milliseconds means a return within two minutes continues the same Flurry session.
		float continueSessionMillis = 120000;
		
		if(ConstInstance.useFlurry && !ConstInstance.isFlurryInit){
			// The flag is set before the session starts, so reloading this scene does not start a
			// second session.
			ConstInstance.isFlurryInit = true;
			
			Dictionary<string, string> deviceInfo = new Dictionary<string, string>();
			deviceInfo.Add("Device", (SystemInfo.deviceModel + "_" + SystemInfo.operatingSystem)); 
			FlurryAndroid.setContinueSessionMillis((long)continueSessionMillis);
			FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false ,false ,false); 
			deviceInfo.Add("Channel", (ConstInstance.operatorChannel+ "_" + ConstInstance.buildLocal)); 
			FlurryAndroid.logEvent("BuildInfo", deviceInfo); 
			FlurryAndroid.onPageView(); 
		}

		Application.LoadLevelAdditive(LevelLoadFade.GetSceneVersion("MainMenuButton"));
	}
	
	// Update is called once per frame
	public void Update (){
		
		// Once timeToPlayMusic reaches zero or below, this branch is skipped, so the music starts
		// just once.
		if(timeToPlayMusic > 0)
		{
			timeToPlayMusic -= Time.deltaTime;

			if(timeToPlayMusic <= 0)
			{
				if(musicScript != null){
					musicScript.PlayMusic(0);
				}
			}
		}
	}
}
