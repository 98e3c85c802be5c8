/*
 * Runs the in-game pause menu with three buttons (resume, options, quit) and the ad banner shown
 * alongside it. Input comes from two paths each frame: the optional Xperia Play keyboard highlight
 * (xplayUI/xplayInput) and pointer focus and clicks tested on CustomButton wrappers. Pointer focus
 * moves the keyboard highlight to the same row, so both paths agree on the selected button.
 * showGamePause must run with true before the keyboard path works, since it registers the buttons
 * with xplayUI. Resume and quit hand control back to GameControl; options hides this menu and
 * opens the option page.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Paladin;
using Paladin.GUI;
using Paladin.Util;
[Serializable]
public class GamePauseHandler : MonoBehaviour
						{
	public GUITexture resumeTexture;

	public GUITexture optionTexture;

	public GUITexture quitTexture;

	private CustomButton resumeButton;

	private CustomButton optionButton;

	private CustomButton quitButton;

	public GameObject mainObject;

	private GameControl gameControl;

	public GameObject gameOptionObject;

	private GameOptionHandler gameOptionHandler;

	protected XperiaPlayInput xplayInput;

	protected XperiaPlayUI xplayUI;

	private object adViewer;

	private InputControl playSoundScript;

	public virtual void Awake()
	{
		// Both components are looked up once here, and every later call on gameControl and
		// gameOptionHandler assumes they were found.
		gameControl = ((GameControl)mainObject.GetComponent(typeof(GameControl)));
		gameOptionHandler = ((GameOptionHandler)gameOptionObject.GetComponent(typeof(GameOptionHandler)));
		// Showing and then hiding the option page leaves it inactive once this component has
		// woken.
		gameOptionHandler.showPage(true);
		gameOptionHandler.showPage(false);
		// Each texture is wrapped so Update can test focus and clicks on it through Utility.
		resumeButton = new CustomButton(resumeTexture);
		optionButton = new CustomButton(optionTexture);
		quitButton = new CustomButton(quitTexture);
		// Either object may be null; every use below checks for that first.
		xplayInput = ConstInstance.GetXPlayInputObject();
		xplayUI = ConstInstance.GetXPlayUIObject();
	}

	public virtual void Start()
	{
		// When no InputControl is found under the Player-tagged object, the field stays null and
		// PlaySound then does nothing.
		playSoundScript = (InputControl)GameObject.FindWithTag("Player").GetComponentInChildren(typeof(InputControl));
		if (playSoundScript == null && Debug.isDebugBuild)
		{
			Debug.Log(" InputControl is Empty!!");
		}
	}

	/// <summary>
	/// In this class index 0 is played for navigation, resume and options, and index 1 for quit.
	/// </summary>
	public virtual void PlaySound(int idx)
	{
		if (playSoundScript != null)
		{
			playSoundScript.PlayOtherSound(idx);
		}
	}

	public virtual void showGamePause(bool isShow)
	{
		bool flag = true;
		// The menu hierarchy and the ad banner are always switched on or off together.
		base.gameObject.SetActiveRecursively(isShow);
		showAD(isShow);
		if (isShow == flag && !RuntimeServices.EqualityOperator(xplayUI, null))
		{
			resumeTexture.color = Paladin.Util.ConstParameter.COLOR_NORMAL;
			optionTexture.color = Paladin.Util.ConstParameter.COLOR_NORMAL;
			quitTexture.color = Paladin.Util.ConstParameter.COLOR_NORMAL;
			xplayUI.Init();
			// Rows 0, 1 and 2 of column 0 are resume, option and quit, the same order that Update
			// and its Index checks expect.
			xplayUI.Add(resumeTexture.gameObject, 0, 0);
			xplayUI.Add(optionTexture.gameObject, 0, 1);
			xplayUI.Add(quitTexture.gameObject, 0, 2);
			xplayUI.SetObjectMaxKind();
			xplayUI.SetObjectMaxIndex(0);
			// The highlight starts on the resume row each time the menu opens.
			xplayUI.SetShowEffectObject(0, 0);
		}
	}

	public virtual void showAD(bool isShow)
	{
		// The viewer is created only once, from the first enabled provider in the order AdMob,
		// Adwo, Umeng, DianJin; with none enabled it stays null and the method does nothing.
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
		// The cast below picks the type by the same flag order, so it only matches while the flags
		// keep the values they had when the viewer was created.
		if (!RuntimeServices.EqualityOperator(adViewer, null))
		{
			if (ConstInstance.useAdMob)
			{
				((AdMobViewer)adViewer).setupAds(isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			}
			else if (ConstInstance.useAdwo)
			{
				((AdwoViewer)adViewer).setupAds(isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			}
			else if (ConstInstance.useUmeng)
			{
				((UmengViewer)adViewer).setupAds(isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			}
			else if (ConstInstance.useDianJinOfferBanner)
			{
				((DianJinViewer)adViewer).setupAds(isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
			}
		}
	}

	public virtual void Update()
	{
		// Back closes the menu at once and skips all other input for this frame.
		if (Utility.onBack_check())
		{
			PlaySound(0);
			gameControl.showPauseMenu(false);
			return;
		}
		// Without keyboard input the flag stays true, and it is passed to ShowEffect.
		bool flag = true;
		if (xplayInput != null)
		{
			flag = xplayInput.GetKeyboardState();
		}
		if (!RuntimeServices.EqualityOperator(xplayUI, null))
		{
			xplayUI.ShowEffect(flag);
			// The X button activates whichever row is highlighted.
			if (Utility.onXBtn_check())
			{
				if (xplayUI.Index == 0)
				{
					OnButtonResume();
				}
				else if (xplayUI.Index == 1)
				{
					OnButtonOption();
				}
				else if (xplayUI.Index == 2)
				{
					OnButtonQuit();
				}
			}
			// The else-if lets at most one highlight step happen per frame.
			if (Utility.onUpArrow_check())
			{
				PlaySound(0);
				xplayUI.NextIndexShowEffectObject(false);
			}
			else if (Utility.onDownArrow_check())
			{
				PlaySound(0);
				xplayUI.NextIndexShowEffectObject(true);
			}
		}
		// Because of the else-if chain only the first focused button is handled; focusing it also
		// moves the keyboard highlight to its row.
		if (Utility.onButtonFocused_check(resumeButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED))
		{
			if (!RuntimeServices.EqualityOperator(xplayUI, null) && xplayUI.Index != 0)
			{
				xplayUI.SetShowEffectObject(0, 0);
				xplayUI.OriginalColor = Paladin.Util.ConstParameter.COLOR_NORMAL;
				xplayUI.SetObjectMaxIndex(0);
			}
			if (Utility.onButtonClicked_check(resumeButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				OnButtonResume();
			}
		}
		else if (Utility.onButtonFocused_check(optionButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED))
		{
			if (!RuntimeServices.EqualityOperator(xplayUI, null) && xplayUI.Index != 1)
			{
				xplayUI.SetShowEffectObject(0, 1);
				xplayUI.OriginalColor = Paladin.Util.ConstParameter.COLOR_NORMAL;
				xplayUI.SetObjectMaxIndex(0);
			}
			if (Utility.onButtonClicked_check(optionButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				OnButtonOption();
			}
		}
		else if (Utility.onButtonFocused_check(quitButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED))
		{
			if (!RuntimeServices.EqualityOperator(xplayUI, null) && xplayUI.Index != 2)
			{
				xplayUI.SetShowEffectObject(0, 2);
				xplayUI.OriginalColor = Paladin.Util.ConstParameter.COLOR_NORMAL;
				xplayUI.SetObjectMaxIndex(0);
			}
			if (Utility.onButtonClicked_check(quitButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				OnButtonQuit();
			}
		}
	}

	public virtual void OnButtonQuit()
	{
		// The highlight is released before the menu hides, and the game is then marked as quit
		// before game over starts.
		PlaySound(1);
		if (!RuntimeServices.EqualityOperator(xplayUI, null))
		{
			xplayUI.Release();
		}
		gameControl.showPauseMenu(false);
		gameControl.setQuit();
		// The coroutine is started on gameControl, so it belongs to that object rather than to
		// this menu.
		gameControl.StartCoroutine_Auto(gameControl.setGameOver(true));
	}

	public virtual void OnButtonOption()
	{
		PlaySound(0);
		// Hiding the pause menu also hides the ad; passing this object with GamePage tells the
		// option page which page it returns to.
		showGamePause(false);
		gameOptionHandler.showPage(true);
		gameOptionHandler.setDisplayData(base.gameObject, OptionMode.GamePage);
	}

	public virtual void OnButtonResume()
	{
		// Resume only closes the menu through GameControl.
		PlaySound(0);
		gameControl.showPauseMenu(false);
	}

	public virtual void Main()
	{
	}
}
