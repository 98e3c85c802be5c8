/*
 * Runs the end-of-round results screen for this mini game. updateResults turns the round's stats
 * array into labelled values, weighted scores, a star rating and earned money, then saves
 * progress; showGameResult shows or hides the screen and its ad banner and rebuilds keypad focus
 * through InitUI. Each frame, Update first shows any queued unlock pages, then handles the back
 * key, keypad navigation through xplayUI and touches on pageButtons. Each action reloads the
 * level, loads another scene or opens the store panel. InitUI reads the button color and enabled
 * state that updateResults sets, so the focus layout matches the latest results only when
 * updateResults ran first.
 */
using Boo.Lang.Runtime;
using Paladin.GUI;
using Paladin.Util;
using System;
using UnityEngine;

[Serializable]
public class SmallGameResultHandler2 : MonoBehaviour
{
	public GUITexture[] buttonTextures = new GUITexture[5];

	/// <summary>
	/// One CustomButton per buttonTextures entry, at the same index: 0 try again, 1 store, 2 buy, 3
	/// quit, 4 next level, as dispatched in Update.
	/// </summary>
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
	/// Gap in pixels between a label's right edge and its value text; set in Awake.
	/// </summary>
	private float textOffset;

	public GameObject mainObject;

	private SmallGameControl2 gameControl;

	public GameObject pauseObject;

	private SmallGamePauseHandler2 gamePauseHandler;

	public GameObject gameStoreObject;

	private SmallGameStoreHandler2 gameStoreHandler;

	public GameObject gameUnlockObject;

	private GameUnlockHandler gameUnlockHandler;

	private float PopUpHandleTime = 0.75f;

	/// <summary>
	/// Real-time stamp set by checkUnlockPopUp; Update waits PopUpHandleTime seconds past it before
	/// showing an unlock page.
	/// </summary>
	private float WaitPopUpTime;

	private Vector2 currentLevel;

	[HideInInspector]
	public bool isStageChanged;

	[HideInInspector]
	public bool isShowNextLevel;

	[HideInInspector]
	public bool isShowUnlockPop;

	/// <summary>
	/// Slots 0 to 2 hold a stage per unlock mode, or -1 when nothing is pending; slot 3 equal to 1
	/// marks a stage change. Filled by updateResults and emptied one slot per frame in Update.
	/// </summary>
	private int[] unlockPop = new int[] { -1, -1, -1, -1 };

	protected XperiaPlayInput xplayInput;

	protected XperiaPlayUI xplayUI;

	/// <summary>
	/// Maps each pageButtons index to its keypad cell as {Index, Kind}; for example, button 3
	/// (quit) sits at index 0 of kind 1. Note the order is reversed from SetShowEffectObject, which
	/// takes kind first.
	/// </summary>
	protected int[][] xplayFocusedList = new int[][]
	{
		new int[] { 0, 0 },
		new int[] { 1, 0 },
		new int[] { 2, 0 },
		new int[] { 0, 1 },
		new int[] { 1, 1 }
	};

	/// <summary>
	/// Set by every action that leaves the scene so Update does nothing while the fade runs.
	/// </summary>
	private bool isPause;

	private object isShowAD;

	private object adViewer;

	/// <summary>
	/// Finger that began a touch on a button, or -1; together with lastFocusId it ties a press to
	/// the button it started on.
	/// </summary>
	private int lastFingerId = -1;

	private int lastFocusId = -1;

	private bool isBuyBullet;

	public int[] testArgs = new int[] { 50, 75, 20, 1, 120 };

	/// <summary>
	/// Per-unit weights: [0] for args[2], [1] per percentage point, [2] per cleared wave, [3] money
	/// per args[2].
	/// </summary>
	private int[] ScoreWeight = new int[] { 200, 100, 200, 10 };

	private int testHurtScoreUpBound = 1000;

	private InputControl playSoundScript;

	public virtual void Awake()
	{
		gameControl = (SmallGameControl2)mainObject.GetComponent(typeof(SmallGameControl2));
		gamePauseHandler = (SmallGamePauseHandler2)mainObject.GetComponent(typeof(SmallGamePauseHandler2));
		gameStoreHandler = (SmallGameStoreHandler2)gameStoreObject.GetComponent(typeof(SmallGameStoreHandler2));
		gameUnlockHandler = (GameUnlockHandler)gameUnlockObject.GetComponent(typeof(GameUnlockHandler));
		pageButtons = new CustomButton[buttonTextures.Length];
		int num = 0;
		while (num < pageButtons.Length)
		{
			pageButtons[num] = new CustomButton(buttonTextures[num]);
			num++;
		}
		xplayInput = ConstInstance.GetXPlayInputObject();
		xplayUI = ConstInstance.GetXPlayUIObject();
		num = 0;
		while (num < lineTexts.Length)
		{
			// en_US builds show the text labels and hide the localized label textures; other
			// builds do the opposite.
			lineTexts[num].enabled = ConstInstance.buildLocal == Local.en_US;
			num++;
		}
		num = 0;
		while (num < lineTexts.Length)
		{
			localTextures[num].enabled = !(ConstInstance.buildLocal == Local.en_US);
			num++;
		}
		// 16 pixels for en_US, 8 otherwise, scaled by the current X scale; for example, a scale of
		// 1.5 gives 24 and 12.
		textOffset = (float)((ConstInstance.buildLocal != Local.en_US) ? 8 : 16);
		textOffset *= ScreenParameter.getCurrentScaleX();
	}

	public virtual void Start()
	{
		playSoundScript = (InputControl)GameObject.FindWithTag("Player").GetComponentInChildren(typeof(InputControl));
		if (playSoundScript == null && UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log(" InputControl is Empty!!");
		}
	}

	public virtual void PlaySound(int idx)
	{
		// With no InputControl found in Start, sounds are skipped silently.
		if (playSoundScript != null)
		{
			playSoundScript.PlayOtherSound(idx);
		}
	}

	public virtual void showGameResult(bool isShow)
	{
		// The same flag drives both the screen and the ad banner, then the new-item badge is
		// refreshed.
		showGameResult(isShow, isShow);
		if (isShow)
		{
			updateNewGUITexture();
		}
	}

	public virtual void showGameResult(bool isShowResult, bool isShowAD)
	{
		bool flag = true;
		base.gameObject.SetActiveRecursively(isShowResult);
		showAD(isShowAD);
		if (isShowResult == flag)
		{
			InitUI();
		}
	}

	public virtual void showAD(object isShow)
	{
		// isShowAD keeps the last requested state, so repeated requests for the same state return
		// early.
		if (RuntimeServices.EqualityOperator(isShowAD, isShow))
		{
			return;
		}
		isShowAD = isShow;
		// The viewer is created once. The same flag order then picks both the class to build and
		// the class to cast to, so only the first set flag is ever used.
		if (RuntimeServices.EqualityOperator(adViewer, null))
		{
			if (ConstInstance.useAdMob)
			{
				adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			}
			else if (ConstInstance.useAdwo)
			{
				adViewer = new AdwoViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			}
			else if (ConstInstance.useUmeng)
			{
				adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			}
			else if (ConstInstance.useDianJinOfferBanner)
			{
				adViewer = new DianJinViewer();
			}
		}
		if (!RuntimeServices.EqualityOperator(adViewer, null))
		{
			if (ConstInstance.useAdMob)
			{
				((AdMobViewer)adViewer).setupAds(RuntimeServices.UnboxBoolean(isShow), AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			}
			else if (ConstInstance.useAdwo)
			{
				((AdwoViewer)adViewer).setupAds(RuntimeServices.UnboxBoolean(isShow), AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			}
			else if (ConstInstance.useUmeng)
			{
				((UmengViewer)adViewer).setupAds(RuntimeServices.UnboxBoolean(isShow), AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			}
			else if (ConstInstance.useDianJinOfferBanner)
			{
				((DianJinViewer)adViewer).setupAds(RuntimeServices.UnboxBoolean(isShow), AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			}
		}
	}

	public virtual void Reset()
	{
		// Clears touch tracking so the next press must begin fresh on a button.
		lastFingerId = -1;
	}

	public virtual void Update()
	{
		if (isPause)
		{
			return;
		}
		if (isShowUnlockPop)
		{
			// Uses the real-time clock, which keeps advancing even when Time.timeScale is zero.
			// While the unlock queue is active, the back key, keypad and touches are ignored.
			if (!(Time.realtimeSinceStartup - WaitPopUpTime <= PopUpHandleTime))
			{
				int num = 0;
				// Shows at most one page per frame, the lowest pending mode, and clears its slot
				// so the next frame moves to the next mode.
				while (num < 3)
				{
					if (unlockPop[num] != -1)
					{
						gameUnlockHandler.setDisplayData(base.gameObject, OptionMode.SmallGamePage2, num, unlockPop[num]);
						gameUnlockHandler.showPage(true);
						unlockPop[num] = -1;
						break;
					}
					num++;
				}
			}
		}
		else if (Paladin.Util.Utility.onBack_check())
		{
			OnButtonQuit();
		}
		else
		{
			bool isKeyboardOn = true;
			if (xplayInput != null)
			{
				isKeyboardOn = xplayInput.GetKeyboardState();
			}
			if (!RuntimeServices.EqualityOperator(xplayUI, null))
			{
				xplayUI.ShowEffect(isKeyboardOn);
				if (Paladin.Util.Utility.onXBtn_check())
				{
					// Kind 0 is the top row (try again, store, buy) and kind 1 the bottom row
					// (quit, next), matching the cells registered in InitUI.
					if (xplayUI.Kind == 0)
					{
						if (xplayUI.Index == 0)
						{
							OnButtonTryAgain();
						}
						else if (xplayUI.Index == 1)
						{
							OnButtonStore();
						}
						else if (xplayUI.Index == 2)
						{
							OnButtonBuyBullet(2);
						}
					}
					else if (xplayUI.Index == 1)
					{
						OnButtonPlay();
					}
					else
					{
						OnButtonQuit();
					}
				}
				if (Paladin.Util.Utility.onUpArrow_check())
				{
					PlaySound(0);
					// Up and down use the same mapping and just switch rows. Index 0 always maps
					// to index 0 of the other row. Any other top-row index goes to next if it is
					// enabled, else quit. Next goes to buy if it is enabled, else store.
					if (xplayUI.Kind == 0)
					{
						if (xplayUI.Index == 0)
						{
							xplayUI.Kind = 1;
							xplayUI.Index = 0;
						}
						else if (xplayUI.CheckObjectEnable(1, 1))
						{
							xplayUI.Kind = 1;
							xplayUI.Index = 1;
						}
						else
						{
							xplayUI.Kind = 1;
							xplayUI.Index = 0;
						}
					}
					else if (xplayUI.Index == 0)
					{
						xplayUI.Kind = 0;
						xplayUI.Index = 0;
					}
					else if (xplayUI.Index == 1)
					{
						if (xplayUI.CheckObjectEnable(0, 2))
						{
							xplayUI.Kind = 0;
							xplayUI.Index = 2;
						}
						else
						{
							xplayUI.Kind = 0;
							xplayUI.Index = 1;
						}
					}
					// Moves the highlight and sets the left/right range for the new row.
					xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
					xplayUI.SetObjectMaxIndex(xplayUI.Kind);
				}
				else if (Paladin.Util.Utility.onDownArrow_check())
				{
					PlaySound(0);
					if (xplayUI.Kind == 0)
					{
						if (xplayUI.Index == 0)
						{
							xplayUI.Kind = 1;
							xplayUI.Index = 0;
						}
						else if (xplayUI.CheckObjectEnable(1, 1))
						{
							xplayUI.Kind = 1;
							xplayUI.Index = 1;
						}
						else
						{
							xplayUI.Kind = 1;
							xplayUI.Index = 0;
						}
					}
					else if (xplayUI.Index == 0)
					{
						xplayUI.Kind = 0;
						xplayUI.Index = 0;
					}
					else if (xplayUI.Index == 1)
					{
						if (xplayUI.CheckObjectEnable(0, 2))
						{
							xplayUI.Kind = 0;
							xplayUI.Index = 2;
						}
						else
						{
							xplayUI.Kind = 0;
							xplayUI.Index = 1;
						}
					}
					xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
					xplayUI.SetObjectMaxIndex(xplayUI.Kind);
				}
				int lastIndex = 0;
				if (Paladin.Util.Utility.onLeftArrow_check())
				{
					// The click sound plays only when the index actually moved, so pressing at a
					// row's end stays silent.
					lastIndex = xplayUI.Index;
					xplayUI.NextIndexShowEffectObject(false);
					if (lastIndex != xplayUI.Index)
					{
						PlaySound(0);
					}
				}
				else if (Paladin.Util.Utility.onRightArrow_check())
				{
					lastIndex = xplayUI.Index;
					xplayUI.NextIndexShowEffectObject(true);
					if (lastIndex != xplayUI.Index)
					{
						PlaySound(0);
					}
				}
			}
			int touchCount = UnityEngine.Input.touchCount;
			if (touchCount == 0)
			{
				Reset();
				return;
			}
			// Only the first touch is read.
			Touch touch = UnityEngine.Input.GetTouch(0);
			if (UnityEngine.Debug.isDebugBuild)
			{
				UnityEngine.Debug.Log("->" + ("Input.touchCount=" + UnityEngine.Input.touchCount + ",touch.fingerId = " + touch.fingerId + ",touch.phase=" + touch.phase + ",touch.position=" + touch.position + ",touch.deltaTime=" + touch.deltaTime));
			}
			for (int i = 0; i < pageButtons.Length; i++)
			{
				// The buy button takes no touch while isBuyBullet is false.
				if (i == 2 && !isBuyBullet)
				{
					continue;
				}
				// A button responds either to a fresh press when no finger is tracked, or to later
				// phases of the same finger on the button it captured.
				if (lastFingerId == -1 && touch.phase == TouchPhase.Began || lastFingerId == touch.fingerId && lastFocusId == i)
				{
					if (!Paladin.Util.Utility.onButtonFocused_check(pageButtons[i], ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
					{
						continue;
					}
					// Captures the finger and button on the press so its later Moved or Ended
					// phases reach only this button.
					if (lastFingerId == -1 && touch.phase == TouchPhase.Began)
					{
						lastFingerId = touch.fingerId;
						lastFocusId = i;
					}
					// Moves the keypad highlight to the touched button so both inputs agree.
					if (!RuntimeServices.EqualityOperator(xplayUI, null) && (xplayUI.Index != xplayFocusedList[i][0] || xplayUI.Kind != xplayFocusedList[i][1]))
					{
						xplayUI.SetShowEffectObject(xplayFocusedList[i][1], xplayFocusedList[i][0]);
						xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
						xplayUI.SetObjectMaxIndex(xplayFocusedList[i][1]);
					}
					if (UnityEngine.Debug.isDebugBuild)
					{
						UnityEngine.Debug.Log("GameResultHandler button focus = " + i);
					}
					if (touch.phase == TouchPhase.Ended)
					{
						if (!Paladin.Util.Utility.onButtonClicked_check(pageButtons[i], ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_NORMAL))
						{
							continue;
						}
						if (UnityEngine.Debug.isDebugBuild)
						{
							UnityEngine.Debug.Log("GameResultHandler button click = " + i);
						}
						int num3 = i;
						if (num3 == 0)
						{
							OnButtonTryAgain();
						}
						else if (num3 == 1)
						{
							OnButtonStore();
						}
						else if (num3 == 2)
						{
							OnButtonBuyBullet(i);
						}
						else if (num3 == 3)
						{
							OnButtonQuit();
						}
						else if (num3 == 4)
						{
							OnButtonPlay();
						}
						// Either way the loop stops at the first button that took focus.
						break;
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Fills and saves the results from args, which needs at least six entries because index 5 is
	/// written. Note that args[0] and args[5] are overwritten in the caller's array before it goes
	/// to the leaderboards.
	/// </summary>
	public virtual void updateResults(int[] args, bool isDead)
	{
		int num = 0;
		while (num < argTexts.Length)
		{
			argTexts[num].text = string.Empty + args[num];
			float width;
			if (ConstInstance.buildLocal == Local.en_US)
			{
				width = lineTexts[num].pixelOffset.x + lineTexts[num].GetScreenRect().width;
			}
			else
			{
				width = localTextures[num].pixelInset.x + localTextures[num].GetScreenRect().width;
			}
			// Puts each value textOffset pixels right of its label, measured from the label text
			// in en_US or the label texture otherwise.
			float x = width + textOffset;
			Vector2 pixelOffset = argTexts[num].pixelOffset;
			pixelOffset.x = x;
			argTexts[num].pixelOffset = pixelOffset;
			num++;
		}
		argTexts[0].text = string.Empty + args[2];
		// Hit percentage of args[1] over args[4], or 0 when args[4] is 0. The division is integer:
		// 75 and 120 give 62, not 62.5, before RoundToInt sees it.
		argTexts[1].text = string.Empty + ((args[4] > 0) ? Mathf.RoundToInt(args[1] * 100 / args[4]) : 0) + "%";
		if (gameControl.realWaveNumCnt > 0)
		{
			// Shows one less than realWaveNumCnt; for example, a count of 4 shows 3, and 0 shows
			// 0.
			argTexts[2].text = string.Empty + (gameControl.realWaveNumCnt - 1);
		}
		else
		{
			argTexts[2].text = "0";
		}
		stageTexts.enabled = ConstInstance.buildLocal == Local.en_US;
		currentLevel = ConstInstance.getCurrentLevel();
		int[] score = new int[4];
		int totalScore = 0;
		// Example with args[2]=50, 62 percent and a wave count of 4: 10000 + 6200 + 600 gives a
		// total of 16800.
		score[0] = args[2] * ScoreWeight[0];
		score[1] = ((args[4] > 0) ? Mathf.RoundToInt(args[1] * 100 / args[4]) : 0) * ScoreWeight[1];
		if (gameControl.realWaveNumCnt > 0)
		{
			score[2] = (gameControl.realWaveNumCnt - 1) * ScoreWeight[2];
		}
		else
		{
			score[2] = 0;
		}
		num = 0;
		while (num < 3)
		{
			scoreTexts[num].text = string.Empty + score[num];
			totalScore += score[num];
			num++;
		}
		scoreTexts[3].text = string.Empty + totalScore;
		if (ConstInstance.buildLocal == Local.en_US)
		{
			scoreTexts[4].text = StringLoader.getString(5) + ConstInstance.updateBestScore(totalScore);
		}
		else
		{
			scoreTexts[4].text = string.Empty + ConstInstance.updateBestScore(totalScore);
			float bestX = localTextures[5].pixelInset.x + localTextures[5].GetScreenRect().width + textOffset;
			Vector2 pixelOffset2 = scoreTexts[4].pixelOffset;
			pixelOffset2.x = bestX;
			scoreTexts[4].pixelOffset = pixelOffset2;
		}
		// A dead player gets no rating. Otherwise evaluate enables that many stars: 2 lights stars
		// 0 and 1.
		int evaluate = ((!isDead) ? ConstInstance.updateEvaluateLevel(totalScore) : 0);
		for (num = 0; num < 3; num++)
		{
			starTexture[num].enabled = evaluate > num;
		}
		// Money earned is args[2] times ScoreWeight[3]; when alive, a trailing plus leads into the
		// rating bonus.
		scoreTexts[5].text = (isDead ? (string.Empty + args[2] * ScoreWeight[3]) : (string.Empty + args[2] * ScoreWeight[3] + " +"));
		starTexture[3].enabled = !isDead;
		if (!isDead)
		{
			float starX = scoreTexts[5].pixelOffset.x + scoreTexts[5].GetScreenRect().width + 10f;
			Rect pixelInset = starTexture[3].pixelInset;
			pixelInset.x = starX;
			starTexture[3].pixelInset = pixelInset;
		}
		int evaluateScore = evaluate * ConstInstance.getEvaluateCoefficient();
		scoreTexts[6].text = (isDead ? string.Empty : (evaluateScore + " = " + (args[2] * ScoreWeight[3] + evaluateScore)));
		if (!isDead)
		{
			float evaluateX = starTexture[3].pixelInset.x + starTexture[3].GetScreenRect().width + 5f;
			Vector2 pixelOffset3 = scoreTexts[6].pixelOffset;
			pixelOffset3.x = evaluateX;
			scoreTexts[6].pixelOffset = pixelOffset3;
		}
		calcFieldPosition();
		// Level progress and unlock queue change only for a rated round; otherwise unlockPop keeps
		// its previous contents.
		if (evaluate > 0)
		{
			unlockPop = ConstInstance.updateLevelProgress();
			isStageChanged = unlockPop[3] == 1;
		}
		Vector2 nextLevel = ConstInstance.getNextLevel();
		// The next button shows only when there is a next level and it passes the version check.
		if (nextLevel != Vector2.zero && ConstInstance.VersionLevelCheck((int)nextLevel.x))
		{
			nextButtonText.text = ConstInstance.getNextLevelString();
			buttonTextures[4].enabled = true;
			isShowNextLevel = true;
		}
		else
		{
			buttonTextures[4].enabled = false;
			nextButtonText.text = string.Empty;
		}
		isBuyBullet = false;
		buttonTextures[2].color = ((!isBuyBullet) ? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
		// Money added equals the amount shown: args[2] times 10 plus the rating bonus.
		ConstInstance.updatePlayerMoney(args[2] * ScoreWeight[3] + evaluateScore);
		// Saves elapsed seconds and an alive flag into args before sending it on. The stores then
		// run in order: leaderboards, achievements, local file, cloud.
		args[0] = (int)Time.timeSinceLevelLoad;
		args[5] = ((!isDead) ? 1 : 0);
		ConstInstance.updateLeaderBoards(args);
		ConstInstance.checkArchievements();
		ConstInstance.writeFile();
		ConstInstance.setCloudData();
	}

	/// <summary>
	/// Starts the unlock queue if any of modes 0 to 2 is pending and stamps the time for Update's
	/// delay; otherwise turns the queue off.
	/// </summary>
	public virtual void checkUnlockPopUp()
	{
		int num = 0;
		while (num < 3)
		{
			if (unlockPop[num] != -1)
			{
				if (UnityEngine.Debug.isDebugBuild)
				{
					UnityEngine.Debug.Log("SmallGameResultHandler2 unlock mode=" + num + ",stage=" + unlockPop[num]);
				}
				isShowUnlockPop = true;
				WaitPopUpTime = Time.realtimeSinceStartup;
				return;
			}
			num++;
		}
		isShowUnlockPop = false;
	}

	public virtual void calcFieldPosition()
	{
	}

	/// <summary>
	/// Clears touch tracking, hides the banner and resets the game control; called before every
	/// scene change.
	/// </summary>
	public virtual void resetHandler()
	{
		Reset();
		showAD(false);
		gameControl.reset();
	}

	public virtual void OnButtonTryAgain()
	{
		isPause = true;
		resetHandler();
		PlaySound(0);
		Application.LoadLevel(Application.loadedLevelName);
	}

	public virtual void OnButtonPlay()
	{
		isPause = true;
		if (!RuntimeServices.EqualityOperator(xplayUI, null))
		{
			xplayUI.Release();
		}
		resetHandler();
		PlaySound(0);
		ConstInstance.setLevelIndex(ConstInstance.getNextLevel());
		LevelLoadFade.FadeAndLoadLevel(ConstInstance.mainLevelName[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]], 0.5f);
	}

	public virtual void OnButtonQuit()
	{
		isPause = true;
		if (!RuntimeServices.EqualityOperator(xplayUI, null))
		{
			xplayUI.Release();
		}
		resetHandler();
		PlaySound(1);
		LevelLoadFade.FadeAndLoadLevel("GameLevelSelect", 0.5f);
	}

	/// <summary>
	/// Keeps the scene loaded and sets no pause, hiding results but keeping the ad banner while the
	/// store panel opens.
	/// </summary>
	public virtual void OnButtonBuyBullet(int i)
	{
		Reset();
		PlaySound(0);
		gameStoreHandler.showGameStore(true);
		pageButtons[i].reset(ConstParameter.COLOR_NORMAL);
		showGameResult(false, true);
	}

	public virtual void OnButtonStore()
	{
		isPause = true;
		if (!RuntimeServices.EqualityOperator(xplayUI, null))
		{
			xplayUI.Release();
		}
		resetHandler();
		PlaySound(0);
		ConstInstance.openStorefromGame = true;
		LevelLoadFade.FadeAndLoadLevel("StoreMenu", 0.5f);
	}

	/// <summary>
	/// Rebuilds the keypad grid from scratch. The buy and next cells are registered only as active
	/// when those buttons are usable.
	/// </summary>
	public virtual void InitUI()
	{
		bool flag = true;
		if (!RuntimeServices.EqualityOperator(xplayUI, null))
		{
			xplayUI.Init();
			for (int i = 0; i < buttonTextures.Length; i++)
			{
				// Returns tinted buttons to normal but keeps disabled ones grey, since the grid
				// below reads the grey state.
				if (buttonTextures[i].color != ConstParameter.COLOR_DISABLED)
				{
					buttonTextures[i].color = ConstParameter.COLOR_NORMAL;
				}
			}
			xplayUI.Add(buttonTextures[0].gameObject, 0, 0);
			xplayUI.Add(buttonTextures[1].gameObject, 0, 1);
			xplayUI.Add(buttonTextures[2].gameObject, 0, 2, (!(buttonTextures[2].color == ConstParameter.COLOR_DISABLED)) ? true : false);
			xplayUI.Add(buttonTextures[3].gameObject, 1, 0);
			xplayUI.Add(buttonTextures[4].gameObject, 1, 1, buttonTextures[4].enabled);
			xplayUI.SetObjectMaxKind();
			// Initial focus goes to next when it is shown, else to try again.
			if (buttonTextures[4].enabled == flag)
			{
				xplayUI.SetObjectMaxIndex(1);
				xplayUI.SetShowEffectObject(1, 1);
			}
			else
			{
				xplayUI.SetObjectMaxIndex(0);
				xplayUI.SetShowEffectObject(0, 0);
			}
		}
	}

	public virtual void updateNewGUITexture()
	{
		bool[] gunRemindState = ConstInstance.getGunRemindState();
		if (newGUITextures[0] != null)
		{
			// The new-item badge is shown when any of the first four remind flags is set.
			if (gunRemindState[0] || gunRemindState[1] || gunRemindState[2] || gunRemindState[3])
			{
				newGUITextures[0].enabled = true;
			}
			else
			{
				newGUITextures[0].enabled = false;
			}
		}
		else if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogError("newGUITextures is Empty!");
		}
	}

	public virtual void Main()
	{
	}
}
