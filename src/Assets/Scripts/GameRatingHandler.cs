/*
 * Shows a two-button rating prompt where index 0 declines and index 1 accepts, then returns to the
 * page that opened it. setDisplayData hides the calling page and remembers it, and showPage
 * registers the buttons for keyboard navigation. Update reads the keyboard highlight and pointer
 * focus and starts the OnButtonClick coroutine. That coroutine saves the rating state, may add
 * money, opens the link on accept, then reshows the remembered page. isOpenURL blocks all input
 * after a choice until setDisplayData runs again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using Paladin;
using Paladin.GUI;
using Paladin.Util;
[Serializable]
public class GameRatingHandler : MonoBehaviour
						{
	public GUITexture[] buttonTextures = new GUITexture[2];

	private CustomButton[] pageButtons;

	protected XperiaPlayInput xplayInput;

	protected XperiaPlayUI xplayUI;

	private bool isOpenURL;

	public GUITexture bgGUI;

	public Texture2D ratingRewardBG;

	private OptionMode prePageOption;

	private object prePageHandler;

	public virtual void Awake()
	{
		// Button i wraps texture i, so the indices used in Update and showPage match the textures.
		pageButtons = new CustomButton[buttonTextures.Length];
		for (int i = 0; i < pageButtons.Length; i++)
		{
			pageButtons[i] = new CustomButton(buttonTextures[i]);
		}
		xplayInput = ConstInstance.GetXPlayInputObject();
		xplayUI = ConstInstance.GetXPlayUIObject();
	}

	public virtual void Start()
	{
		// The reward background is used only when rating rewards are on and a reward is available.
		if (!ConstInstance.isNoRatingReward && ConstInstance.getRatingReward())
		{
			bgGUI.texture = ratingRewardBG;
		}
	}

	public virtual void setDisplayData(GameObject gameObject, OptionMode mode)
	{
		// Only GamePage and MainPage store a handler; for any other mode prePageHandler keeps its
		// old value.
		prePageOption = mode;
		switch (prePageOption)
		{
		case OptionMode.GamePage:
			prePageHandler = (GameResultHandler)gameObject.GetComponent(typeof(GameResultHandler));
			((GameResultHandler)prePageHandler).showGameResult(false, true);
			break;
		case OptionMode.MainPage:
			prePageHandler = (GameWebHandler)gameObject.GetComponent(typeof(GameWebHandler));
			((GameWebHandler)prePageHandler).showPage(false);
			break;
		}
		// Clearing the flag here re-enables input, so this must run before each showing after an
		// earlier choice.
		isOpenURL = false;
	}

	public virtual void showPage(bool isShow)
	{
		bool flag = true;
		base.gameObject.SetActiveRecursively(isShow);
		if (isShow == flag && !RuntimeServices.EqualityOperator(xplayUI, null))
		{
			xplayUI.Init();
			// Row 0 is the decline button and row 1 the accept button, as the Index checks in
			// Update expect.
			xplayUI.Add(buttonTextures[0].gameObject, 0, 0);
			xplayUI.Add(buttonTextures[1].gameObject, 0, 1);
			xplayUI.SetObjectMaxKind();
			xplayUI.SetObjectMaxIndex(0);
			xplayUI.SetShowEffectObject(0, 0);
		}
	}

	public virtual void Update()
	{
		// Once a choice has started, or when Back is pressed, all input for the frame is ignored
		// and the page stays open.
		if (isOpenURL || Utility.onBack_check())
		{
			return;
		}
		bool flag = true;
		if (xplayInput != null)
		{
			flag = xplayInput.GetKeyboardState();
		}
		if (!RuntimeServices.EqualityOperator(xplayUI, null))
		{
			xplayUI.ShowEffect(flag);
			if (Utility.onXBtn_check())
			{
				if (xplayUI.Index == 0)
				{
					StartCoroutine_Auto(OnButtonClick(false));
				}
				else if (xplayUI.Index == 1)
				{
					StartCoroutine_Auto(OnButtonClick(true));
				}
			}
			// Left and right move the highlight like up and down.
			if (Utility.onUpArrow_check() || Utility.onLeftArrow_check())
			{
				xplayUI.NextIndexShowEffectObject(false);
			}
			else if (Utility.onDownArrow_check() || Utility.onRightArrow_check())
			{
				xplayUI.NextIndexShowEffectObject(true);
			}
		}
		// Only the first focused button is handled; the break stops the loop after it.
		for (int i = 0; i < pageButtons.Length; i++)
		{
			if (!Utility.onButtonFocused_check(pageButtons[i], Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED))
			{
				continue;
			}
			if (!RuntimeServices.EqualityOperator(xplayUI, null) && xplayUI.Index != i)
			{
				xplayUI.SetShowEffectObject(0, i);
				xplayUI.OriginalColor = Paladin.Util.ConstParameter.COLOR_NORMAL;
				xplayUI.SetObjectMaxIndex(0);
			}
			if (Utility.onButtonClicked_check(pageButtons[i], false, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				switch (i)
				{
				case 0:
					StartCoroutine_Auto(OnButtonClick(false));
					break;
				case 1:
					StartCoroutine_Auto(OnButtonClick(true));
					break;
				}
			}
			break;
		}
	}

	public virtual IEnumerator OnButtonClick(bool isOK)
	{
		// The dictionary exists only when Flurry is on, and its reuse further down sits under the
		// same check.
		Dictionary<string, string> parameters = default(Dictionary<string, string>);

		if (ConstInstance.useFlurry)
		{
			parameters = new Dictionary<string, string>();
			parameters.Add("Select", (!isOK) ? "Cancel" : "OK");
			FlurryAndroid.logEvent("Rating", parameters);
		}
		isOpenURL = true;
		// The rating is marked done and saved whichever button was chosen.
		ConstInstance.hasRatingBonus = 1;
		ConstInstance.storeData(StoreDataType.Rating, true);
		// Accepting with a reward available adds 10000 to the player's money before the file is
		// written.
		if (isOK && !ConstInstance.isNoRatingReward && ConstInstance.getRatingReward())
		{
			ConstInstance.updatePlayerMoney(10000);
		}
		ConstInstance.writeFile();
		if (isOK)
		{
			if (ConstInstance.useFlurry)
			{
				parameters.Clear();
				Debug.Log("ConstInstance.webURL[3]:" + ConstInstance.webURL[3]);
				parameters.Add("Website", ConstInstance.webURL[3]);
				FlurryAndroid.logEvent("MyLinks", parameters);
			}
			Application.OpenURL(ConstInstance.webURL[3]);
			// Yielding a plain value waits one frame after the link opens before the page is
			// restored.
			yield return 5;
		}
		if (!RuntimeServices.EqualityOperator(xplayUI, null))
		{
			xplayUI.Release();
		}
		showPage(false);
		// The remembered page is reshown; for GamePage the rating popup flag is also cleared.
		switch (prePageOption)
		{
		case OptionMode.GamePage:
			((GameResultHandler)prePageHandler).PlaySound(0);
			((GameResultHandler)prePageHandler).showGameResult(true, true);
			((GameResultHandler)prePageHandler).isShowRatingPop = false;
			break;
		case OptionMode.MainPage:
			((GameWebHandler)prePageHandler).PlaySound(0);
			((GameWebHandler)prePageHandler).showPage(true);
			break;
		}
	}

	public virtual void Main()
	{
	}
}
