/*
 * Runs a store screen that finds its three item sheets, sets up back, next and optional store
 * buttons, and turns both pointer clicks and directional key or pad input into focus moves and
 * actions. Awake fills in any missing sheet references and decides whether the store button and
 * the ask page exist, and Start builds the buttons and shows ads. Update calls InitUI once, which
 * registers the screen's objects with xplayUI under kinds 0 to 4 (next, buy-gun, tabs, sub-button,
 * back), then moves focus with the arrows and acts on the X button. Each way out releases xplayUI
 * and, except for the offer-wall branches, hides ads before a fading level load. setPause and
 * lockKey limit what Update does.
 */
using System;
using System.Collections;
using UnityEngine;
using Paladin;
using Paladin.GUI;
using Paladin.Util;

[Serializable]
public class StoreMain : MonoBehaviour
{
	public GUITexture backTexture;
	/// <summary>
	/// Scene name that OnButtonReturn fades to.
	/// </summary>
	public string backlevelName;
	private Paladin.GUI.CustomButton backButton;
	public GUITexture nextTexture;
	public GUIText nextButtonText;
	private Paladin.GUI.CustomButton nextButton;
	public GUITexture storeTexture;
	private Paladin.GUI.CustomButton storeButton;
	/// <summary>
	/// While true, Update only refreshes the focus highlight and ignores every button and key
	/// action; set by lockKey and cleared by unlockKey.
	/// </summary>
	private bool isKeyLock;
	private AudioDynamicObject playSoundScript;
	/// <summary>
	/// Filled by the first PlaySound call and reused afterwards, so later sounds go through the
	/// same source.
	/// </summary>
	private AudioSource myAudioSource;
	public StoreItemSelect pSheetRight;
	public MainItemInfo pSheetLeft;
	public SubItemInfo pSheetButtom;
	protected XperiaPlayInput xplayInput;
	protected XperiaPlayUI xplayUI;
	protected Boolean isInitUI;
	/// <summary>
	/// While true, Update returns at once; set through setPause, for example when the ask page
	/// opens.
	/// </summary>
	private bool isPause;
	public IapAskPage iapAskPageScript;
	/// <summary>
	/// Holds the banner viewer, while adViewer2 holds the offer-wall viewer; both are typed as
	/// object and cast back with the same ConstInstance flags that chose their type.
	/// </summary>
	private object adViewer;
	private object adViewer2;

	public StoreMain() 
	{
	}

	/// <summary>
	/// Creates the viewers on the first call only, taking the first enabled flag in the chain;
	/// Umeng may also add a DianJin offer wall. Later calls only show or hide the banner.
	/// </summary>
	public virtual void showAD(bool isShow)
	{
		if(adViewer == null)
		{
			if(ConstInstance.useAdMob)
				adViewer = new AdMobViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal,false);
			else if(ConstInstance.useAdwo)
				adViewer = new AdwoViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal,false);
			else if(ConstInstance.useUmeng)
			{
				adViewer = new UmengViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal,false);
				if(ConstInstance.useDianJinOfferWall)
					adViewer2 = new DianJinViewer();
			}
			else if(ConstInstance.useDianJinOfferBanner)
			{
				adViewer = new DianJinViewer();
			}
			else if(!ConstInstance.useDianJinOfferBanner && ConstInstance.useDianJinOfferWall)
			{
				adViewer2 = new DianJinViewer();
			}
			else if(ConstInstance.useYijifenOfferWall)
				adViewer2 = new YijifenViewer();
			else if(ConstInstance.useTNKOfferWall)
				adViewer2 = new TNKViewer();
		}
		// Uses the same flag order as creation, so the cast matches the type built above;
		// offer-wall viewers in adViewer2 are never passed to setupAds.
		if(adViewer != null)
		{
			if(ConstInstance.useAdMob)
				(adViewer as AdMobViewer).setupAds(isShow,49,ConstInstance.showAdMobDebug);
			else if(ConstInstance.useAdwo)
				(adViewer as AdwoViewer).setupAds(isShow,49,ConstInstance.showAdMobDebug);
			else if(ConstInstance.useUmeng)
				(adViewer as UmengViewer).setupAds(isShow,49,ConstInstance.showAdMobDebug);
			else if(ConstInstance.useDianJinOfferBanner)
				(adViewer as DianJinViewer).setupAds(isShow,49,ConstInstance.showAdMobDebug);
		}		
	}

	public virtual void Awake()
	{
		// Sheets whose inspector field is empty are looked up by object name and component name.
		ConstInstance.setAllNewGunRemindData();
		GameObject gomain = null;
		if(pSheetRight == null)
		{
			if(Debug.isDebugBuild)
				Debug.LogWarning("pSheetRight is Empty!");
			gomain = GameObject.Find("Sheet_Right");
			pSheetRight = gomain.GetComponent("StoreItemSelect") as StoreItemSelect;
		}
		if(pSheetLeft == null)
		{
			if(Debug.isDebugBuild)
				Debug.LogWarning("pSheetLeft is Empty!");
			gomain = GameObject.Find("Sheet_Left");
			pSheetLeft = gomain.GetComponent("MainItemInfo") as MainItemInfo;
		}
		if(pSheetButtom == null)
		{
			if(Debug.isDebugBuild)
				Debug.LogWarning("pSheetButtom is Empty!");
			gomain = GameObject.Find("Sheet_Buttom");
			pSheetButtom = gomain.GetComponent("SubItemInfo") as SubItemInfo;
		}
		xplayInput = ConstInstance.GetXPlayInputObject();
		xplayUI = ConstInstance.GetXPlayUIObject();
		isInitUI = false;
		// With the Xperia UI object, the buy texture is forced active and the arrow hints follow
		// the keyboard state, which defaults to true when there is no input object.
		if(xplayUI != null)
		{
			gomain = pSheetLeft.BuyTexture.gameObject;
			gomain.SetActiveRecursively(true);
			bool isKeyboard = true;
			if(xplayInput != null)
				isKeyboard = xplayInput.GetKeyboardState();
			pSheetLeft.OpenArrowTextures(isKeyboard);
		}
		// The store button exists only when at least one offer wall, TapJoy or the IAP store is
		// enabled; otherwise its texture and colour animation are turned off.
		if(ConstInstance.useTapJoy || ConstInstance.useDianJinOfferWall || ConstInstance.useYijifenOfferWall || ConstInstance.useTNKOfferWall || ConstInstance.useIAPStore)
			storeButton = new Paladin.GUI.CustomButton(storeTexture);
		storeTexture.gameObject.active = ConstInstance.useTapJoy || ConstInstance.useDianJinOfferWall || ConstInstance.useYijifenOfferWall || ConstInstance.useTNKOfferWall || ConstInstance.useIAPStore;
		ColorAutoChange colorScript = storeTexture.gameObject.GetComponent(typeof(ColorAutoChange)) as ColorAutoChange;
		if(colorScript != null)
			colorScript.enabled = ConstInstance.useTapJoy || ConstInstance.useDianJinOfferWall || ConstInstance.useYijifenOfferWall || ConstInstance.useTNKOfferWall || ConstInstance.useIAPStore;		
		// Korean builds keep the ask page hidden for openIapAskPage; other builds destroy it,
		// which is why openIapAskPage checks both the locale and the reference.
		if(ConstInstance.buildLocal == Local.ko_KR)
			iapAskPageScript.gameObject.SetActiveRecursively(false);
		else if(iapAskPageScript)
			DestroyObject(iapAskPageScript.gameObject);
	}
	
	public virtual void Start()
	{
		backButton = new Paladin.GUI.CustomButton(backTexture);
		nextButton = new Paladin.GUI.CustomButton(nextTexture);
		// From the menu the current level is shown; when opened from a game, the next level is
		// shown unless getNextLevel returns a zero vector, in which case the current level is
		// shown.
		nextButtonText.text = !ConstInstance.openStorefromGame ? ConstInstance.getCurrentLevelString() : (ConstInstance.getNextLevel() == Vector2.zero ? ConstInstance.getCurrentLevelString() : ConstInstance.getNextLevelString());
		playSoundScript = this.GetComponent("AudioDynamicObject") as AudioDynamicObject;
		showAD(true);
	}
	
	public virtual void PlaySound(int idx)
	{
		if(playSoundScript != null)
		{
			// Keeps one audio source so that repeated clicks reuse it instead of starting a new
			// one each time.
			if(myAudioSource == null)
				myAudioSource = playSoundScript.PlaySound(idx);
			else
				playSoundScript.PlaySound(myAudioSource,idx);
		}
	}
	
	public virtual void Update()
	{
		if(isPause)
			return;
		// InitUI sets isInitUI only when xplayUI exists, so without it the call runs again each
		// frame and does nothing.
		if(!isInitUI)
			InitUI();
		bool isKeyboard = true;
		if(isKeyLock)
		{
			if(xplayInput != null)
				isKeyboard = xplayInput.GetKeyboardState();
			if(xplayUI != null)
			{
				xplayUI.ShowEffect(isKeyboard);
				pSheetLeft.OpenArrowTextures(isKeyboard);
			}
		}
		else
		{
			// The back check runs before pad handling, so a back press returns even in the same
			// frame as other input.
			if(Utility.onBack_check())
				OnButtonReturn();
			if(xplayInput != null)
				isKeyboard = xplayInput.GetKeyboardState();
			if(xplayUI != null)
			{
				xplayUI.ShowEffect(isKeyboard);
				pSheetLeft.OpenArrowTextures(isKeyboard);
				// X acts on the focused kind: 0 plays, 1 buys the gun, 2 does nothing, 3 starts
				// the bullet purchase coroutine, and any other kind (4, back) returns.
				if(Utility.onXBtn_check())
				{
					if(xplayUI.Kind == 0)
						OnButtonPlay();
					else if(xplayUI.Kind == 1)
						pSheetLeft.OnButtonBuyGun();
					else if(xplayUI.Kind == 2)
					{
					}
					else if(xplayUI.Kind == 3)
						pSheetButtom.StartCoroutine_Auto(pSheetButtom.OnButtonBuyBullet());
					else
						OnButtonReturn();
				}
				bool playsound = true;
				// Up moves 1 to 0, 2 to 1 and 3 to 2; from 0 or 4 it goes to 3 if the sub-button
				// is enabled, else to 2. SetBuyButtonUIEnable runs first so that CheckObjectEnable
				// sees the current state.
				if(Utility.onUpArrow_check())
				{
					PlaySound(0);
					if(xplayUI.Kind == 4)
					{
						SetBuyButtonUIEnable();
						if(xplayUI.CheckObjectEnable(3,0))
						{
							xplayUI.Kind = 3;
							xplayUI.Index = 0;
						}
						else
						{
							xplayUI.Kind = 2;
							xplayUI.Index = 0;
						}
					}
					else if(xplayUI.Kind == 0)
					{
						SetBuyButtonUIEnable();
						if(xplayUI.CheckObjectEnable(3,0))
						{
							xplayUI.Kind = 3;
							xplayUI.Index = 0;
						}
						else
						{
							xplayUI.Kind = 2;
							xplayUI.Index = 0;
						}
					}
					else if(xplayUI.Kind == 1)
					{
						xplayUI.Kind = 0;
						xplayUI.Index = 0;
					}
					else if(xplayUI.Kind == 2)
					{
						xplayUI.Kind = 1;
						xplayUI.Index = 0;
					}
					else if(xplayUI.Kind == 3)
					{
						xplayUI.Kind = 2;
						xplayUI.Index = 0;
					}
					if(playsound == true)
						UINext(xplayUI.Kind,xplayUI.Index);
				}
				else if(Utility.onDownArrow_check())
				{
					PlaySound(0);
					if(xplayUI.Kind == 0)
					{
						xplayUI.Kind = 1;
						xplayUI.Index = 0;
					}
					else if(xplayUI.Kind == 4)
					{
						xplayUI.Kind = 1;
						xplayUI.Index = 0;
					}
					else if(xplayUI.Kind == 1)
					{
						xplayUI.Kind = 2;
						xplayUI.Index = 0;
					}
					else if(xplayUI.Kind == 2)
					{
						SetBuyButtonUIEnable();
						if(xplayUI.CheckObjectEnable(3,0))
						{
							xplayUI.Kind = 3;
							xplayUI.Index = 0;
						}
						else
						{
							xplayUI.Kind = 0;
							xplayUI.Index = 0;
						}
					}
					else if(xplayUI.Kind == 3)
					{
						xplayUI.Kind = 0;
						xplayUI.Index = 0;
					}
					if(playsound == true)
						UINext(xplayUI.Kind,xplayUI.Index);
				}
				playsound = true;
				// Left and right swap focus between next (0) and back (4). On 1 they step through
				// right-sheet items, on 2 they change and select the tab, and on 3 they do
				// nothing; these cases clear playsound because their own calls handle the sound
				// and highlight.
				if(Utility.onLeftArrow_check())
				{
					if(xplayUI.Kind == 0)
					{
						PlaySound(0);
						xplayUI.Kind = 4;
						xplayUI.Index = 0;
					}
					else if(xplayUI.Kind == 4)
					{
						PlaySound(0);
						xplayUI.Kind = 0;
						xplayUI.Index = 0;
					}
					else if(xplayUI.Kind == 1)
					{
						NextSheetRightItem(false);
						playsound = false;
					}
					else if(xplayUI.Kind == 2)
					{
						xplayUI.NextIndexShowEffectObject(false);
						playsound = false;
						pSheetLeft.OnBuutonTabSelect(xplayUI.Index);
						xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
					}
					else if(xplayUI.Kind == 3)
						playsound = false;
					if(playsound == true)
						UINext(xplayUI.Kind,xplayUI.Index);
				}
				else if(Utility.onRightArrow_check())
				{
					if(xplayUI.Kind == 0)
					{
						PlaySound(0);
						xplayUI.Kind = 4;
						xplayUI.Index = 0;
					}
					else if(xplayUI.Kind == 4)
					{
						PlaySound(0);
						xplayUI.Kind = 0;
						xplayUI.Index = 0;
					}
					else if(xplayUI.Kind == 1)
					{
						NextSheetRightItem(true);
						playsound = false;
					}
					else if(xplayUI.Kind == 2)
					{
						xplayUI.NextIndexShowEffectObject(true);
						playsound = false;
						pSheetLeft.OnBuutonTabSelect(xplayUI.Index);
						xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
					}
					else if(xplayUI.Kind == 3)
						playsound = false;
					if(playsound == true)
						UINext(xplayUI.Kind,xplayUI.Index);
				}
			}
			// Pointer focus moves the pad highlight to the pointed button; the else-if chain
			// handles at most one of the three buttons per frame.
			if(Utility.onButtonFocused_check(backButton,ConstParameter.COLOR_NORMAL,ConstParameter.COLOR_FOCUSED))
			{				
				if(xplayUI != null)
					if(xplayUI.Index != 0 || xplayUI.Kind != 4)
					{
						xplayUI.SetShowEffectObject(4,0);
						xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
						xplayUI.SetObjectMaxIndex(4);
					}
				if(Utility.onButtonClicked_check(backButton,ConstParameter.COLOR_FOCUSED,ConstParameter.COLOR_CLICKED))
					OnButtonReturn();
			}
			else if(Utility.onButtonFocused_check(nextButton,ConstParameter.COLOR_NORMAL,ConstParameter.COLOR_FOCUSED))
			{
				if(xplayUI != null)
					if(xplayUI.Index != 0 || xplayUI.Kind != 0)
					{
						xplayUI.SetShowEffectObject(0,0);
						xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
						xplayUI.SetObjectMaxIndex(0);
					}
				if(Utility.onButtonClicked_check(nextButton,ConstParameter.COLOR_FOCUSED,ConstParameter.COLOR_CLICKED))
					OnButtonPlay();
			}
			else if(Utility.onButtonFocused_check(storeButton,ConstParameter.COLOR_NORMAL,ConstParameter.COLOR_FOCUSED))
			{
				if(Utility.onButtonClicked_check(storeButton,ConstParameter.COLOR_FOCUSED,ConstParameter.COLOR_CLICKED))
					StartCoroutine_Auto(OnButtonStore());
			}
		}
	}
	
	public virtual void lockKey()
	{
		isKeyLock = true;
	}
	
	public virtual void unlockKey()
	{
		isKeyLock = false;
	}
	
	public virtual void setPause(bool pause)
	{
		// Pause is passed on to the left sheet so that it stops together with this screen.
		isPause = pause;
		if(pSheetLeft)
			pSheetLeft.setPause(pause);
	}

	public virtual void openIapAskPage(int item_kind,int item_idx)
	{
		// Defaults to the gun ask page.
		openIapAskPage(item_kind,item_idx,true);
	}
	
	public virtual void openIapAskPage(int item_kind,int item_idx,bool buy_gun)
	{
		// Works only in Korean builds, where the page was kept in Awake; the screen pauses only
		// when the check call returns true.
		if(ConstInstance.buildLocal == Local.ko_KR && iapAskPageScript)
		{
			if(buy_gun)
			{
				if(iapAskPageScript.checkOutAskPage(item_kind,item_idx))
					setPause(true);
			}
			else
			{
				if(iapAskPageScript.checkOutBulletAskPage(item_kind,item_idx))
					setPause(true);
			}
		}
	}
	
	public virtual void InitUI()
	{
		if(xplayUI != null)
		{
			// Kinds are assigned here and used by every navigation branch in Update: tab i gets
			// kind 2, index i, and the other objects get index 0.
			xplayUI.Init();
			xplayUI.Add(nextTexture.gameObject,0,0);
			int i = 0;
			GameObject gomain = null;
			gomain = pSheetLeft.BuyTexture.gameObject;
			xplayUI.Add(gomain,1,0,false);
			for(i = 0;i<pSheetLeft.TapTextures.Length;i++)
			{
				gomain = pSheetLeft.TapTextures[i].gameObject;
				xplayUI.Add(gomain,2,0+i);
			}
			gomain = pSheetButtom.subButtonTexture.gameObject;
			xplayUI.Add(gomain,3,0,false);
			
			xplayUI.Add(backTexture.gameObject,4,0);
			// Focus starts on the next button, kind 0.
			xplayUI.SetObjectMaxKind();
			xplayUI.SetObjectMaxIndex(0);
			xplayUI.SetShowEffectObject(0,xplayUI.Index);
			isInitUI = true;
		}
	}
	
	public virtual void UINext(int kind_,int idx_)
	{
		if(xplayUI != null)
		{
			// For tabs the highlight follows the right sheet's current tab rather than idx_, so
			// moving focus onto kind 2 lands on the tab that is shown.
			if(kind_ == 2)
				xplayUI.SetShowEffectObject(kind_,pSheetRight.getTabIndex());
			else
				xplayUI.SetShowEffectObject(kind_,idx_);
			xplayUI.SetObjectMaxIndex(kind_);
		}
	}
	
	public virtual void SetBuyButtonUIEnable()
	{
		bool isEnabled = true;
		if(xplayUI != null)
		{
			GameObject gomain = null;
			gomain = pSheetLeft.BuyTexture.gameObject;
			// An entry counts as enabled only when its object is active and its GUITexture is
			// enabled; Up and Down then skip kind 3 when it is not.
			xplayUI.ChangeObjectEnable(1,0,gomain.active == isEnabled && gomain.guiTexture.enabled == isEnabled);
			gomain = pSheetButtom.subButtonTexture.gameObject;
			xplayUI.ChangeObjectEnable(3,0,gomain.active == isEnabled && gomain.guiTexture.enabled == isEnabled);
		}
	}
	
	public virtual void UISetBuyBulletFocused()
	{
		if(xplayUI != null)
			if(xplayUI.Index != 0 || xplayUI.Kind != 3)
		{
			xplayUI.SetShowEffectObject(3,0);
			xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
			xplayUI.SetObjectMaxIndex(3);
		}
	}
	
	public virtual void UISetBuyGunFocused()
	{
		if(xplayUI != null)
			if(xplayUI.Index != 0 || xplayUI.Kind != 1)
		{
			xplayUI.SetShowEffectObject(1,0);
			xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
			xplayUI.SetObjectMaxIndex(1);
		}
	}
	
	public virtual void UISetTabFoucsed(int i)
	{
		if(xplayUI != null)
			if(xplayUI.Index != 0+i || xplayUI.Kind != 2)
				UINext(2,0+i);
	}
	
	public virtual void UISetGunFocused()
	{
		// Unlike UISetBuyGunFocused, checks only Kind, so any index within kind 1 counts as
		// already focused.
		if(xplayUI != null && xplayUI.Kind != 1)
		{
			xplayUI.SetShowEffectObject(1,0);
			xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
			xplayUI.SetObjectMaxIndex(1);
		}
	}
	
	/// <summary>
	/// Wraps within the current tab's item list: with 5 items, stepping back from 0 gives 4 and
	/// stepping forward from 4 gives 0.
	/// </summary>
	public virtual void NextSheetRightItem(bool is_next)
	{
		int idx = 0;
		PlaySound(0);
		if(!is_next)
		{
			idx = pSheetRight.getItemSelectIndex()-1;
			if(idx < 0)
				idx = ConstInstance.StoreItemData[pSheetRight.getTabIndex()].Length - 1;
			pSheetRight.NextButtonPosition(idx);
		}
		else
		{
			idx = pSheetRight.getItemSelectIndex()+1;
			if(idx >= ConstInstance.StoreItemData[pSheetRight.getTabIndex()].Length)
				idx = 0;
			pSheetRight.NextButtonPosition(idx);
		}
	}
	
	public virtual void OnButtonPlay()
	{
		PlaySound(0);
		if(xplayUI != null)
			xplayUI.Release();
		showAD(false);
		// When opened from a game, the next level becomes the level index before the scene is
		// chosen below.
		if(ConstInstance.openStorefromGame && ConstInstance.getNextLevel() != Vector2.zero)
			ConstInstance.setLevelIndex(ConstInstance.getNextLevel());
		if(ConstInstance.useFENC_CMIAP || ConstInstance.useFENC_MMIAP || ConstInstance.useFENC_CTIAP)
			SuggestItemHandler.setDisplayMode(true);
		// With one of the three FENC IAP flags, display mode is set first, and a pending
		// suggestion sends the player to SuggestPage instead of the level.
		if(ConstInstance.useFENC_CMIAP || ConstInstance.useFENC_MMIAP || ConstInstance.useFENC_CTIAP)
		if(SuggestItemHandler.checkSuggestItem()) {
			LevelLoadFade.FadeAndLoadLevel("SuggestPage",0.5F);
			return;
		}

		// The scene comes from the list for the current game mode, picked by that mode's selected
		// level index.
		LevelLoadFade.FadeAndLoadLevel(ConstInstance.mainLevelName[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]],0.5F);
	}
	
	public virtual void OnButtonReturn()
	{
		PlaySound(3);
		if(xplayUI != null)
		   xplayUI.Release();
		showAD(false);
		LevelLoadFade.FadeAndLoadLevel(backlevelName,0.5F);
	}
	
	/// <summary>
	/// Runs as a coroutine so that the TapJoy branch can wait one second between init and showing
	/// offers.
	/// </summary>
	public virtual IEnumerator OnButtonStore()
	{
		PlaySound(0);
		if(xplayUI != null)
			xplayUI.Release();
		if(ConstInstance.useDianJinOfferWall)
		{
			// The DianJin viewer sits in adViewer when the DianJin banner is also enabled, and in
			// adViewer2 otherwise, as built in showAD.
			if(ConstInstance.useDianJinOfferBanner)
			{
				if(adViewer != null)
					(adViewer as DianJinViewer).showOfferWall(Debug.isDebugBuild);	
			}
			else
			{
				if(adViewer2 != null)
					(adViewer2 as DianJinViewer).showOfferWall(Debug.isDebugBuild);
			}
		}
		else if(ConstInstance.useYijifenOfferWall)
		{
			if(adViewer2 != null)
				(adViewer2 as YijifenViewer).showOfferWall(Debug.isDebugBuild);
		}
		else if(ConstInstance.useTapJoy)
		{
			TapjoyAndroid.init("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", false);
			yield return new WaitForSeconds(1);
			TapjoyAndroid.showOffers();
			TapjoyAndroid.getTapPoints();
		}
		else if(ConstInstance.useIAPStore)
		{
			// Only this branch hides ads and leaves the scene, opening the product store with the
			// first gold item preselected.
			showAD(false);
			ConstInstance.iapDefaultIdx = IAPData.Item_Idx_Gold1;
			LevelLoadFade.FadeAndLoadLevel("ProductStore",0.5F);
		}
	}
	
	public virtual void Main()
	{
	}
}
