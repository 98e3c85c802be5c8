/*
 * Drives the VIP ranking screen. Two tabs switch between a VIP page and the player's own info
 * page, and an exit button or the back key returns to the main menu. Update polls three texture
 * buttons each frame unless the screen is paused, and setPause passes the pause on to the VIP
 * page. Login requests from the VIP page arrive through connectToVIPRKLogin, which pauses input
 * and hands the key to the connection page. On exit, changed player and flag picture indexes are
 * first sent through the connection page and saved locally.
 */
using UnityEngine;
using System.Collections;
using Paladin.GUI;
using Paladin.Util;

[System.Serializable]
public class VIPRKMain : MonoBehaviour {
	public GUITexture exitTexture;
	public GUITexture vipTapRectTexture;
	public GUITexture playerTapRectTexture;

	private CustomButton exitButton;
	private CustomButton vipTapButton;
	private CustomButton playerTapButton;

	public VIPRKPage vipScript;
	public PlayerInfoPage playerScript;

	public string backlevelName;

	public ConnectionPage connectPageScript;

	private bool isPause = false;

	private AudioDynamicObject playSoundScript;
	private AudioSource myAudioSource;

	public void Awake(){
		// Keeps only the part before the first '_', so "Stage_2" gives "Stage", and a name without
		// '_' is kept whole. An empty name leaves the inspector value and logs an error in debug
		// builds.
		if(ConstInstance.beforeSceneName != string.Empty){
			string[] names = ConstInstance.beforeSceneName.Split("_"[0]);
			if(names.Length > 0){
				backlevelName = names[0];
			}else{
				backlevelName = ConstInstance.beforeSceneName;
			}
		}else{
			if(Debug.isDebugBuild){
				Debug.LogError("beforeSceneName is Empty!");
			}
		}
	}

	public void Start () {
		// This is a string lookup. If the component is missing, playSoundScript stays null and
		// PlaySound does nothing.
		playSoundScript = GetComponent("AudioDynamicObject") as AudioDynamicObject;
		
		exitButton = new CustomButton(exitTexture);
		vipTapButton = new CustomButton(vipTapRectTexture);
		playerTapButton = new CustomButton(playerTapRectTexture);

		if(vipScript){
			// The login area is shown unless hasVIPRK equals 1.
			vipScript.enableLoginGameObject(ConstInstance.hasVIPRK == 1?false:true);
		}


		if(playerScript){
			playerScript.isPlayerSelf = true;
			playerScript.setPageData(ConstInstance.getUserInfoData());
		}


		//VIP, Player Click
		enablePlayerPageGameObject(false);
	}


	public void Update(){
		if(isPause) return;
		
		// The back key takes priority over the buttons in the same frame. Each button must be
		// focused before its click is tested.
		if(Paladin.Util.Utility.onBack_check()){
			StartCoroutine(OnButtonExit());
		}else{
			//Exit
			if(Paladin.Util.Utility.onButtonFocused_check(exitButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)){
				if(Paladin.Util.Utility.onButtonClicked_check(exitButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
					StartCoroutine(OnButtonExit());
			}
		
			//VIP Tab
			if(Paladin.Util.Utility.onButtonFocused_check(vipTapButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)){
				if(Paladin.Util.Utility.onButtonClicked_check(vipTapButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
					OnButtonVIPTab();
			}
		
			//Player Tab
			if(Paladin.Util.Utility.onButtonFocused_check(playerTapButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)){
				if(Paladin.Util.Utility.onButtonClicked_check(playerTapButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
					OnButtonPlayerTab();
			}
		}
		
	}

	public void setPause (bool pause){
		isPause = pause;
		if(vipScript)
			vipScript.setPause(pause);
	}

	/// <summary>
	/// The first call keeps the AudioSource that PlaySound returns, and later calls replay through
	/// it, so this screen's sounds share one source.
	/// </summary>
	public void PlaySound(int idx){
		if(playSoundScript != null){
			if(myAudioSource == null){
				myAudioSource = playSoundScript.PlaySound(idx);
			}else{
				playSoundScript.PlaySound(myAudioSource,idx);
			}
			
		}
	}

	public IEnumerator OnButtonExit(){
		PlaySound(3);
		
		// Only changed indexes are sent. After sending, the coroutine waits one scaled second,
		// then copies the indexes into the stored user info, stores it and writes the file.
		if(playerScript.checkChangeIdx()){
			connectPageScript.BBSSetInfo(playerScript.flagPicIndex.ToString(), playerScript.playerPicIndex.ToString());
			yield return new WaitForSeconds(1);//waiting
			
			UserInfoBBS get_info = ConstInstance.getUserInfoData();
			get_info.playerIdx = playerScript.playerPicIndex;
			get_info.flagIdx = playerScript.flagPicIndex;
			ConstInstance.setUserInfoData(get_info);
			ConstInstance.storeData(StoreDataType.UserInfoBBS , true);
			ConstInstance.writeFile();
			
		}
		
		// Always returns to the main menu, using the scene name LevelLoadFade.GetSceneVersion
		// gives for it.
		Application.LoadLevel(LevelLoadFade.GetSceneVersion("MainMenu"));
	}

	public void OnButtonVIPTab(){
		PlaySound(0);
		enablePlayerPageGameObject(false);
		enableVipPageGameObject(true);
		
		// Re-reads hasVIPRK on every switch, so the login area follows its current value.
		setVIPEnableLoginGameObject(ConstInstance.hasVIPRK == 1?false:true);
		
	}


	public void OnButtonPlayerTab(){
		PlaySound(0);
		enablePlayerPageGameObject(true);
		enableVipPageGameObject(false);
	}

	public void enableVipPageGameObject(bool is_enable){
		if(vipScript){
			// SetActiveRecursively toggles the page together with all of its children.
			vipScript.gameObject.SetActiveRecursively(is_enable);
		}
	}

	public void enablePlayerPageGameObject(bool is_enable){
		if(playerScript){
			playerScript.gameObject.SetActiveRecursively(is_enable);
		}
	}

	public void connectToVIPRKLogin(string key_in){
		setPause(true);
		if(connectPageScript)
			connectPageScript.setVIPRKConnectStat(key_in);
	}

	public void setVIPEnableLoginGameObject(bool is_enabled){
		if(vipScript){
			vipScript.enableLoginGameObject(is_enabled);
		}
	}
}
