/*
 * Runs an in-app store screen. Each ProductInfo button forwards its itemIndex to
 * ProdectStoreMain.OnButtonBuy, which hides the back and buy buttons, shows a loading texture and
 * starts a purchase through IAPData. The countdown in waitToContinueCnt is shared by Update,
 * OnButtonBuy and the coroutine: while it is above zero, new buys and the back button are ignored.
 * It ends on success, on failure, or after waitToContinue seconds.
 */
using UnityEngine;
using Paladin.GUI;
using Paladin.Util;

using System;
using System.Runtime.InteropServices;


[Serializable]
public class ProdectStoreMain : MonoBehaviour
{
	public GUITexture backTexture;
	public string backlevelName;
	private CustomButton backButton;
	
	//sound object script
	private AudioDynamicObject playSoundScript;
	private AudioSource myAudioSource;
	
	public GUITexture loadingTexture;
	private float waitToContinue;
	/// <summary>
	/// Seconds left before a pending purchase is given up; zero means nothing is pending and the
	/// buttons are live.
	/// </summary>
	private float waitToContinueCnt;
	
	public GameObject[] productObject;
	public GUITexture[] buyTexture;
	public GUIText boardMoney;
	
	private int savePurchaseIdx;
	
	private bool isTimeUp;
	
	public ProdectStoreMain()
	{
		waitToContinue = 60;
		isTimeUp = true;
	}
	
	/// <summary>
	/// Index in productObject of the all stage pass product, which is purchase index 3.
	/// </summary>
	[NonSerialized()]
	private static int allStagePassIdx = 2;

	public virtual void Awake()
	{
		if(ConstInstance.beforeSceneName != string.Empty)
		{
			// Keeps the part of the previous scene name before the first underscore, e.g.
			// "Stage_3" gives "Stage".
			string[] scenes = ConstInstance.beforeSceneName.Split("_"[0]);
			if(scenes.Length > 0)
				backlevelName = scenes[0];
			else
				backlevelName = ConstInstance.beforeSceneName;
		}
		else
		{
			if(Debug.isDebugBuild)
				Debug.LogError("beforeSceneName is Empty!");
		}	
	}
	
	public virtual void Start ()
	{
		backButton = new CustomButton(backTexture);
		updateMoney(0);
		
		playSoundScript = gameObject.GetComponent("AudioDynamicObject") as AudioDynamicObject;
	}
	
	public virtual void  PlaySound(int idx)
	{
		if(playSoundScript != null)
		{
			if(myAudioSource == null)
				myAudioSource = playSoundScript.PlaySound(idx);
			else
				playSoundScript.PlaySound(myAudioSource, idx);
		}
	}
	
	public virtual void Update ()
	{
		if(waitToContinueCnt > 0)
		{
			waitToContinueCnt -= Time.deltaTime;
			
			// On timeout, the same buttons SetPurchaseWork would restore come back, without
			// applying any purchase.
			if(waitToContinueCnt <= 0)
			{
				if(Debug.isDebugBuild)
					Debug.Log("Purchase  - Time UP!");
				
				waitToContinueCnt = 0;
				backTexture.enabled = true;
				for(int i = 0; i < buyTexture.Length; i ++)
					buyTexture[i].enabled = true;
				loadingTexture.enabled = false;
			}
		}
		else
		{
			if( Utility.onButtonFocused_check(backButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED) && 
				Utility.onButtonClicked_check(backButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
			{
				OnButtonReturn();
			}
		}
	}
	
	public virtual void OnButtonReturn()
	{
		PlaySound(3);	//return button sound
		// The main menu loads at once under the name GetSceneVersion returns; other scenes fade
		// out over 0.5 seconds.
		if(backlevelName == "MainMenu")
			Application.LoadLevel(LevelLoadFade.GetSceneVersion(backlevelName));
		else
			LevelLoadFade.FadeAndLoadLevel(backlevelName, 0.5f);
	}
	
	public virtual void OnButtonBuy(int idx)
	{
		// A second buy while one is pending is ignored.
		if(waitToContinueCnt <= 0)
		{
			PlaySound(0);	//buy button sound		
			loadingTexture.enabled = true;
			
			savePurchaseIdx = idx;
			waitToContinueCnt = waitToContinue;
			backTexture.enabled = false;
			for(int i = 0; i < buyTexture.Length; i++)
				buyTexture[i].enabled = false;
			StartCoroutine(doPurchase());
		}
	}
	
	private System.Collections.IEnumerator doPurchase()
	{
		// this page's products 1, 2 (coin packs) and 3 (ALL STAGE PASS) as IAPData's items
		int item = new int[] { 0, IAPData.Item_Idx_Gold1, IAPData.Item_Idx_Gold2, IAPData.Item_Idx_PassAllStage }[savePurchaseIdx];
		yield return IAPData.instance.StartCoroutine(IAPData.instance.doItemPurchase(item));
		// On success the item is applied in IAPData and then on this screen; on failure 0.1 s is
		// left on the countdown so Update restores the buttons a frame or so later.
		if(IAPData.instance.isPurchaseSucceeded())
		{
			IAPData.instance.PurchaseWork(item);
			SetPurchaseWork(savePurchaseIdx);
		}
		else
			waitToContinueCnt = 0.1f;
	}
	
	public virtual void  updateMoney(int useMoney)
	{
		 // Passes the amount to ConstInstance, redraws the balance (red when it is zero) and saves
		 // player info; each call in this file passes 0.
		 ConstInstance.setPlayerMoney(useMoney);
		boardMoney.text = string.Empty + ConstInstance.getPlayerMoney();
		boardMoney.material.color = ConstInstance.getPlayerMoney() != 0 ? Color.white : Color.red;
		
		ConstInstance.storeData(StoreDataType.PlayerInfo, true);
	}
	
	private void  SetAllStagePass()
	{
		productObject[allStagePassIdx].SetActiveRecursively(false);
	}
	
	private void  SetPurchaseWork(int idx)
	{
		if(idx == 1)
			updateMoney(0);
		else if(idx == 2)
			updateMoney(0);
		else if(idx == 3)	//ALL STAGE PASS
			SetAllStagePass();
		
		waitToContinueCnt = 0;
		backTexture.enabled = true;
		for(int i = 0; i < buyTexture.Length; i++)
			buyTexture[i].enabled = true;
		loadingTexture.enabled = false;
	}
}

[Serializable]
public class ProductInfo : MonoBehaviour
{
	public ProdectStoreMain mainScript;
	
	public GUITexture buttonTexture;
	public GUITexture itemTextureString;
	
	public int itemIndex;
	
	private CustomButton button;
	
	public virtual void Start ()
	{
		button = new CustomButton(buttonTexture);
	}
		
	public virtual void Update ()
	{
		if( Utility.onButtonFocused_check(button, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED) && 
			Utility.onButtonClicked_check(button, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
		{
			OnButtonBuyProduct();
		}
	}
	
	public virtual void OnButtonBuyProduct()
	{	
		// Clicks are ignored when no store script is assigned.
		if(mainScript != null)
			mainScript.OnButtonBuy(itemIndex);
	}
}
