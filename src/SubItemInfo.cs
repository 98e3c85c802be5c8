/*
 * Draws the sub-item panel (count, limit, price and texts) for whatever item the StoreItemSelect
 * on Sheet_Right has selected, and handles its buy button. Start builds the button, finds
 * StoreItemSelect and sets doUpdateItemInfo, so the first Update redraws the panel. Update, unless
 * paused, redraws when that flag is set, then polls the button's focus and click. A click starts
 * OnButtonBuyBullet, which on FENC IAP builds may first buy gold through IAPData while paused,
 * then calls buySubItem and reacts to its result code. English builds show two text lines, and
 * other locales show one texture instead.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Paladin.Util;
using GUI = Paladin.GUI;

[Serializable]
public class SubItemInfo : MonoBehaviour {
	public Transform Sheet_Right;
	public GUITexture subItemTexture;
	public GUIText subItemText1;
	public GUIText subItemText2;

	public GUIText subItemText3;
	public GUIText subItemArg1;
	public GUIText subItemArg2;
	
	public GUITexture subButtonTexture;

	public GUITexture subItemTexture2;
	/// <summary>
	/// Indexed by getTabIndex, so it holds one name per tab, indexes 0 to 3.
	/// </summary>
	string[] subItemTextureName = new string[] {"font_store01", "font_store01", "font_store02", "font_store03"};

	GUI.CustomButton subButton;
	StoreItemSelect storeItemSelect;
	String[] itemInfo;

	//Item	
	bool doUpdateItemInfo = false;
	/// <summary>
	/// Starts true, so a first showItemInfo(true) returns at once and leaves every element as set
	/// in the editor.
	/// </summary>
	bool showItem = true;
	
	/// <summary>
	/// While true, Update does nothing, which blocks new clicks during an IAP purchase.
	/// </summary>
	bool isPause = false;
	public virtual void Start(){
		subButton = new GUI.CustomButton(subButtonTexture);
		storeItemSelect = Sheet_Right.GetComponent(typeof(StoreItemSelect)) as StoreItemSelect;
		doUpdateItemInfo = true;
	}

	public virtual void showItemInfo(bool isShow){
		// Returns early on no change; this also skips the language toggles below.
		if(showItem == isShow) return;
		showItem = isShow;
		
		// Enumerating a Transform visits only direct children.
		foreach(Transform t in transform){
			if (t.guiText) {
				t.guiText.enabled = showItem;
			}
			if (t.guiTexture) {
				t.guiTexture.enabled = showItem;
			}   
		}

		// Runs after the child loop so the language rule overrides the blanket toggle.
		subItemText1.enabled = (ConstInstance.buildLocal == Local.en_US ) && showItem;
		subItemText2.enabled = (ConstInstance.buildLocal == Local.en_US ) && showItem;
		subItemTexture2.enabled = (ConstInstance.buildLocal != Local.en_US ) && showItem;
	}
	
	
	public virtual void UpdateItemInfo() {
		// Status 0 or tab 1 hides the whole panel and loads nothing.
		if ((storeItemSelect.getItemStatus() == 0)  || storeItemSelect.getTabIndex() == 1)	showItemInfo(false);
		else {
			showItemInfo(true);
			itemInfo = storeItemSelect.getItemInfo();
			subItemTexture.texture = (Texture2D)Resources.Load(("GUI/" + itemInfo[LevelData.ITEM_SUBITEM_TEXTURE]), typeof(Texture2D));

			if(ConstInstance.buildLocal == Local.en_US){
				subItemText1.text = itemInfo[LevelData.ITEM_SUBITEM_TEXT1];
				subItemText2.text = itemInfo[LevelData.ITEM_SUBITEM_TEXT2];
			}
			else{
				subItemTexture2.texture = (Texture2D)Resources.Load((subItemTextureName[storeItemSelect.getTabIndex()]), typeof(Texture2D));
			}

			// The count becomes text and is compared as a string with the limit text: count 0
			// gives red, a count equal to the limit gives blue, anything else gives white.
			subItemArg1.text = "" + storeItemSelect.getItemCount();
			if(subItemArg1.text == "0") subItemArg1.material.color = Color.red;
			else if(subItemArg1.text == itemInfo[LevelData.ITEM_SUBITEM_LIMIT])
				subItemArg1.material.color = Color.blue;
			else subItemArg1.material.color = Color.white;

			// Read after the new count is set, so the width fits the new text.
			Rect rect = subItemArg1.GetScreenRect ();

			//布局（一）subItemArg1		/			subItemText3
			subItemText3.text = "/" + itemInfo[LevelData.ITEM_SUBITEM_LIMIT];
			// Right edge of the count; with x 100 and width 24, "/limit" starts at 124.
			float pixelX = rect.x + rect.width;
			Vector2 pixelOffset = subItemText3.pixelOffset;
			subItemText3.pixelOffset = pixelOffset
				= new Vector2 (pixelOffset.x = pixelX, pixelOffset.y);

			// Price, plus "/buycount" except on tab 3: price 200 and buycount 30 give "200/30".
			subItemArg2.text = "" + storeItemSelect.getSubItemPrice()
				+ ((storeItemSelect.getTabIndex() != 3) ? "/" + itemInfo[LevelData.ITEM_SUBITEM_BUYCOUNT] : "");
			if(StoreItemSelect.getMoney() < storeItemSelect.getSubItemPrice())
				subItemArg2.material.color = Color.red;
			else subItemArg2.material.color = Color.white;

			// Aligns the price's x with the count's x and keeps its own y.
			pixelX = subItemArg1.pixelOffset.x;
			pixelOffset = subItemArg2.pixelOffset;
			subItemArg2.pixelOffset = pixelOffset 
				= new Vector2 (pixelOffset.x = pixelX, pixelOffset.y);

		}
		// Cleared on both paths, so each request redraws only once.
		doUpdateItemInfo = false;
	}
	
	public virtual void Update () {
		if(isPause)	return;
		
		//Item
		if(doUpdateItemInfo)	UpdateItemInfo();
		if(Utility.onButtonFocused_check(subButton,ConstParameter.COLOR_NORMAL,ConstParameter.COLOR_FOCUSED)){
			if(storeItemSelect != null)	storeItemSelect.UISetBuyBulletFocused();
			// Clicks are checked only while the button has focus.
			if(Utility.onButtonClicked_check(subButton,ConstParameter.COLOR_FOCUSED,ConstParameter.COLOR_CLICKED))
				StartCoroutine(OnButtonBuyBullet());
		}
	}

	public virtual void setPause(bool pause){
		isPause = pause;
	}

	public virtual IEnumerator OnButtonBuyBullet(){
		// Only FENC IAP builds try to top up gold before buying.
		if(ConstInstance.useFENC_CMIAP || ConstInstance.useFENC_MMIAP || ConstInstance.useFENC_CTIAP){
			// Shortfall: price 500 with 320 money gives 180.
			int needMoney = storeItemSelect.getSubItemPrice() - ConstInstance.getPlayerMoney();
			if(Debug.isDebugBuild)	Debug.Log("OnButtonBuyBullet needMoney: " + needMoney);
			if(needMoney > 0){
				setPause(true);
				//查 iapAddMoneyList 知 idx
				int itemIdx = IAPData.Item_Idx_Gold1;
				// Picks the first of three packs, from Item_Idx_Gold1 on, whose amount covers the
				// shortfall; if none covers it, Gold1 stays.
				for(int i=0; i<3; i++){
					if(needMoney <= IAPData.iapAddMoneyList[i]) {
						itemIdx += i;
						break;
					}
				}

				// Waits for the purchase coroutine to finish before checking its result.
				yield return IAPData.instance.StartCoroutine(IAPData.instance.doItemPurchase(itemIdx));
				if(Debug.isDebugBuild)	Debug.Log("SubItemInfo OnButtonBuyBullet, isPurchaseSucceeded: " + IAPData.instance.isPurchaseSucceeded());
				if(IAPData.instance.isPurchaseSucceeded()){
					//add gold
					IAPData.instance.PurchaseWork(itemIdx);
				}
				// Unpauses whether or not the purchase succeeded.
				setPause(false);
			}
		}
		
		// Runs even after a failed or skipped top-up; 0 triggers a redraw, 1 plays the error
		// sound, and 2 also opens the IAP ask page for the current tab and item.
		int ret = storeItemSelect.buySubItem();
		if(ret == 0) 	doUpdateItemInfo = true;
		else if(ret == 1)	storeItemSelect.PlaySound((int)SIH_SOUND_LIST.Error);
		else if(ret == 2){
			storeItemSelect.PlaySound((int)SIH_SOUND_LIST.Error);

			StoreMain pMainScript = storeItemSelect.getStoreMainScript();
			pMainScript.openIapAskPage(storeItemSelect.getTabIndex(), storeItemSelect.getItemSelectIndex(), false);
		}
	}

	public virtual void Main () {
	}
}//end class
