/*
 * Pause menu for SmallGameControl2. showGamePause switches the whole menu object on or off,
 * toggles an ad banner and registers the three buttons with xplayUI for key navigation. Update
 * runs only while the menu is active and handles the back key, arrow and X-button navigation, and
 * pointer focus and clicks. Resume and quit call gameControl.showPauseMenu(false) to unpause, and
 * quit then ends the level; option hides this menu and opens the options page while the game stays
 * paused.
 */
using UnityEngine;
using Paladin;
using Paladin.Util;

[System.Serializable]
public class SmallGamePauseHandler2 : MonoBehaviour {
	
	public GUITexture resumeTexture;
	public GUITexture optionTexture;
	public GUITexture quitTexture;
	
	private Paladin.GUI.CustomButton resumeButton;
	private Paladin.GUI.CustomButton optionButton;
	private Paladin.GUI.CustomButton quitButton;
	
	/// <summary>
	/// Must carry a SmallGameControl2, which Awake fetches.
	/// </summary>
	public GameObject mainObject;
	private SmallGameControl2 gameControl;
	
	public GameObject gameOptionObject;
	private GameOptionHandler gameOptionHandler;
	
	// adFill(iAd)
	protected XperiaPlayInput xplayInput;
	/// <summary>
	/// Either may be null, and every use checks for it.
	/// </summary>
	protected XperiaPlayUI xplayUI;
	
	// AdMob Viewer
	private object adViewer;
	
	/// <summary>
	/// Found through the object tagged Player, so one must exist when Start runs.
	/// </summary>
	private InputControl playSoundScript;
	
	public virtual void Awake() {
		gameControl = mainObject.GetComponent(typeof(SmallGameControl2)) as SmallGameControl2;
		gameOptionHandler = gameOptionObject.GetComponent(typeof(GameOptionHandler)) as GameOptionHandler;
		resumeButton = new Paladin.GUI.CustomButton( resumeTexture );
		optionButton = new Paladin.GUI.CustomButton( optionTexture );
		quitButton = new Paladin.GUI.CustomButton( quitTexture );
		
		xplayInput = ConstInstance.GetXPlayInputObject();
		xplayUI = ConstInstance.GetXPlayUIObject();
	}
	
	public virtual void Start () {
		playSoundScript = (InputControl)GameObject.FindWithTag("Player").GetComponentInChildren(typeof(InputControl));
		if( playSoundScript == null && Debug.isDebugBuild ) Debug.Log(" InputControl is Empty!!");
	}
	
	public virtual void PlaySound(int idx) {
		if( playSoundScript != null ) playSoundScript.PlayOtherSound(idx);
	}
	
	public virtual void showGamePause( bool isShow ) {
		bool SHOW = true;
		// Turning the hierarchy on or off also starts or stops this Update.
		gameObject.SetActiveRecursively(isShow);
		
		showAD(isShow);
		
		// *** adFill(iAd)
		if(isShow == SHOW && xplayUI != null) {
			// Key navigation is rebuilt on each show: colours are reset, the buttons are added at
			// positions 0 to 2, and position 0 is selected.
			xplayUI.Init();
			
			resumeTexture.color = ConstParameter.COLOR_NORMAL;
			optionTexture.color = ConstParameter.COLOR_NORMAL;
			quitTexture.color = ConstParameter.COLOR_NORMAL;
			
			xplayUI.Add(resumeTexture.gameObject, 0, 0);
			xplayUI.Add(optionTexture.gameObject, 0, 1);
			xplayUI.Add(quitTexture.gameObject, 0, 2);
			
			xplayUI.SetObjectMaxKind();
			xplayUI.SetObjectMaxIndex(0);
			xplayUI.SetShowEffectObject(0, 0);
		}
	}
	
	/// <summary>
	/// The viewer is created lazily by the first enabled flag in the order checked and reused
	/// afterwards. Setup follows the same order, so nothing happens if no flag is set.
	/// </summary>
	public virtual void showAD( object isShow ) {
		if( adViewer == null ) {
			if(ConstInstance.useAdMob) adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useAdwo) adViewer = new AdwoViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useUmeng) adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useDianJinOfferBanner) adViewer = new DianJinViewer();
		} 
		if( adViewer != null ) {
			if(ConstInstance.useAdMob) (adViewer as AdMobViewer).setupAds((bool)isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useAdwo) (adViewer as AdwoViewer).setupAds((bool)isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useUmeng) (adViewer as UmengViewer).setupAds((bool)isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useDianJinOfferBanner) (adViewer as DianJinViewer).setupAds((bool)isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
		}
	}

	public virtual void Update () {
		//---  back for android device
		if(Utility.onBack_check()) {
			PlaySound(0);
			gameControl.showPauseMenu( false );
		} else {
			// for game pause (adFill(iAd))
			bool xState = true;
			// Defaults to true when no xplayInput exists.
			if(xplayInput != null) xState = xplayInput.GetKeyboardState();
			if(xplayUI != null) {
				xplayUI.ShowEffect(xState);
				
				// X acts on the highlighted index: 0 resume, 1 option, 2 quit.
				if(Utility.onXBtn_check()) {
					if(xplayUI.Index == 0) OnButtonResume();
					else if(xplayUI.Index == 1) OnButtonOption();
					else if(xplayUI.Index == 2) OnButtonQuit();
				}
				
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
				// Pointer focus moves the key highlight to the same button, so both input paths
				// agree.
				if(xplayUI != null && xplayUI.Index != 0) {
					xplayUI.SetShowEffectObject(0, 0);
					xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
					xplayUI.SetObjectMaxIndex(0);
				}
				if( Utility.onButtonClicked_check(resumeButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) OnButtonResume();
			}
			else if( Utility.onButtonFocused_check(optionButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
				if(xplayUI != null && xplayUI.Index != 1) {
					xplayUI.SetShowEffectObject(0, 1);
					xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
					xplayUI.SetObjectMaxIndex(0);
				}
				if( Utility.onButtonClicked_check(optionButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) OnButtonOption();
			}
			else if( Utility.onButtonFocused_check(quitButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
				if(xplayUI != null && xplayUI.Index != 2) {
					xplayUI.SetShowEffectObject(0, 2);
					xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
					xplayUI.SetObjectMaxIndex(0);
				}
				if( Utility.onButtonClicked_check(quitButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) OnButtonQuit();
			}
		}
	}
	
	/// <summary>
	/// Unpausing comes first because SmallGameControl2.Update returns early while paused and would
	/// never reach the result screen started by setGameOver.
	/// </summary>
	public virtual void OnButtonQuit() {
		PlaySound(1);
		if(xplayUI != null) xplayUI.Release();
		PlaySound(1);
		gameControl.showPauseMenu( false );
		gameControl.setGameOver( false );
	}
	
	public virtual void OnButtonOption() {
		PlaySound(0);
		showGamePause( false );
		
		gameOptionHandler.showPage( true );
		// The options page receives this object and the SmallGamePage2 mode after being shown.
		gameOptionHandler.setDisplayData( gameObject, OptionMode.SmallGamePage2 );
	}
	
	public virtual void OnButtonResume() {
		PlaySound(0);
		// showPauseMenu(false) hides this menu, resumes time and reapplies effect settings.
		gameControl.showPauseMenu( false );
	}
}
