using UnityEngine;
using Paladin.GUI;
using Paladin.Util;

// The main menu's buttons and the pages they open, in the "MainMenuButton" scene.
// buttonTextures are laid out by MMH_UI; a button this build holds no target for stays null.
public class MainMenuHandler : MonoBehaviour
{
	public GUITexture[] buttonTextures = new GUITexture[12];
	public GUITexture aboutButtonTexture;
	public GameAboutHandler aboutPage;
	public GameCenterHandler gameCenterPage;
	public GameWebHandler webPage;
	public GameOptionHandler optionPage;
	// The remove-ads dialog (IAPHandler) is made anew each time: it destroys itself when it closes.
	public GameObject removeAdsPagePrefab;
	// The first-buy pack (FENC builds; it removes itself in the others).
	public FirstBuyHandler firstBuyPage;
	// ko_KR: the game server's panel, and the ranking, gift box and VIP code entries (serverButtonTextures 0, 1, 2).
	public ConnectionPage connectionPage;
	public GUITexture[] serverButtonTextures = new GUITexture[3];
	public float fadeTime = 0.5f;

	private CustomButton[] menuButtons;
	private CustomButton aboutButton;
	private CustomButton[] serverButtons;
	private AudioDynamicObject playSoundScript;
	private AudioSource myAudioSource;
	private bool isPause = false;
	// The Xperia PLAY pad's focus order (the arrows move it, X presses the button); About comes last.
	private static MMH_UI[] xplayOrder = { MMH_UI.Play, MMH_UI.Option, MMH_UI.HelpPage, MMH_UI.Link, MMH_UI.MoreCash, MMH_UI.GameCenter, MMH_UI.RemoveAD, MMH_UI.Quit };
	private XperiaPlayUI xplayUI;

	public void Awake()
	{
		menuButtons = new CustomButton[buttonTextures.Length];
		for (int i = 0; i < menuButtons.Length; i++)
			if (buttonTextures[i] != null)
				menuButtons[i] = new CustomButton(buttonTextures[i]);
		if (aboutButtonTexture != null)
			aboutButton = new CustomButton(aboutButtonTexture);
		serverButtons = new CustomButton[serverButtonTextures.Length];
		for (int i = 0; i < serverButtons.Length; i++)
			if (serverButtonTextures[i] != null)
				serverButtons[i] = new CustomButton(serverButtonTextures[i]);
		playSoundScript = GetComponent(typeof(AudioDynamicObject)) as AudioDynamicObject;
		// The remove-ads dialog buys through Google IAB; the product store needs the IAP store.
		if (!ConstInstance.useAndroidIAB)
			hideButton(MMH_UI.RemoveAD);
		if (!ConstInstance.useIAPStore)
			hideButton(MMH_UI.MoreCash);
	}

	private void hideButton(MMH_UI button)
	{
		GUITexture texture = buttonTextures[(int)button];
		if (texture != null)
			texture.gameObject.SetActiveRecursively(false);
	}

	public void Start()
	{
		setPurchaseWork();
		initXPlayUI();
		if (firstBuyPage)
		{
			setPause(true);
			firstBuyPage.showPage(true);
		}
		// Once a visit from the level select (which clears hasConnectBBS): log in and fetch the player's record,
		// gifts and popup; the menu waits while a new player registers. On the other returns: the gift mark.
		if (connectionPage)
		{
			if (!ConstInstance.hasConnectBBS)
			{
				ConstInstance.hasConnectBBS = true;
				if (connectionPage.setLoginConnectStat(ConstInstance.getUserInfoData().id))
					setPause(true);
			}
			else
				connectionPage.setGiftCountConnectStat();
		}
	}

	public void Update()
	{
		if (isPause)
			return;
		if (Utility.onBack_check())
		{
			OnButton(MMH_UI.Quit);
			return;
		}
		if (xplayUI != null)
		{
			xplayUI.ShowEffect(true);
			if (Utility.onXBtn_check())
			{
				if (xplayUI.Index < xplayOrder.Length)
					OnButton(xplayOrder[xplayUI.Index]);
				else
					openAboutPage();
				return;
			}
			if (Utility.onUpArrow_check() || Utility.onLeftArrow_check())
				xplayUI.NextIndexShowEffectObject(false);
			else if (Utility.onDownArrow_check() || Utility.onRightArrow_check())
				xplayUI.NextIndexShowEffectObject(true);
		}
		for (int i = 0; i < menuButtons.Length; i++)
		{
			if (Utility.onButtonFocused_check(menuButtons[i], ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
			{
				if (Utility.onButtonClicked_check(menuButtons[i], ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
				{
					menuButtons[i].reset(ConstParameter.COLOR_NORMAL);
					OnButton((MMH_UI)i);
				}
				return;
			}
		}
		if (Utility.onButtonFocused_check(aboutButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
		{
			if (Utility.onButtonClicked_check(aboutButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
			{
				aboutButton.reset(ConstParameter.COLOR_NORMAL);
				openAboutPage();
			}
		}
		for (int i = 0; i < serverButtons.Length; i++)
		{
			if (Utility.onButtonFocused_check(serverButtons[i], ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)
				&& Utility.onButtonClicked_check(serverButtons[i], ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
			{
				serverButtons[i].reset(ConstParameter.COLOR_NORMAL);
				OnServerButton(i);
				return;
			}
		}
	}

	// The ranking and the gift box wait for the server (goLeaderBoardScene, goGiftReceiveScene); the VIP code page asks it itself.
	public void OnServerButton(int idx)
	{
		PlaySound((int)MM_SOUND_LIST.Button);
		if (idx == 2)
		{
			LevelLoadFade.FadeAndLoadLevel(LevelLoadFade.GetSceneVersion("VIPRK"), fadeTime);
			return;
		}
		setPause(true);
		if (idx == 0)
			connectionPage.setRankConnectStat();
		else
			connectionPage.setGiftConnectStat();
	}

	private void openAboutPage()
	{
		PlaySound((int)MM_SOUND_LIST.Button);
		setPause(true);
		aboutPage.setDisplayData(gameObject);
		aboutPage.showPage(true);
	}

	// The pages use the pad's focus list too: the menu lists its shown buttons again whenever it is live again.
	private void initXPlayUI()
	{
		xplayUI = ConstInstance.GetXPlayUIObject();
		if (xplayUI == null)
			return;
		xplayUI.Init();
		for (int i = 0; i < xplayOrder.Length; i++)
		{
			GUITexture texture = buttonTextures[(int)xplayOrder[i]];
			xplayUI.Add(texture != null ? texture.gameObject : null, 0, i, texture != null && texture.gameObject.activeSelf);
		}
		xplayUI.Add(aboutButtonTexture != null ? aboutButtonTexture.gameObject : null, 0, xplayOrder.Length, aboutButtonTexture != null);
		xplayUI.SetObjectMaxKind();
		xplayUI.SetObjectMaxIndex(0);
		xplayUI.SetShowEffectObject(0, 0);
	}

	public void OnButton(MMH_UI button)
	{
		switch (button)
		{
		case MMH_UI.Play:
			PlaySound((int)MM_SOUND_LIST.Button);
			LevelLoadFade.FadeAndLoadLevel("GameLevelSelect", fadeTime);
			break;
		case MMH_UI.HelpPage:
			PlaySound((int)MM_SOUND_LIST.Button);
			Application.LoadLevel(LevelLoadFade.GetSceneVersion("MainMenuHelp"));
			break;
		case MMH_UI.GameCenter:
			PlaySound((int)MM_SOUND_LIST.Button);
			setPause(true);
			gameCenterPage.setDisplayData(gameObject);
			gameCenterPage.showPage(true);
			break;
		case MMH_UI.Link:
			PlaySound((int)MM_SOUND_LIST.Button);
			setPause(true);
			webPage.setDisplayData(gameObject);
			webPage.showPage(true);
			break;
		case MMH_UI.Option:
			PlaySound((int)MM_SOUND_LIST.Button);
			setPause(true);
			optionPage.showPage(true);
			optionPage.setDisplayData(gameObject, OptionMode.MainPage);
			break;
		case MMH_UI.RemoveAD:
			PlaySound((int)MM_SOUND_LIST.Button);
			setPause(true);
			IAPHandler removeAdsPage = (Instantiate(removeAdsPagePrefab) as GameObject).GetComponent(typeof(IAPHandler)) as IAPHandler;
			removeAdsPage.setDisplayData(gameObject);
			removeAdsPage.showPage(true);
			break;
		case MMH_UI.MoreCash:
			PlaySound((int)MM_SOUND_LIST.Button);
			ConstInstance.iapDefaultIdx = IAPData.Item_Idx_Gold1;
			LevelLoadFade.FadeAndLoadLevel("ProductStore", fadeTime);
			break;
		case MMH_UI.Quit:
			PlaySound((int)MM_SOUND_LIST.Back);
			Application.Quit();
			break;
		}
	}

	// idx: MM_SOUND_LIST
	public void PlaySound(int idx)
	{
		if (playSoundScript == null)
			return;
		if (myAudioSource == null)
			myAudioSource = playSoundScript.PlaySound(idx);
		else
			playSoundScript.PlaySound(myAudioSource, idx);
	}

	public bool getPause()
	{
		return isPause;
	}

	public void setPause(bool pause)
	{
		isPause = pause;
		if (!pause)
			initXPlayUI();
	}

	public void setPause(bool pause, bool playBackSound)
	{
		if (playBackSound)
			PlaySound((int)MM_SOUND_LIST.Back);
		setPause(pause);
	}

	// The "new gift" mark: the child GUITexture named "GiftNew" (ko_KR builds).
	public void enabledGiftNew(bool is_enable)
	{
		Transform giftNew = transform.Find("GiftNew");
		if (giftNew != null && giftNew.guiTexture != null)
			giftNew.guiTexture.enabled = is_enable;
	}

	// Called by the ConnectionPage once the weekly ranking arrived.
	public void goLeaderBoardScene()
	{
		LevelLoadFade.FadeAndLoadLevel(LevelLoadFade.GetSceneVersion("LeaderBoard"), fadeTime);
	}

	// Called by the ConnectionPage once the gift list arrived.
	public void goGiftReceiveScene()
	{
		LevelLoadFade.FadeAndLoadLevel(LevelLoadFade.GetSceneVersion("GiftReceive"), fadeTime);
	}

	// The remove-ads item is bought (IAPData has stopped the banners): no button to buy it again.
	public void doAdsRemove()
	{
		hideButton(MMH_UI.RemoveAD);
	}

	// After a purchase: what the items bought change on the menu.
	public void setPurchaseWork()
	{
		if (IAPData.instance.getItemStatus(IAPData.Item_Idx_RemoveAds))
			doAdsRemove();
	}

	public void AuthenticateGameCenter()
	{
		if (!Social.localUser.authenticated)
			Social.localUser.Authenticate(delegate(bool success) {
				if (Debug.isDebugBuild)
					Debug.Log("Game Center sign-in: " + success);
			});
	}

	public void ShowGameCenterLeaderboards()
	{
		if (Social.localUser.authenticated)
			Social.ShowLeaderboardUI();
		else
			AuthenticateGameCenter();
	}

	public void ShowGameCenterAchievements()
	{
		if (Social.localUser.authenticated)
			Social.ShowAchievementsUI();
		else
			AuthenticateGameCenter();
	}
}
