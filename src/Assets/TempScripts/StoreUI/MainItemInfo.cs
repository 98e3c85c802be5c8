/*
 * Drives the store's item sheet from the selection held by the StoreItemSelect on Sheet_Right.
 * Update polls touches on the tab buttons and then the buy button. A tab press stores the tab
 * there and relights the tabs, and a buy press changes the item's status and redraws the sheet
 * through UpdateItemInfo. Every figure shown is read back from StoreItemSelect and LevelData on
 * each redraw. setPause stops all touch handling until it is cleared.
 */
using UnityEngine;
using System;
using Paladin.GUI;
using Paladin.Util;

// The store menu's left sheet: the four item tabs, the selected item's picture, name, figures and price,
// and the button that buys it or equips it.
[Serializable]
public class MainItemInfo : MonoBehaviour
{
	public Transform Sheet_Right;

	public GUITexture[] TapTextures = new GUITexture[4];	// 0 primary, 1 secondary, 2 grenade, 3 armour
	public GUITexture[] NewTextures = new GUITexture[4];	// the "new" mark of each tab
	public GUITexture[] ArrowTextures = new GUITexture[2];	// shown while the Xperia PLAY's keypad is out

	public GUITexture mainItemTexture;
	public GUIText itemName;
	public GUIText[] itemArgs = new GUIText[4];
	public GUIText itemPrice;
	public GUITexture iconPrice;

	public GUITexture BuyTexture;
	public Texture2D[] buyButtonTextures = new Texture2D[2];	// 0 buy, 1 equip
	public GUITexture equippedTexture;

	private StoreItemSelect storeItemSelect;
	private CustomButton buyButton;
	private CustomButton[] tabButtons;
	/// <summary>
	/// The last row read by UpdateItemInfo, indexed by LevelData's ITEM_ constants.
	/// </summary>
	private string[] itemInfo;
	private bool isPause = false;

	public virtual void Awake()
	{
		// Sheet_Right must carry a StoreItemSelect, because every later method calls into it.
		storeItemSelect = Sheet_Right.GetComponent(typeof(StoreItemSelect)) as StoreItemSelect;
		buyButton = new CustomButton(BuyTexture);
		// There is one CustomButton per tab slot, so the index i is both the button's and the
		// tab's number.
		tabButtons = new CustomButton[TapTextures.Length];
		for (int i = 0; i < TapTextures.Length; i++)
			tabButtons[i] = new CustomButton(TapTextures[i]);
		// The arrows start hidden until OpenArrowTextures(true) is called.
		OpenArrowTextures(false);
	}

	public virtual void PlaySound(int idx)
	{
		storeItemSelect.PlaySound(idx);
	}

	public virtual void Update()
	{
		if (isPause)
			return;

		int tab = storeItemSelect.getTabIndex();
		for (int i = 0; i < tabButtons.Length; i++)
		{
			// The current tab's resting colour is the focused one, so it stays lit while
			// untouched.
			Color normal = (i == tab) ? ConstParameter.COLOR_FOCUSED : ConstParameter.COLOR_NORMAL;
			if (Utility.onButtonFocused_check(tabButtons[i], normal, ConstParameter.COLOR_FOCUSED))
			{
				if (Utility.onButtonClicked_check(tabButtons[i], ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
					OnBuutonTabSelect(i);
				// A tab under a finger ends the frame's checks, so the buy button is not tested in
				// the same frame.
				return;
			}
		}

		if (Utility.onButtonFocused_check(buyButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
		{
			storeItemSelect.UISetBuyGunFocused();
			if (Utility.onButtonClicked_check(buyButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
				OnButtonBuyGun();
		}
	}

	public virtual void setPause(bool pause)
	{
		isPause = pause;
	}

	public virtual void OnBuutonTabSelect(int tab)
	{
		PlaySound((int)SM_SOUND_LIST.Button);
		storeItemSelect.setTabIndex(tab);
		storeItemSelect.UISetTabFoucsed(tab);
		setTabItem();
	}

	// Locked: buys the item (its price in coins); owned: equips it.
	public virtual void OnButtonBuyGun()
	{
		int status = storeItemSelect.getItemStatus();
		bool done = false;
		// Only statuses 0 and 1 move on, each by one step. Status 2, or a change that
		// setItemStatus refuses, leaves done false and plays the error sound.
		if (status == 0)
			done = storeItemSelect.setItemStatus(1);
		else if (status == 1)
			done = storeItemSelect.setItemStatus(2);
		if (!done)
			PlaySound((int)SM_SOUND_LIST.Error);
		// This runs whether or not the change took, and the sheet is then redrawn from the
		// resulting status.
		storeItemSelect.updateMoney(0);
		UpdateItemInfo();
	}

	// The tab of the items shown is lit.
	public virtual void setTabItem()
	{
		int tab = storeItemSelect.getTabIndex();
		for (int i = 0; i < TapTextures.Length; i++)
		{
			if (TapTextures[i] != null)
				TapTextures[i].color = (i == tab) ? ConstParameter.COLOR_FOCUSED : ConstParameter.COLOR_NORMAL;
		}
		updateNewGUITexture();
	}

	public virtual void UpdateItemInfo()
	{
		int tab = storeItemSelect.getTabIndex();
		int index = storeItemSelect.getItemSelectIndex();
		int status = storeItemSelect.getItemStatus();
		itemInfo = storeItemSelect.getItemInfo();

		if (mainItemTexture)
			mainItemTexture.texture = Resources.Load("GUI/" + itemInfo[LevelData.ITEM_LARGE_TEXTURE], typeof(Texture2D)) as Texture2D;
		itemName.text = itemInfo[LevelData.ITEM_ITEM_NAME];

		string[] args;
		// Tab 3 shows the item's own durability and block, and its last two lines are blank.
		if (tab == 3)
			args = new string[] {"Durability " + itemInfo[LevelData.ITEM_SUBITEM_LIMIT], "Block " + itemInfo[LevelData.ITEM_SUBITEM_BLOCK] + "%", "", ""};
		else
		{
			float[] data = LevelData.Weapons_Data_List[tab][index];
			// Weapon figures come from the table row for this tab and item. For example, data[3] =
			// 10 gives Accuracy 100 - 20 = 80, clamped at 0 once data[3] reaches 50, and data[2] =
			// 0.1 gives Rate 60 / 0.1 = 600/min.
			args = new string[] {"Power " + data[5], "Accuracy " + Mathf.Max(0, 100 - Mathf.RoundToInt(data[3] * 2)), "Rate " + Mathf.RoundToInt(60 / data[2]) + "/min", "Magazine " + data[0]};
		}
		for (int i = 0; i < itemArgs.Length; i++)
		{
			if (itemArgs[i] != null)
				itemArgs[i].text = (i < args.Length) ? args[i] : "";
		}

		int price = storeItemSelect.getMainItemPrice();
		itemPrice.text = "" + price;
		// The price shows red when the money held is below it, for example 900 against 1000.
		itemPrice.material.color = (StoreItemSelect.getMoney() < price) ? Color.red : Color.white;
		// The price and its icon show only while the status is 0.
		itemPrice.enabled = (status == 0);
		if (iconPrice)
			iconPrice.enabled = (status == 0);

		// Status 2 hides the buy button and shows the equipped mark instead. Statuses 0 and 1 pick
		// the button texture by index.
		BuyTexture.enabled = (status != 2);
		if (status != 2 && buyButtonTextures[status] != null)
			BuyTexture.texture = buyButtonTextures[status];
		if (equippedTexture)
			equippedTexture.enabled = (status == 2);

		updateNewGUITexture();
	}

	// A tab is marked while one of its items is new.
	public virtual void updateNewGUITexture()
	{
		// The loop stops at the shorter of NewTextures and the reminder table. GunRemindData[i] is
		// read as the row of tab i.
		for (int i = 0; i < NewTextures.Length && i < ConstInstance.GunRemindData.Length; i++)
		{
			if (NewTextures[i] == null)
				continue;
			bool isNew = false;
			for (int j = 0; j < ConstInstance.GunRemindData[i].Length; j++)
			{
				// Any entry of 1 marks the tab.
				if (ConstInstance.GunRemindData[i][j] == 1)
					isNew = true;
			}
			NewTextures[i].enabled = isNew;
		}
	}

	public virtual void OpenArrowTextures(bool keyboard)
	{
		for (int i = 0; i < ArrowTextures.Length; i++)
		{
			if (ArrowTextures[i] != null)
				ArrowTextures[i].enabled = keyboard;
		}
	}
}
