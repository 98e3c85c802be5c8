/*
 * Runs the results page shown at the end of a small-game round. updateResults turns the round's
 * counters into displayed figures, a score, a star rating, a best score and a money reward, and
 * then saves progress. showGameResult shows or hides the page and its ad banner, and InitUI
 * rebuilds keypad focus. Each frame, Update does one of three things: it shows queued unlock
 * pop-ups, it handles the back key, or it routes keypad and first-touch input to five page
 * buttons. Those handlers reset the game and load another scene, or open the in-game store.
 * isPause blocks later input once a scene change has started.
 */
using System;
using UnityEngine;
using Paladin;
using Paladin.GUI;
using Paladin.Util;

[Serializable]
public class SmallGameResultHandler : MonoBehaviour
{
	/// <summary>
	/// Button order matches the click switch in Update: 0 retry, 1 store, 2 buy bullet, 3 quit, 4
	/// next level.
	/// </summary>
	public GUITexture[] buttonTextures = new GUITexture[5];
	private CustomButton[] pageButtons;

	public GUIText nextButtonText;
	public GUIText stageTexts;
	public GUIText[] lineTexts = new GUIText[5];
	public GUIText[] argTexts = new GUIText[4];
	public GUIText[] scoreTexts = new GUIText[6];
	public GUITexture[] starTexture = new GUITexture[3];
	public GUITexture[] localTextures = new GUITexture[7];
	public GUITexture[] newGUITextures = new GUITexture[2];
	/// <summary>
	/// Pixel gap between a label and the value text placed right of it: 16 for en_US and 8
	/// otherwise, multiplied in Awake by the screen's X scale.
	/// </summary>
	private float textOffset;

	public GameObject mainObject;
	private SmallGameControl gameControl;

	public GameObject pauseObject;
	private SmallGamePauseHandler gamePauseHandler;

	public GameObject gameStoreObject;
	private SmallGameStoreHandler gameStoreHandler;

	public GameObject gameUnlockObject;
	private GameUnlockHandler gameUnlockHandler;

	/// <summary>
	/// Seconds of real time Update waits after checkUnlockPopUp arms the pop-ups before showing the
	/// first one.
	/// </summary>
	private float PopUpHandleTime = 0.75f;
	private float WaitPopUpTime;
	private Vector2 currentLevel;
	[HideInInspector]
	public bool isStageChanged;
	[HideInInspector]
	public bool isShowNextLevel;
	[HideInInspector]
	public bool isShowUnlockPop;
	/// <summary>
	/// Filled by ConstInstance.updateLevelProgress. Slots 0 to 2 hold a stage per mode, or -1 for
	/// none, and slot 3 equal to 1 marks a stage change. Update shows and clears one slot at a
	/// time.
	/// </summary>
	private int[] unlockPop = new int[] { -1, -1, -1, -1 };

//New XperiaPlay Button
	protected XperiaPlayInput xplayInput;
	protected XperiaPlayUI xplayUI;
//Call Order
	protected int[][] xplayFocusedList = new int[][] { new int[] { 0, 0 }, new int[] { 1, 0 }, new int[] { 2, 0 }, new int[] { 0, 1 }, new int[] { 1, 1 } };

	private bool isPause = false;
	/// <summary>
	/// Stored boxed so that its initial null differs from both true and false, which lets the first
	/// showAD call always do the setup.
	/// </summary>
	private object isShowAD;
	private object adViewer;
	/// <summary>
	/// Finger that began the current press, or -1 when none. Together with lastFocusId it keeps a
	/// press tied to the button it started on.
	/// </summary>
	private int lastFingerId = -1;
	private int lastFocusId = -1;
	private bool isBuyBullet;
	public int[] testArgs = new int[] { 50, 75, 20, 1, 120 };
	/// <summary>
	/// Points per kill, points per percent of the ratio shown as a percentage, points per completed
	/// wave, and money per kill.
	/// </summary>
	private int[] ScoreWeight = new int[] { 200, 100, 200, 10 };
	private int testHurtScoreUpBound = 1000;

	public virtual void Awake(){
		// The sibling handlers come from objects assigned in the Inspector, so each of those
		// objects needs the matching component.
		gameControl = mainObject.GetComponent(typeof(SmallGameControl))as SmallGameControl;
		gamePauseHandler = mainObject.GetComponent(typeof(SmallGamePauseHandler))as SmallGamePauseHandler;
		gameStoreHandler = gameStoreObject.GetComponent(typeof(SmallGameStoreHandler))as SmallGameStoreHandler;
		gameUnlockHandler = gameUnlockObject.GetComponent(typeof(GameUnlockHandler))as GameUnlockHandler;

		pageButtons = new CustomButton[buttonTextures.Length];
		for (int i = 0; i < pageButtons.Length; i++)
			pageButtons[i] = new CustomButton(buttonTextures[i]);

		xplayInput = ConstInstance.GetXPlayInputObject();
		xplayUI = ConstInstance.GetXPlayUIObject();

		// English builds show text labels; other locales show the localized label textures
		// instead.
		for (int i = 0; i < lineTexts.Length; i++)
			lineTexts[i].enabled = (ConstInstance.buildLocal == Local.en_US);

		for (int i = 0; i < lineTexts.Length; i++)
			localTextures[i].enabled = !(ConstInstance.buildLocal == Local.en_US);

		textOffset = (ConstInstance.buildLocal == Local.en_US) ? 16:8;
		textOffset *= ScreenParameter.getCurrentScaleX();
	}

	protected InputControl playSoundScript;
	public Texture btnBuyFullGame;
	private Texture saveBtnGUITexture;
	public virtual void Start () {
		// If no sound player is found under the object tagged Player, the lookup is only logged
		// and PlaySound then does nothing.
		playSoundScript = GameObject.FindWithTag("Player").GetComponentInChildren(typeof(InputControl)) as InputControl;

		if( playSoundScript == null && Debug.isDebugBuild) Debug.Log(" InputControl is Empty!!" );
	}

	public virtual void PlaySound(int idx)
	{
		if ( playSoundScript != null )
			playSoundScript.PlayOtherSound(idx);
	}

	public virtual void showGameResult(bool isShow)
	{
		// Page and ad share one flag; showing the page also refreshes the reminder badge.
		showGameResult(isShow , isShow );
		if( isShow )
			updateNewGUITexture();
	}

	public virtual void showGameResult(bool isShowResult , bool isShowAD)
	{
		bool isShowInitUI = true;
		// The page hierarchy and the banner are toggled separately, so OnButtonBuyBullet can hide
		// the page while keeping the ad. InitUI runs only when the page is shown.
		this.gameObject.SetActiveRecursively( isShowResult );
		showAD( isShowAD );
		if( isShowResult == isShowInitUI ) InitUI();
	}

	public virtual void showAD(object isShow)
	{
		// A repeated call with the same value returns early, so the viewer is not set up twice.
		if (object.Equals(isShowAD, isShow)) return;
		isShowAD = isShow;

		// The viewer is created once, by the first configuration flag that is set. If no flag is
		// set, adViewer stays null and nothing is shown.
		if (adViewer == null)
		{
			if (ConstInstance.useAdMob)
				adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if (ConstInstance.useAdwo)
				adViewer = new AdwoViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if (ConstInstance.useUmeng)
				adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if ( ConstInstance.useDianJinOfferBanner )
				adViewer = new DianJinViewer();
		}
		if (adViewer != null){
			// The flags are checked in the same order as at creation, so each cast matches the
			// type that was built.
			if (ConstInstance.useAdMob)
				(adViewer as AdMobViewer).setupAds((bool)isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			else if (ConstInstance.useAdwo)
				(adViewer as AdwoViewer).setupAds((bool)isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			else if (ConstInstance.useUmeng)
				(adViewer as UmengViewer).setupAds((bool)isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			else if ( ConstInstance.useDianJinOfferBanner )
				(adViewer as DianJinViewer).setupAds((bool)isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
		}
	}

	public virtual void Reset(){
		// Clears the tracked finger so the next Began touch can claim a button. Update calls this
		// on every frame that has no touches.
		lastFingerId = -1;
	}

	public virtual void Update() // system invokes every frame
	{
		// Set by handlers that start a scene change, so input on later frames is ignored.
		if( isPause ) return;

		if( isShowUnlockPop )
		{
			// Pending unlock pop-ups take priority over all input. After the delay, the first
			// filled slot among the three is shown and cleared, at most one per frame. Input stays
			// blocked while isShowUnlockPop is true.
			if( (Time.realtimeSinceStartup - WaitPopUpTime) > PopUpHandleTime  )
			{
				for( int i=0 ; i < 3 ; i++ )
				{
					if( unlockPop[i] != -1 )
					{
						gameUnlockHandler.setDisplayData( this.gameObject , OptionMode.SmallGamePage1 , i , unlockPop[i]);
						gameUnlockHandler.showPage(true);
						unlockPop[i] = -1;
						return;
					}
				}
			}
		}else if ( Utility.onBack_check() ){
			OnButtonQuit();
		}else
		{
			#region For XperiaPlay Implement
			bool keyboardUsable = true;
			if( xplayInput != null )
				keyboardUsable = xplayInput.GetKeyboardState();

			//Xperia Play Implement
			if( xplayUI != null )
			{
				xplayUI.ShowEffect( keyboardUsable );

				// The confirm key activates the focused cell. Kind 0 is the row with retry, store
				// and buy bullet; Kind 1 is the row with quit and next.
				if( Utility.onXBtn_check() )
				{
					if( xplayUI.Kind == 0)
					{
						if( xplayUI.Index == 0 ) OnButtonTryAgain();
						else if( xplayUI.Index == 1) OnButtonStore();
						else if( xplayUI.Index == 2) OnButtonBuyBullet(2);
					}else // xplayUI.Kind == 1
					{
						if( xplayUI.Index == 1) OnButtonPlay();
						else OnButtonQuit();
					}
				}

				// Up and down use identical mapping and both swap rows. Row 0 Index 0 goes to row
				// 1 Index 0. Row 0 Index 1 or 2 goes to next if it is enabled, else to quit. Row 1
				// Index 1 goes to buy bullet if it is enabled, else to store.
				if( Utility.onUpArrow_check())
				{//Up Arrow

					PlaySound(0);
					if(xplayUI.Kind == 0)
					{
						if(xplayUI.Index == 0)
						{
							xplayUI.Kind = 1;
							xplayUI.Index = 0;
						}else
						{
							if( xplayUI.CheckObjectEnable(1,1) )
							{
								xplayUI.Kind = 1;
								xplayUI.Index = 1;
							}else
							{
								xplayUI.Kind = 1;
								xplayUI.Index = 0;
							}
						}
					}else // xplayUI.Kind == 1
					{
						if(xplayUI.Index == 0)
						{
							xplayUI.Kind = 0;
							xplayUI.Index = 0;
						}else if(xplayUI.Index == 1)
						{
							if( xplayUI.CheckObjectEnable(0,2) )
							{
								xplayUI.Kind = 0;
								xplayUI.Index = 2;
							}else
							{
								xplayUI.Kind = 0;
								xplayUI.Index = 1;
							}
						}
					}
					xplayUI.SetShowEffectObject(xplayUI.Kind ,xplayUI.Index);
					xplayUI.SetObjectMaxIndex( xplayUI.Kind );
				}else if ( Utility.onDownArrow_check())
				{//Down Arrow

					PlaySound(0);
					if(xplayUI.Kind == 0)
					{
						if(xplayUI.Index == 0)
						{
							xplayUI.Kind = 1;
							xplayUI.Index = 0;
						}else
						{
							if( xplayUI.CheckObjectEnable(1,1) )
							{
								xplayUI.Kind = 1;
								xplayUI.Index = 1;
							}else
							{
								xplayUI.Kind = 1;
								xplayUI.Index = 0;
							}
						}
					}else // xplayUI.Kind == 1
					{
						if(xplayUI.Index == 0)
						{
							xplayUI.Kind = 0;
							xplayUI.Index = 0;
						}else if(xplayUI.Index == 1)
						{
							if( xplayUI.CheckObjectEnable(0,2) )
							{
								xplayUI.Kind = 0;
								xplayUI.Index = 2;
							}else
							{
								xplayUI.Kind = 0;
								xplayUI.Index = 1;
							}
						}
					}
					xplayUI.SetShowEffectObject(xplayUI.Kind ,xplayUI.Index);
					xplayUI.SetObjectMaxIndex( xplayUI.Kind );
				}

				// Left and right move within the row. The sound plays only when the index actually
				// changed, not when already at a row end.
				int lastIndex = 0;
				if ( Utility.onLeftArrow_check())
				{
					lastIndex = xplayUI.Index;
					xplayUI.NextIndexShowEffectObject(false);
					if( lastIndex != xplayUI.Index)
						PlaySound(0);
				}else if (Utility.onRightArrow_check())
				{
					lastIndex = xplayUI.Index;
					xplayUI.NextIndexShowEffectObject(true);
					if( lastIndex != xplayUI.Index)
						PlaySound(0);
				}
			}
			#endregion

			if (Input.touchCount == 0){
				Reset();
				return;
			}

			// Only the first touch is considered.
			Touch touch = Input.GetTouch(0);
			if( Debug.isDebugBuild ) Debug.Log( "->Input.touchCount=" + Input.touchCount + ",touch.fingerId = " + touch.fingerId +",touch.phase="+ touch.phase +",touch.position="+ touch.position +",touch.deltaTime="+ touch.deltaTime );

			for (int i = 0; i < pageButtons.Length ; i++)
			{
				if(i == 2 && !isBuyBullet)
					continue;

				// && binds tighter than ||, so a button is tested in two cases: a fresh Began
				// touch while no finger is tracked, or the tracked finger still on the button
				// where it began. Presses that start elsewhere are ignored.
				if (lastFingerId == -1 && touch.phase == TouchPhase.Began ||
					lastFingerId == touch.fingerId && lastFocusId == i){
					if (Utility.onButtonFocused_check(pageButtons[i], ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED) ){

						if (lastFingerId == -1 && touch.phase == TouchPhase.Began) {
							lastFingerId = touch.fingerId;
							lastFocusId = i;
						}

						// Moves the keypad highlight onto the touched button so touch and keypad
						// focus agree.
						if ( xplayUI != null )
							if ( xplayUI.Index != xplayFocusedList[i][0] || xplayUI.Kind != xplayFocusedList[i][1]  )
							{
								xplayUI.SetShowEffectObject(xplayFocusedList[i][1] , xplayFocusedList[i][0]);
								xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
								xplayUI.SetObjectMaxIndex( xplayFocusedList[i][1] );
							}

						if( Debug.isDebugBuild ) Debug.Log("GameResultHandler button focus = "+ i);
						// On release, a passed click check dispatches and stops the scan. A
						// focused press that has not yet ended also stops the scan, so later
						// buttons are not tested.
						if (touch.phase == TouchPhase.Ended) {
							if(Utility.onButtonClicked_check(pageButtons[i], ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_NORMAL)) {
								if( Debug.isDebugBuild ) Debug.Log("GameResultHandler button click = "+ i);
								switch( i )
								{
									case 0:
										OnButtonTryAgain();
										break;
									case 1:
										OnButtonStore();
										break;
									case 2:
										OnButtonBuyBullet(i);
										break;
									case 3:
										OnButtonQuit();
										break;
									case 4:
										OnButtonPlay();
										break;
								}
								break;
							}
						}else{	break;}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads args at indices 0 to 4 and writes indices 0 and 5 before passing the array to the
	/// leaderboards. With testArgs {50,75,20,1,120}, kills show 20 and score 20*200 = 4000. The
	/// percentage is 7500/120 = 62 by integer division before rounding, giving "62%" and 6200
	/// points.
	/// </summary>
	public virtual void updateResults( int[] args , bool isDead )
	{
		float tempWidth = 0f;
		// Each pass writes args[i] and moves the value text right of its label, using the text
		// label's width in English or the texture's width otherwise, plus textOffset. Entries 0 to
		// 2 are overwritten just below.
		for (int i = 0; i < argTexts.Length ; i++){
			argTexts[i].text = string.Empty+args[i];

			if(ConstInstance.buildLocal == Local.en_US)
				tempWidth =  lineTexts[i].pixelOffset.x +  lineTexts[i].GetScreenRect().width ;
			else
				tempWidth =  localTextures[i].pixelInset.x +  localTextures[i].GetScreenRect().width ;
			Vector2 argOffset = argTexts[i].pixelOffset;
			argOffset.x = tempWidth + textOffset;
			argTexts[i].pixelOffset = argOffset;
		}
		argTexts[0].text = string.Empty+args[2];
		argTexts[1].text = string.Empty+ ((args[4] <= 0) ? 0: Mathf.RoundToInt(args[1]*100/args[4]))+"%";
		// Completed waves are shown as realWaveNumCnt minus one; a count of zero or less shows 0.
		if(gameControl.realWaveNumCnt > 0)
			argTexts[2].text =  string.Empty + (gameControl.realWaveNumCnt-1);
		else
			argTexts[2].text =  "0";

		stageTexts.enabled = (ConstInstance.buildLocal == Local.en_US);
		//Calc Score --------------------------------
		currentLevel =  ConstInstance.getCurrentLevel();

		int[] score = new int[4];
		int totalScore = 0;
		//Kill Score
		score[0] = args[2]*ScoreWeight[0];
		//Energy Score
		score[1] = ((args[4] <= 0) ? 0: Mathf.RoundToInt(args[1]*100/args[4]))*ScoreWeight[1];
		//WaveNum Score
		if(gameControl.realWaveNumCnt > 0)
			score[2] = (gameControl.realWaveNumCnt-1)*ScoreWeight[2];
		else
			score[2] = 0;

		for (int i = 0 ;i < 3 ;i++){
			scoreTexts[i].text = string.Empty + score[i];
			totalScore += score[i];
		}
		scoreTexts[3].text =  string.Empty + totalScore;

		// A dead round evaluates to 0: no stars, the best score is updated with 0, and there is no
		// evaluation bonus.
		int evaluate = (!isDead) ? ConstInstance.updateEvaluateLevel(totalScore) : 0;
		for (int i = 0 ;i < 3 ;i++)
			starTexture[i].enabled = evaluate > i;
		if(ConstInstance.buildLocal == Local.en_US)
			scoreTexts[4].text = StringLoader.getString(5) + ConstInstance.updateBestScore((evaluate<=0) ? 0 : totalScore);
		else
		{
			scoreTexts[4].text = string.Empty + ConstInstance.updateBestScore((evaluate<=0) ? 0 : totalScore);
			tempWidth =  localTextures[5].pixelInset.x +  localTextures[5].GetScreenRect().width ;
			Vector2 bestOffset = scoreTexts[4].pixelOffset;
			bestOffset.x = tempWidth + textOffset;
			scoreTexts[4].pixelOffset = bestOffset;
		}
		//Player money Score
		scoreTexts[5].text = (!isDead) ? string.Empty+ (args[2]*ScoreWeight[3])+" +" : string.Empty+ (args[2]*ScoreWeight[3]);
		starTexture[3].enabled = !isDead ;
		if(!isDead){
			float tempXPlace = scoreTexts[5].pixelOffset.x +  scoreTexts[5].GetScreenRect().width + 10;
			Rect starInset = starTexture[3].pixelInset;
			starInset.x = tempXPlace ;
			starTexture[3].pixelInset = starInset;
		}
		// Evaluation bonus is stars times a coefficient; the total paid below equals the figure
		// shown here.
		int evaluateScore = evaluate*ConstInstance.getEvaluateCoefficient();
		scoreTexts[6].text = (!isDead) ? evaluateScore+" = "+  (args[2]*ScoreWeight[3] + evaluateScore) : string.Empty;
		if(!isDead){
			float t1XPlace = starTexture[3].pixelInset.x + starTexture[3].GetScreenRect().width +5;
			Vector2 totalOffset = scoreTexts[6].pixelOffset;
			totalOffset.x = t1XPlace ;
			scoreTexts[6].pixelOffset = totalOffset;
		}

		calcFieldPosition();

		// Level progress and pending unlocks change only when the round earned at least one star.
		if( evaluate > 0)
		{
			unlockPop = ConstInstance.updateLevelProgress();
			isStageChanged = ( unlockPop[3] == 1 );
		}

		//Check Next Level Empty or Locked
		Vector2 nextLevel = ConstInstance.getNextLevel();
		// Next is shown only if a next level exists (non-zero) and passes the version check.
		// isShowNextLevel is only ever set to true here.
		if (nextLevel != Vector2.zero  && ConstInstance.VersionLevelCheck( (int)nextLevel.x )) {
			nextButtonText.text = ConstInstance.getNextLevelString();
			buttonTextures[4].enabled = true;
			isShowNextLevel = true;
		}else{
			buttonTextures[4].enabled = false;
			nextButtonText.text = string.Empty;
		}

		// Buy bullet is greyed out here, and InitUI then adds it to the keypad grid as disabled.
		isBuyBullet = false;
		buttonTextures[2].color = (!isBuyBullet) ? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL;
		//playerMoney
		ConstInstance.updatePlayerMoney(args[2]*ScoreWeight[3] + evaluateScore);
		//GameCenter
		args[0] = (int)(Time.timeSinceLevelLoad);
		args[5] = (isDead) ? 0:1;
		ConstInstance.updateLeaderBoards( args );

		// Achievements
		ConstInstance.checkArchievements();

		// Local save and cloud data are written last, after money, leaderboards and achievements
		// are updated.
		ConstInstance.writeFile();
		ConstInstance.setCloudData();
	}

	/// <summary>
	/// Arms the delayed pop-ups and records their start time if any of the first three slots is
	/// queued; otherwise clears the flag.
	/// </summary>
	public virtual void checkUnlockPopUp()
	{
		for( int i=0 ; i < 3 ; i++ )
		{
			if( unlockPop[i] != -1 )
			{
				if( Debug.isDebugBuild ) Debug.Log("SmallGameResultHandler unlock mode="+  i +",stage="+ unlockPop[i] );
				isShowUnlockPop=true;
				WaitPopUpTime = Time.realtimeSinceStartup;
				return;
			}
		}

		isShowUnlockPop = false;
	}

	/// <summary>
	/// Empty hook that updateResults calls after positioning the money texts.
	/// </summary>
	public virtual void calcFieldPosition(){}

	/// <summary>
	/// Shared teardown before leaving the page: releases touch tracking, hides the ad and resets
	/// the game control.
	/// </summary>
	public virtual void resetHandler(){
		Reset();
		showAD(false);
		gameControl.reset();
	}

	//SmallGameResultPage Funtion---------------------------------------------------
	public virtual void OnButtonTryAgain()
	{
		isPause = true;
		resetHandler();
		PlaySound(0);
		// Retry reloads the current scene from scratch.
		Application.LoadLevel (Application.loadedLevelName);
	}

	public virtual void OnButtonPlay()
	{
		isPause = true;

		if( xplayUI != null )xplayUI.Release();
		resetHandler();
		PlaySound(0);
		// The next level index must be set before the scene name is looked up, since the name
		// comes from the current mode's selected level.
		ConstInstance.setLevelIndex(ConstInstance.getNextLevel());
		LevelLoadFade.FadeAndLoadLevel( ConstInstance.mainLevelName[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]] , 0.5f);
	}

	public virtual void OnButtonQuit()
	{
		isPause = true;

		if( xplayUI != null )xplayUI.Release();
		resetHandler();
		PlaySound(1);
		LevelLoadFade.FadeAndLoadLevel("GameLevelSelect", 0.5f);
	}

	/// <summary>
	/// Leaves isPause unset because the page is only hidden. SmallGameStoreHandler.handleBack shows
	/// it again.
	/// </summary>
	public virtual void OnButtonBuyBullet(int i)
	{
		Reset();
		PlaySound(0);
		gameStoreHandler.showGameStore(true);
		pageButtons[i].reset(ConstParameter.COLOR_NORMAL);
		showGameResult( false , true );
	}

	public virtual void OnButtonStore()
	{
		isPause = true;

		if( xplayUI != null )xplayUI.Release();
		resetHandler();
		PlaySound(0);
		ConstInstance.openStorefromGame=true;
		LevelLoadFade.FadeAndLoadLevel("StoreMenu", 0.5f);
	}


	public virtual void InitUI()
	{
		bool isNextLevel = true;

		if ( xplayUI != null ){

			xplayUI.Init();

			// Restoring non-disabled buttons to the normal colour clears any highlight left from
			// earlier focus.
			for( int i=0; i<buttonTextures.Length ;i++)
			{
				if (buttonTextures[i].color != ConstParameter.COLOR_DISABLED)
					buttonTextures[i].color = ConstParameter.COLOR_NORMAL;
			}
			//Call Order
			xplayUI.Add( buttonTextures[0].gameObject , 0 , 0 );
			xplayUI.Add( buttonTextures[1].gameObject , 0 , 1 );
			xplayUI.Add( buttonTextures[2].gameObject , 0 , 2 , ((buttonTextures[2].color == ConstParameter.COLOR_DISABLED)? false : true)  );
			xplayUI.Add( buttonTextures[3].gameObject , 1 , 0 );
			xplayUI.Add( buttonTextures[4].gameObject , 1 , 1 , buttonTextures[4].enabled );
			xplayUI.SetObjectMaxKind();
			// Keypad focus starts on next when it is enabled, otherwise on retry.
			if( buttonTextures[4].enabled == isNextLevel )
			{
				xplayUI.SetObjectMaxIndex( 1 );
				xplayUI.SetShowEffectObject( 1 , 1);
			}else
			{
				xplayUI.SetObjectMaxIndex( 0 );
				xplayUI.SetShowEffectObject( 0 , 0);
			}
		}
	}

	/// <summary>
	/// The badge is shown when any of the first four remind flags is true.
	/// </summary>
	public virtual void updateNewGUITexture()
	{
		bool[] isRemind = ConstInstance.getGunRemindState();
		if (newGUITextures[0] != null)
			if(isRemind[0] || isRemind[1] || isRemind[2] || isRemind[3]) newGUITextures[0].enabled = true;
			else newGUITextures[0].enabled = false;
		else
		if(Debug.isDebugBuild) Debug.LogError("newGUITextures is Empty!");
	}
}
