/*
 * Shows one store panel for an equipped item and lets the player buy more of it. GameStoreHandler
 * sets mainItemType and mainItemID and calls UpdateItemInfo, which loads the thumbnail, the name
 * text or label image, the owned count against its limit, and the price, and colour-codes them.
 * Update re-runs UpdateItemInfo after a successful purchase, reports pointer focus back to the
 * handler and buys on click.
 */
using System;
using Paladin.GUI;
using Paladin.Util;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class GameStoreItemInfo : MonoBehaviour {
	// 1. itemInfo[7]定義:0..6
	public int mainItemType = -1;
	// 大項 - 道具類別編號,共五項  0..4
	
	public int mainItemID = -1;
	// 物品編號
	
	// 2. textureGUI
	public GUITexture mainItemTexture;
	// 縮圖
	
	public GUIText subItemText1;
	// 道具名稱1

	public GUIText subItemText2;
	// 道具名稱2
	
	public GUIText subItemText3;
	// 道具上限數量
	
	public GUIText subItemArg1;
	// 可使用道具數量
	
	public GUIText subItemArg2;
	// 購買道具金額
	
	// 2. 購買按鈕與子項黑色長條
	public GUITexture subButtonTexture;
	// 購買子項按鈕
	
	public GUITexture subItemTexture;
	// 子項圖示
	
	private string[] subItemTextureName = new string[] { "font_store01", "font_store01", "font_store02", "font_store03" };
	// 子項圖示溪名槍
	
	// 3. 按鈕
	private  CustomButton subButton;
	
	private  StoreItemSelect storeItemSelect;
	
	private  string[]  itemInfo;
	
	// ==============
	private bool doUpdateItemInfo;

	/// <summary>
	/// Starts true, so the first showItemInfo(true) returns at once; it tracks the current
	/// visibility so repeated calls skip the child loop.
	/// </summary>
	private bool showItem = true;
	// 是否隱藏subitemInfo
	
	private InputControl playSoundScript;
	// 音效
	
	//====
	private GameStoreHandler storeHandler;
	
	// ==============

	public virtual void Start() {
		subButton = new CustomButton(subButtonTexture);
		
		GameObject player = GameObject.FindWithTag("Player");
		playSoundScript = (InputControl) player.GetComponentInChildren(typeof(InputControl));
		if ((playSoundScript == null) && Debug.isDebugBuild) Debug.Log(" InputControl is Empty!!");
		
		// 隱藏
		subItemText1.enabled = (ConstInstance.buildLocal == Local.en_US);
		subItemText2.enabled = (ConstInstance.buildLocal == Local.en_US);
		// en_US builds show the two name texts; other builds show the label image instead.
		subItemTexture.enabled = !(ConstInstance.buildLocal == Local.en_US);
		
		if (storeHandler == null) {
			// Looked up on the parent; when it stays null, Update skips syncing focus.
			storeHandler = (GameStoreHandler)transform.parent.GetComponent("GameStoreHandler");
			if (Debug.isDebugBuild) Debug.Log(" ***storeHandler:"+ storeHandler);
		}

	}

	public virtual void PlaySound(int idx) {
		if (playSoundScript != null)
			playSoundScript.PlayOtherSound(idx);
	}

	public virtual void showItemInfo(bool isShow) {
		if (showItem == isShow)
			return;
		showItem = isShow;
		
		// Toggles every child GUIText and GUITexture, after which the language rule from Start is
		// applied again.
		foreach (Transform o in transform) {
			if ((bool) o.guiText) {
				o.guiText.enabled = showItem;
			}
			if ((bool) o.guiTexture)
				o.guiTexture.enabled = showItem;
		}
		// what the build's language hides (Start) stays hidden
		subItemText1.enabled = subItemText2.enabled = showItem && (ConstInstance.buildLocal == Local.en_US);
		subItemTexture.enabled = showItem && !(ConstInstance.buildLocal == Local.en_US);
	}

	public virtual void UpdateItemInfo(){
		// An id of -1 means the slot is empty, so the panel contents are hidden and nothing is
		// loaded.
		if (mainItemID == -1) {
			showItemInfo(false);
			doUpdateItemInfo = false;
			return;
		}
		showItemInfo(true);
		itemInfo = StoreItemSelect.getItemInfo(mainItemType, mainItemID);
		// 更新canvers顯示型態
		mainItemTexture.texture = Resources.Load("GUI/" + itemInfo[LevelData.ITEM_MINI_TEXTURE], typeof (Texture2D)) as Texture2D;
		if (ConstInstance.buildLocal == Local.en_US) {
			subItemText1.text = itemInfo[LevelData.ITEM_SUBITEM_TEXT1];
			subItemText2.text = itemInfo[LevelData.ITEM_SUBITEM_TEXT2];
		} else {
			// subItemTextureName has four entries, so this branch covers types 0 to 3.
			subItemTexture.texture = Resources.Load(subItemTextureName[mainItemType], typeof (Texture2D)) as Texture2D;
		}
		//Getting the RectMakeUp Data - PublicGUIData Special, getItemCount(itemType).
		subItemArg1.text = string.Empty + StoreItemSelect.getItemCount(mainItemType, mainItemID);
		// 道具數量
		if (subItemArg1.text == "0")
			subItemArg1.material.color = Color.red;
		else if (subItemArg1.text == itemInfo[LevelData.ITEM_SUBITEM_LIMIT])
			subItemArg1.material.color = Color.blue;
		else
			subItemArg1.material.color = Color.white;
		
		// Places "/limit" right after the count: a count rect at x 100 and width 24 puts the limit
		// text at x 124.
		Rect countRect = subItemArg1.GetScreenRect();
		
		subItemText3.text = "/" + itemInfo[LevelData.ITEM_SUBITEM_LIMIT];
		// 道具上限
		var /*Vector2*/ localOffset = subItemText3.pixelOffset;
		localOffset.x = countRect.x + countRect.width;
		subItemText3.pixelOffset = localOffset;
		// 跟著道具數量偏移
		//Getting the RectMakeUp Data - PublicGUIData Special, Subitem and Price.
		subItemArg2.text = string.Empty + StoreItemSelect.getSubItemPrice(mainItemType, mainItemID) + ((mainItemType != 3)?("/" + itemInfo[LevelData.ITEM_SUBITEM_BUYCOUNT]):string.Empty);
		// 道具價格
		if (StoreItemSelect.getMoney() < StoreItemSelect.getSubItemPrice(mainItemType, mainItemID))
			subItemArg2.material.color = Color.red;
		else
			subItemArg2.material.color = Color.white;
		
		// Aligns the price text horizontally with the count text.
		float countOffsetX = subItemArg1.pixelOffset.x;
		localOffset = subItemArg2.pixelOffset;
		localOffset.x = countOffsetX;
		subItemArg2.pixelOffset = localOffset;
		// 跟著道具數量偏移
		doUpdateItemInfo = false;
	}

	public virtual void Update() {
		if (doUpdateItemInfo)
			UpdateItemInfo();
		
		// On pointer focus, the handler moves its grid focus to this panel before the click is
		// checked.
		if (Utility.onButtonFocused_check(subButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
			//Set storeHandler xplayUI focus value
			if(storeHandler != null) //for WP7 bug
				storeHandler.UISetFocused(mainItemType);
			if ((Utility.onButtonClicked_check(subButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)))
				OnButtonBuyBullet();
		}
	}

	public virtual void OnButtonBuyBullet() {
		// The price is read before buySubItem is called and is the amount deducted on success.
		int loc_money = StoreItemSelect.getSubItemPrice(mainItemType, mainItemID);
		int ret = StoreItemSelect.buySubItem(mainItemType, mainItemID);
		// A result of 0 plays a sound by type, deducts the price and refreshes the panel next
		// frame; results 1 and 2 play sound 3, and other values do nothing.
		if (ret == 0) {
			if (mainItemType == 0 || mainItemType == 1)
				PlaySound(2);
			else if (mainItemType == 3)
				PlaySound(5);
			else
				PlaySound(4);
			ConstInstance.setPlayerMoney(-loc_money);
			doUpdateItemInfo = true;
		} else if (ret == 1)
			PlaySound(3);
		else if (ret == 2)
			PlaySound(3);
	}

	public virtual void Main() {}
}
