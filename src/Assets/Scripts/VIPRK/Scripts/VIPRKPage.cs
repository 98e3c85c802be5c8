/*
 * Shows the player's ID and a share button. While not logged in, it also shows a text field for a
 * key that is passed to VIPRKMain for login. isLogin is kept as the inverse of the login area's
 * requested visibility through enableLoginGameObject. OnGUI filters typed characters down to ASCII
 * letters and digits and limits the field to inputDigit characters. Pressing Return or the login
 * button submits the key.
 */
using UnityEngine;
using Paladin.GUI;
using Paladin.Util;

[System.Serializable]
public class VIPRKPage : MonoBehaviour {
	public VIPRKMain mainScript;

	public GUIText idText;
	public GUIText getGoldText;
	public GUIText loginGoldText;

	public GUITexture kakaoTexture;
	public GUITexture loginTexture;

	private CustomButton kakaoButton;
	private CustomButton loginButton;

	public bool isLogin = false;

	public GameObject loginGameObject;
	public GUITexture loginAreaTexture;

	public string inputLoginText;
	public GUISkin loginGUISkin;
	public Rect input_Rect;
	public int inputDigit = 7;

	private bool isPause = false;
	private float userHasHitReturnCnt;

	public void Start(){
		kakaoButton = new CustomButton(kakaoTexture);
		loginButton = new CustomButton(loginTexture);

		idText.text = ConstInstance.userIDBBS;
		enableLoginGameObject(!isLogin);
		if(!isLogin && loginAreaTexture){
			input_Rect = loginAreaTexture.pixelInset;
			// pixelInset counts from the bottom of the screen but GUI rectangles count from the
			// top, so y is flipped. On a 480-pixel screen, y 100 with height 40 becomes y 340. The
			// font is then set 5 pixels shorter than the area, 35 here.
			input_Rect.y = Screen.height - input_Rect.y - input_Rect.height;
			loginGUISkin.textField.fontSize = (int)(loginAreaTexture.pixelInset.height - 5);
		}
	}

	public void Update(){
		if(isPause) return;
		
		
		if(Paladin.Util.Utility.onButtonFocused_check(kakaoButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)){
			if(Paladin.Util.Utility.onButtonClicked_check(kakaoButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
				OnButtonKakao();
		}
		
		if(Paladin.Util.Utility.onButtonFocused_check(loginButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)){
			if(Paladin.Util.Utility.onButtonClicked_check(loginButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
				OnButtonLogin();
		}
		
		
		// Counts down the one second that OnButtonLogin sets.
		if(userHasHitReturnCnt > 0)
			userHasHitReturnCnt -= Time.deltaTime;
	}

	public void OnGUI(){
		if(isPause) return;
		
		if(!isLogin){
			GUI.skin = loginGUISkin;
		
			Event e = Event.current;
		
			if(e.type == EventType.KeyDown && e.keyCode == KeyCode.Return){
				OnButtonLogin();
			}
			
			// Blanking the event character before TextField runs keeps every character except a-z,
			// A-Z and 0-9 out of the field.
			if(e.character < 'a' || e.character > 'z'){
				if(e.character < 'A' || e.character > 'Z'){
					if(e.character < '0' || e.character > '9'){
						e.character = '\0';
					}
				}
			}
			
			inputLoginText = GUI.TextField(input_Rect, inputLoginText, inputDigit);
			
		}
	}


	public void setPause(bool pause){
		isPause = pause;
	}

	public void OnButtonKakao(){
		if(mainScript) mainScript.PlaySound(0);
		// The message's ##id and ##bonus markers are replaced with the user's ID and the fixed
		// bonus. It is then sent along with the operator channel, buildLocal and the paid-version
		// flag.
		if(ConstInstance.useKaKaoLink){	
			KaKaoLink KL = KaKaoLink.instance();
		
			string bonus = "1,000";
			string message = "총쏘기로 같이 스트레스 해소해요\n추천 ID에 ##id를 등록하면 둘다 ##bonus골드를 받아요";
			message = message.Replace("##id", ConstInstance.userIDBBS);
			message = message.Replace("##bonus", bonus);
		
			string url = "https://m.facebook.com/examplestudio";		
		
			KL.sendAppData((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, ConstInstance.isPaidVersion, url,  message,  false);
		}
	}

	public void OnButtonLogin(){
		// An empty entry, or the player's own ID, only plays sound 1. Anything else pauses this
		// page and asks VIPRKMain to connect with the entered text.
		if(inputLoginText == string.Empty || inputLoginText == ConstInstance.userIDBBS){
			if(mainScript) mainScript.PlaySound(1);
		}else{
			setPause(true);
			userHasHitReturnCnt = 1;//repeat check flag...
			if(mainScript){	
				mainScript.PlaySound(0);
				mainScript.connectToVIPRKLogin(inputLoginText);
			}
		}
		
	}

	public void enableLoginGameObject(bool is_enable){
		// Showing the login area means not logged in, so isLogin is set to the inverse.
		isLogin = !is_enable;
		if(loginGameObject){
			loginGameObject.SetActiveRecursively(is_enable);
		}
	}
}
