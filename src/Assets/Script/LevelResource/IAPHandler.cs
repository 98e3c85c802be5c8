/*
 * Shows a two-button dialog, cancel and buy, for the remove-ads purchase on top of a calling page.
 * The caller passes its GameObject to setDisplayData, which records that page's handler and a
 * handlerIndex; sound, pause and the after-purchase step reach the page only when it is a
 * MainMenuHandler. Buying starts the purchase coroutine on the MyGoogleIABEventListener found in
 * Start, hides the buttons and runs a countdown. Update cuts the countdown short once the listener
 * reports the check done, then restores the buttons and, if the remove-ads item status is 1,
 * removes ads and closes the dialog.
 */
using UnityEngine;
using Paladin.GUI;
using Paladin.Util;

public class IAPHandler : MonoBehaviour
{
	
	public GUITexture[] buttonTextures = new GUITexture[2];
	private CustomButton[] pageButtons;
	
	private object prePageHandler = null;
	
	private int handlerIndex = 0;
	
	public GUITexture loadingTexture = null;
	
	private MyGoogleIABEventListener myGoogleIABEventListener = null;
	
	protected XperiaPlayInput xplayInput;
	protected XperiaPlayUI xplayUI;
	
	private bool isDraging = false;
	
	public float waitToContinue = 60;
	public float waitToContinueCnt = 0;

	private bool isTimeUp = true;
	public void Awake()
	{
		// 設定按鈕初始值
		pageButtons = new CustomButton[buttonTextures.Length];
		for(int i=0;i<pageButtons.Length;i++)
			pageButtons[i] = new CustomButton(buttonTextures[i]);
		
		xplayInput = ConstInstance.GetXPlayInputObject();
		xplayUI = ConstInstance.GetXPlayUIObject();
	}
		
	public void Start()
	{
		
		myGoogleIABEventListener = (MyGoogleIABEventListener)FindObjectOfType(typeof(MyGoogleIABEventListener));
		// Clears the listener's flag so a result from before this dialog opened cannot end the
		// countdown.
		myGoogleIABEventListener.isPurchaseCheckDone = false;
		
		if(xplayUI != null)
		{
			xplayUI.Init();
			
			// Registers both buttons in kind 0 at indices 0 and 1, the same indices Update maps to
			// cancel and buy for the X button.
			xplayUI.Add(buttonTextures[0].gameObject,0,0);
			xplayUI.Add(buttonTextures[1].gameObject,0,1);
			
			xplayUI.SetObjectMaxKind();
			xplayUI.SetObjectMaxIndex(0);
			xplayUI.SetShowEffectObject(0,0);
		}
	}
	
	//要顯示的頁面
	public void setDisplayData(GameObject gameObject)
	{
		// Tries each handler type in turn and stops at the first one found, setting index 0 for
		// MainMenuHandler, 4 for GameResultHandler, 1 for GameLevelSelect, 2 for
		// SmallGameResultHandler and 3 for SmallGameStoreHandler. If none matches, prePageHandler
		// ends up null and handlerIndex keeps its previous value.
		prePageHandler = gameObject.GetComponent(typeof(MainMenuHandler)) as MainMenuHandler;
		if(prePageHandler != null)
		{
			handlerIndex = 0;
			return;
		}
		
		prePageHandler = gameObject.GetComponent(typeof(GameResultHandler)) as GameResultHandler;
		if(prePageHandler != null)
		{
			handlerIndex = 4;
			return;
		}

		prePageHandler = gameObject.GetComponent(typeof(GameLevelSelect)) as GameLevelSelect;
		if(prePageHandler != null)
		{
			handlerIndex = 1;
			return;
		}
		
		prePageHandler = gameObject.GetComponent(typeof(SmallGameResultHandler)) as SmallGameResultHandler;
		if(prePageHandler != null)
		{
			handlerIndex = 2;
			return;
		}
		
		prePageHandler = gameObject.GetComponent(typeof(SmallGameStoreHandler)) as SmallGameStoreHandler;
		if(prePageHandler != null)
			handlerIndex = 3;
	}	
		
	public void showPage(bool isShow)
	{
		this.gameObject.SetActiveRecursively(isShow);
	}
	
	public void Reset()
	{
		isDraging = false;
	}
	
	
	public void Update()
	{
		if(Utility.onBack_check())
		{			
			HandlerPlaySound(1);
			showPrePage();
		}
		else
		{
			bool isXPlayStickInput = true;
			
			if(xplayInput != null)
				isXPlayStickInput = xplayInput.GetKeyboardState();
			
			if(xplayUI != null)
			{
				xplayUI.ShowEffect(isXPlayStickInput);
				
				if(Utility.onXBtn_check())
				{
					if(xplayUI.Index == 0)
						OnButtonCancel();
					else if(xplayUI.Index == 1)
						OnButtonBuy();
				}
				
				if(Utility.onUpArrow_check() || Utility.onLeftArrow_check())
					xplayUI.NextIndexShowEffectObject(false);
				else if(Utility.onDownArrow_check() || Utility.onRightArrow_check())
					xplayUI.NextIndexShowEffectObject(true);
				
			}
			
			// When the listener reports the purchase check finished, the remaining wait is
			// replaced by 0.1 seconds, so the buttons come back about a tenth of a second later
			// instead of after the full timeout.
			if(myGoogleIABEventListener.isPurchaseCheckDone)
			{
				if(Debug.isDebugBuild)
					Debug.Log("myGoogleIABEventListener.isPurchaseCheckDone");
				
				myGoogleIABEventListener.isPurchaseCheckDone = false;
				waitToContinueCnt = 0.1f;
			}
			
			// Counts down in scaled game time; for example, with waitToContinue at 60 and no
			// result arriving, the dialog stays locked for 60 seconds before the buttons return.
			if(waitToContinueCnt > 0)
			{
				waitToContinueCnt -= Time.deltaTime ;
				
				if(waitToContinueCnt <= 0)
				{
					if(Debug.isDebugBuild)
						Debug.Log("Purchase  - Time UP!");
					
					waitToContinueCnt = 0;
					buttonTextures[0].enabled = true;
					buttonTextures[1].enabled = true;
					loadingTexture.enabled = false;
					
					
					// This branch also runs when the countdown times out, so the item status
					// decides whether ads are removed; otherwise the dialog stays open with its
					// buttons restored.
					if(ConstInstance.itemStatus[IAPData.Item_Idx_RemoveAds] == 1)
					{
						(prePageHandler as MainMenuHandler).doAdsRemove();
						
						showPrePage();
					}
				}
			}
			else
			{

							
				// Touch and mouse clicks are handled only while no countdown runs, so the buttons
				// cannot be pressed during a purchase.
				if(!isDraging)
				{
					for(int i=0;i<pageButtons.Length;i++)
					{
						if(Utility.onButtonFocused_check(pageButtons[i],ConstParameter.COLOR_NORMAL,ConstParameter.COLOR_FOCUSED))
						{
							// Moves the controller highlight to the button the pointer focuses,
							// keeping both kinds of input in step.
							if(xplayUI != null && xplayUI.Index != i)
							{
								xplayUI.SetShowEffectObject(0,i);
								
								xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
								xplayUI.SetObjectMaxIndex(0);	
							}
							
							if(Utility.onButtonClicked_check	(pageButtons[i],false,ConstParameter.COLOR_FOCUSED,ConstParameter.COLOR_CLICKED))
							{
								switch(i)
								{
								case 0://cancel
									OnButtonCancel();
									break;
							
								case 1://buy
									OnButtonBuy();
									break;
								}
							}
							
							// Stops at the first focused button, so at most one button reacts per
							// frame.
							break;
						}
					}
				}
			}
		}
	}
	
	public void showPrePage()
	{
		showPage(false);
		HandlerSetPause(false);
		// Destroys the whole dialog object after unpausing the calling page, so showing it again
		// needs a fresh instance.
		Destroy(this.gameObject);
	}		
	
	public void HandlerPlaySound(int idx)
	{
		// These three forwarders act only when handlerIndex is 0; for any other page they do
		// nothing.
		if(handlerIndex == 0)
			(prePageHandler as MainMenuHandler).PlaySound(idx);
	}	
	
	public void HandlerSetPause(bool ispause)
	{
		if(handlerIndex == 0)
			(prePageHandler as MainMenuHandler).setPause(ispause);
	}
	
	public void HandlerSetPurchaseWork()
	{
		if(handlerIndex == 0)
			(prePageHandler as MainMenuHandler).setPurchaseWork();
	}
	
	public void OnButtonCancel()
	{
		HandlerPlaySound(1);
		showPrePage();
	}
	
	public void OnButtonBuy()
	{
		// Ignored while a countdown is running, so a second tap cannot start another purchase.
		if(waitToContinueCnt <= 0)
		{
							
			HandlerPlaySound(0);
			
			loadingTexture.enabled = true;
			
			myGoogleIABEventListener.StartCoroutine(myGoogleIABEventListener.purchaseProduct(IAPData.ItemCode[IAPData.Item_Idx_RemoveAds],false));
			
			buttonTextures[0].enabled = false;
			buttonTextures[1].enabled = false;
			
			waitToContinueCnt = waitToContinue;
		}
	}
}
