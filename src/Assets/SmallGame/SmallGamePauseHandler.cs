/*
 * Awake finds the SmallGameControl and GameOptionHandler on the linked objects and wraps the three
 * textures as CustomButtons. Start finds the player's InputControl, which plays the page's sounds.
 * showGamePause shows or hides the page and the ad banner together, and on showing rebuilds the
 * pad's focus list as resume 0, option 1, quit 2. Update reads the back key, then the pad, then
 * touches. focusXplay keeps the pad's highlight on the touched button.
 */
using UnityEngine;
using Paladin;
using Paladin.Util;

// The pause page of small game 1 (SmallGameControl): Resume, Option (the options page, back to here), Quit (ends the game).
[System.Serializable]
public class SmallGamePauseHandler : MonoBehaviour {
	
	public GUITexture resumeTexture;
	public GUITexture optionTexture;
	public GUITexture quitTexture;
	
	private Paladin.GUI.CustomButton resumeButton;
	private Paladin.GUI.CustomButton optionButton;
	private Paladin.GUI.CustomButton quitButton;
	
	public GameObject mainObject;
	private SmallGameControl gameControl;
	
	public GameObject gameOptionObject;
	private GameOptionHandler gameOptionHandler;
	
	// Xperia PLAY keys
	protected XperiaPlayInput xplayInput;
	protected XperiaPlayUI xplayUI;
	
	// AdMob Viewer
	private object adViewer;
	
	private InputControl playSoundScript;
	
	/// <summary>
	/// mainObject and gameOptionObject must be set in the Inspector, since both are read here
	/// without a check.
	/// </summary>
	public virtual void Awake() {
		gameControl = mainObject.GetComponent(typeof(SmallGameControl)) as SmallGameControl;
		gameOptionHandler = gameOptionObject.GetComponent(typeof(GameOptionHandler)) as GameOptionHandler;
		resumeButton = new Paladin.GUI.CustomButton( resumeTexture );
		optionButton = new Paladin.GUI.CustomButton( optionTexture );
		quitButton = new Paladin.GUI.CustomButton( quitTexture );
		
		xplayInput = ConstInstance.GetXPlayInputObject();
		xplayUI = ConstInstance.GetXPlayUIObject();
	}
	
	public virtual void Start () {
		// When no InputControl is found, playSoundScript stays null and PlaySound stays silent.
		GameObject obj = GameObject.FindWithTag("Player");
		playSoundScript = (InputControl)obj.GetComponentInChildren(typeof(InputControl));
		if( playSoundScript == null && Debug.isDebugBuild ) Debug.Log(" InputControl is Empty!!");
	}
	
	public virtual void PlaySound(int idx) {
		if( playSoundScript != null ) playSoundScript.PlayOtherSound(idx);
	}
	
	/// <summary>
	/// Showing the page also shows the ad banner, and hiding it hides the banner.
	/// </summary>
	public virtual void showGamePause( bool isShow ) {
		gameObject.SetActiveRecursively(isShow);
		
		showAD(isShow);
		
		if(isShow && xplayUI != null) {
			xplayUI.Init();
			
			// The colours are reset so that a button left focused or clicked when the page was
			// hidden starts out normal again.
			resumeTexture.color = ConstParameter.COLOR_NORMAL;
			optionTexture.color = ConstParameter.COLOR_NORMAL;
			quitTexture.color = ConstParameter.COLOR_NORMAL;
			
			// These indices must match the X-button mapping in Update, where 0 is resume, 1 is
			// option and 2 is quit.
			xplayUI.Add(resumeTexture.gameObject, 0, 0);
			xplayUI.Add(optionTexture.gameObject, 0, 1);
			xplayUI.Add(quitTexture.gameObject, 0, 2);
			
			xplayUI.SetObjectMaxKind();
			xplayUI.SetObjectMaxIndex(0);
			xplayUI.SetShowEffectObject(0, 0);
		}
	}
	
	public virtual void showAD( bool isShow ) {
		// The viewer is made once, on the first call, for the first enabled network in the order
		// AdMob, Adwo, Umeng, DianJin. Later calls reuse it and only switch the banner on or off.
		if( adViewer == null ) {
			if(ConstInstance.useAdMob) adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useAdwo) adViewer = new AdwoViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useUmeng) adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useDianJinOfferBanner) adViewer = new DianJinViewer();
		} 
		if( adViewer != null ) {
			if(ConstInstance.useAdMob) (adViewer as AdMobViewer).setupAds(isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useAdwo) (adViewer as AdwoViewer).setupAds(isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useUmeng) (adViewer as UmengViewer).setupAds(isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useDianJinOfferBanner) (adViewer as DianJinViewer).setupAds(isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
		}
	}

	public virtual void Update () {
		// back key of android device
		if(Utility.onBack_check()) {
			OnButtonResume();
			return;
		}
		
		// xState stays true when there is no XperiaPlayInput, so the highlight still shows;
		// otherwise it follows GetKeyboardState.
		bool xState = true;
		if(xplayInput != null) xState = xplayInput.GetKeyboardState();
		if(xplayUI != null) {
			xplayUI.ShowEffect(xState);
			
			if(Utility.onXBtn_check()) {
				if(xplayUI.Index == 0) OnButtonResume();
				else if(xplayUI.Index == 1) OnButtonOption();
				else if(xplayUI.Index == 2) OnButtonQuit();
				// Returning here means a pad press and a touch can't both act in the same frame.
				return;
			}
			
			// Only up and down move the highlight on this page, and each move plays sound 0.
			if(Utility.onUpArrow_check()) {
				PlaySound(0);
				xplayUI.NextIndexShowEffectObject(false);
			} else if(Utility.onDownArrow_check()) {
				PlaySound(0);
				xplayUI.NextIndexShowEffectObject(true);
			}
		}
		
		// press button check
		if( Utility.onButtonFocused_check(resumeButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
			focusXplay(0);
			if( Utility.onButtonClicked_check(resumeButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) OnButtonResume();
		}
		else if( Utility.onButtonFocused_check(optionButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
			focusXplay(1);
			if( Utility.onButtonClicked_check(optionButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) OnButtonOption();
		}
		else if( Utility.onButtonFocused_check(quitButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
			focusXplay(2);
			if( Utility.onButtonClicked_check(quitButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) OnButtonQuit();
		}
	}
	
	/// <summary>
	/// Moves the pad's highlight onto the touched button, so a later X press acts on that same
	/// button. Nothing happens when the highlight is already there, so holding a touch doesn't
	/// reset it every frame.
	/// </summary>
	private void focusXplay(int idx) {
		if(xplayUI != null && xplayUI.Index != idx) {
			xplayUI.SetShowEffectObject(0, idx);
			xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
			xplayUI.SetObjectMaxIndex(0);
		}
	}
	
	public virtual void OnButtonResume() {
		PlaySound(0);
		gameControl.showPauseMenu( false );
	}
	
	public virtual void OnButtonOption() {
		PlaySound(0);
		showGamePause( false );
		
		gameOptionHandler.showPage( true );
		// The options page is given this page's object, along with the SmallGamePage1 mode.
		gameOptionHandler.setDisplayData( gameObject, OptionMode.SmallGamePage1 );
	}
	
	public virtual void OnButtonQuit() {
		PlaySound(1);
		// The pad's focus list is released before the pause menu closes and setGameOver is called.
		if(xplayUI != null) xplayUI.Release();
		gameControl.showPauseMenu( false );
		gameControl.setGameOver( false );
	}
}
