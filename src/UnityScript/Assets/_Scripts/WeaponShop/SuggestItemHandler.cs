/*
 * Shows recommended items on a page. Weapon mode shows up to two, and the other mode shows a
 * single type-3 item. The page also handles the next, back and store buttons. The static
 * checkSuggestItem fills the shared suggestItem array, and showSuggestItem reads it when the page
 * starts or is shown. SuggestItemInfo components on the item groups display each pick and buy it,
 * writing the store and equipment tables. Leaving saves equipment and player data before loading
 * another level or returning to the game result screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Paladin.Util;
using Paladin.GUI;
using Boo.Lang.Runtime;

[Serializable]
public class SuggestItemHandler : MonoBehaviour
{
	public GameObject viewObject;

	public GameObject[] ItemGroups = new GameObject[2];
	private SuggestItemInfo[] suggestScripts;

	public GUITexture nextTexture;
	public GUIText nextButtonText;
	private CustomButton nextButton;

	public GUIText board_money;

	public AudioDynamicObject playSoundScript;

	public GUITexture storeTuxture;
	private CustomButton storeButton;

	private PlayerInfo playerInfo;
	private int currentMoney;
	private bool isPause;
	
	/// <summary>
	/// Static, so setDisplayMode can run before checkSuggestItem and before any handler exists.
	/// </summary>
	[NonSerialized] private static bool isWeapon = true;
	
	/// <summary>
	/// Item IDs per slot, with -1 meaning none. checkSuggestItem rebuilds it with two slots in
	/// weapon mode and one otherwise.
	/// </summary>
	[NonSerialized] private static int[] suggestItem = new int[] {-1, -1};
	
	public virtual void Awake()
	{
		nextButton = new CustomButton(nextTexture);
		storeButton = new CustomButton(storeTuxture);
		playerInfo = ConstInstance.getPlayerInfo();
		// Slots stay null until showSuggestItem fills them, which is why UpdateItemInfo checks for
		// null.
		suggestScripts = new SuggestItemInfo[(ItemGroups).Length];
	}
	
	public virtual void Start()
	{
		updateInfo();
	}

	public virtual void updateInfo()
	{
		if (isWeapon && nextButtonText)
			nextButtonText.text = ConstInstance.getCurrentLevelString();
		updateMoney();
		showSuggestItem();
	}
	
	public virtual void PlaySound( int idx)
	{
		if (playSoundScript != null)
			playSoundScript.PlaySound(idx);
	}
	
	public static void setDisplayMode( bool _isWeapon)
	{
		isWeapon = _isWeapon;
	}
	
	public static bool checkSuggestItem()
	{
		// Weapon mode queries item types 0 and 1, and the other mode queries only type 3. The
		// result is true when at least one slot found an item.
		suggestItem = new int[isWeapon ? 2 : 1];
		bool hasSuggestItem;
		
		if (isWeapon)
		{
			suggestItem[0] = getSuggestItem(0);
			suggestItem[1] = getSuggestItem(1);
			hasSuggestItem = (suggestItem[0] != -1) || (suggestItem[1] != -1);
		}
		else
		{
			suggestItem[0] = getSuggestItem(3);
			hasSuggestItem = (suggestItem[0] != -1);
		}
		
		return hasSuggestItem;
	}
	
	public static int getSuggestItem( int type)
	{
		if (Debug.isDebugBuild)
			Debug.Log("getSuggestItem type:" + type);
		UnityScript.Lang.Array suggestList = new UnityScript.Lang.Array();
		
		if (isWeapon)
		{
			for( int i = 0; i < ConstInstance.StoreItemData[type].Length; i++)
			{
				// A candidate needs status 0 in column 1 and a suggest limit at or above the
				// selected level index for the game mode. For example, limit 4 with level index 3
				// qualifies. Buying sets column 1 to 1 or 2, so owned items drop out.
				if ((ConstInstance.StoreItemData[type][i][1] == 0) && 
					(int.Parse(LevelData.ItemFullData[type][i][LevelData.ITEM_SUGGEST_LIMIT]) >= ConstInstance.mainLevelSelectIndex[(int) ConstInstance.gameMode]))
				{
					if (Debug.isDebugBuild)
						Debug.Log("getSuggestItem idx:" + i);
					suggestList.Add(i);					
				}
			}
		}
		else
		{
			// Only the last item of the type is considered in this mode.
			int num = ConstInstance.StoreItemData[type].Length-1;
			if (ConstInstance.StoreItemData[type][num][1] == 0)
			{
				if (Debug.isDebugBuild)
					Debug.Log("getSuggestItem idx:" + num);
				suggestList.Add(num);					
			}
		}
		
		if (suggestList.length > 0)
		{
			int[] suggestData = (int[]) suggestList.ToBuiltin(typeof(int));
			// Shuffling and taking element 0 picks one candidate at random.
			suggestData = Utility.Shuffle(suggestData);
			if (Debug.isDebugBuild)
				Debug.Log("getSuggestItem 推薦裝備:" + suggestData[0]);
			return suggestData[0];
		}
		else
		{
			if (Debug.isDebugBuild)
				Debug.Log("getSuggestItem 找不到推薦裝備");
			return -1;
		}
	}
	
	public virtual void showPage( bool isShow)
	{
		// Hiding pauses input. Showing refreshes money and suggestions before activating the view.
		isPause = !isShow;
		if (isShow)
			updateInfo();
		viewObject.SetActiveRecursively(isShow);
	}
	
	public virtual void UpdateItemInfo()
	{
		for( int i = 0; i < suggestScripts.Length; i++)
		{
			if (suggestScripts[i] != null)
				suggestScripts[i].UpdateItemInfo();
		}
	}
	
	public virtual void showSuggestItem()
	{
		int suggestItemIdx = 0;
		
		for( int i = 0; i < ItemGroups.Length; i++)
		{
			// Found items are packed into the front groups. With suggestItem {-1, 5}, group 0
			// shows type 1 item 5 and the loop below hides group 1.
			if (suggestItem[i] != -1)
			{
				suggestScripts[suggestItemIdx] = ItemGroups[suggestItemIdx].GetComponent(typeof(SuggestItemInfo)) as SuggestItemInfo;
				suggestScripts[suggestItemIdx].mainItemType = isWeapon ? i : 3;
				suggestScripts[suggestItemIdx].mainItemID = suggestItem[i];
				suggestScripts[suggestItemIdx].isWeaponPage = isWeapon;
				suggestScripts[suggestItemIdx].UpdateItemInfo();
				suggestItemIdx++;
			}
		}
		
		GameObject gObject = null;
		for( int j = suggestItemIdx; j < ItemGroups.Length; j++)
		{
			gObject = ItemGroups[j].gameObject;
			gObject.SetActiveRecursively(false);
		}
	}
	
	public virtual IEnumerator handleBack()
	{
		// Saves, then waits one frame before looking for the result screen. The page hides even
		// when that object or its handler is missing.
		storeData();
		yield return null;
					
		GameObject gameResultObject = GameObject.Find("GameResultObject");
		
		if (gameResultObject == null)
		{
			if (Debug.isDebugBuild)
				Debug.LogError("找不到 gameResultObject 物件");
		}
		else
		{
			GameResultHandler gameResultHandler = gameResultObject.GetComponent(typeof(GameResultHandler)) as GameResultHandler;
			if (gameResultHandler == null)
			{
				if (Debug.isDebugBuild)
					Debug.LogError("找不到 gameResultHandler 物件");
			}
			else
				gameResultHandler.showGameResult(true);
		}
		showPage( false);
	}
	
	public virtual void Update()
	{
		if (isPause) return;
		
		if (!isWeapon && Utility.onBack_check())
		{
			OnButtonQuit();
			return;
		}
		
		// The store button is checked only while the next button is not focused.
		if (Utility.onButtonFocused_check(nextButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
		{
			if (Utility.onButtonClicked_check(nextButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
			{
				if (isWeapon)    
					OnButtonPlay();
				else
					OnButtonQuit();
			}
		}
		else if (Utility.onButtonFocused_check(storeButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
		{
			if (Utility.onButtonClicked_check(storeButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
			{
				OnButtonStore();
			}	
		}
	}
	
	public virtual void updateMoney()
	{
		currentMoney =  ConstInstance.getPlayerMoney();
		board_money.text = string.Empty + currentMoney;
		board_money.material.color = currentMoney != 0 ? Color.white : Color.red;
	}
	
	public virtual void storeData()
	{
		// Both records are stored before the file is written and cloud data is set.
		ConstInstance.storeData( StoreDataType.Equipments, true);
		ConstInstance.storeData( StoreDataType.PlayerInfo, true);
		ConstInstance.writeFile();
		ConstInstance.setCloudData();
	}

	
	public virtual void OnButtonPlay()
	{
		isPause = true;
		PlaySound(0);
		storeData();
		// Loads the level selected for the current game mode. isPause blocks further clicks
		// meanwhile.
		LevelLoadFade.FadeAndLoadLevel(ConstInstance.mainLevelName[(int) ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int) ConstInstance.gameMode]], 0.5F);
	}
	
	
	public virtual void OnButtonQuit()
	{
		isPause = true;
		PlaySound(2);
		StartCoroutine_Auto(handleBack());
	}
	
	
	public virtual void OnButtonStore()
	{
		PlaySound(0);
		
		// The store's default offer is Gold1 when the Gold4 status is set, otherwise Gold4.
		if (IAPData.instance.getItemStatus(IAPData.Item_Idx_Gold4))
			ConstInstance.iapDefaultIdx = IAPData.Item_Idx_Gold1;
		else
			ConstInstance.iapDefaultIdx = IAPData.Item_Idx_Gold4;
		
		if (!isWeapon)
		{
			storeData();
			// The non-weapon page saves and restores timeScale to 1 before leaving.
			Time.timeScale = 1.0F;
		}
		
		LevelLoadFade.FadeAndLoadLevel("ProductStore", 0.5F);
	}
}

/// <summary>
/// One suggested item slot. It shows the picture, a name or armor label, the price and a buy
/// button. It buys with coins, topping up through in-app purchase first when those flags are on.
/// </summary>
[Serializable]
public class SuggestItemInfo : MonoBehaviour
{
	public bool isWeaponPage;
	public int mainItemType = -1;
	public int mainItemID = -1;
	public GUITexture mainItemTexture;
	public GUIText itemName;
	public GUIText itemPrice;
	public GUITexture iconPrice;
	public GUITexture buyButtonTexture;
	public GUITexture equippedTexture;
	public GUITexture armorTexture;
	/// <summary>
	/// Indexed by mainItemID, so type-3 suggestions need IDs 0 to 3.
	/// </summary>
	private String[] armorTextureName = new String[] {"font_armor_0", "font_armor_1", "font_armor_2", "font_armor_3"};
	private String   armorTextureNamePrefix = "FENCPage/";
	
	public AudioDynamicObject playSoundScript;
	private CustomButton buyButton;
	
	private String[] itemInfo;
	
	private bool doUpdateItemInfo;
	private bool showItem = true;

	private bool hasBuy;
	private bool isPause;

	public virtual void Awake()
	{
		// Uses isWeaponPage as it stands at Awake. Later assignments from showSuggestItem do not
		// re-toggle these two.
		itemName.enabled = isWeaponPage;
		armorTexture.enabled = !isWeaponPage;
	}
	
	
	public virtual void Start()
	{
		buyButton = new CustomButton(buyButtonTexture);
	}
	
	
	public virtual void PlaySound( int idx)
	{
		if (playSoundScript != null)
			playSoundScript.PlaySound(idx);
	}
	
	
	public virtual void showItemInfo( bool isShow)
	{
		// Skips work when the state is unchanged. Only direct children of this transform are
		// toggled.
		if (showItem == isShow) return;
		showItem = isShow;

		foreach (Transform item in transform) {
			if (item.guiText) {
				item.guiText.enabled = showItem;
			}
			
			if (item.guiTexture) {
				item.guiTexture.enabled = showItem;
			}
		}
	}
	
	
	public virtual void UpdateItemInfo()
	{
		if (mainItemID == -1)
			showItemInfo(false);
		else
		{
			showItemInfo(true);
			
			itemInfo = StoreItemSelect.getItemInfo( mainItemType, mainItemID);
			mainItemTexture.texture = Resources.Load(("GUI/" + itemInfo[LevelData.ITEM_MINI_TEXTURE]), typeof(Texture2D)) as Texture2D;
			
			if (isWeaponPage)
			{
				itemName.text = itemInfo[LevelData.ITEM_ITEM_NAME];
			}
			else
			{
				armorTexture.texture = Resources.Load((armorTextureNamePrefix + armorTextureName[mainItemID]), typeof(Texture2D)) as Texture2D;
			}
			
			if (!hasBuy)
			{
				int price = StoreItemSelect.getMainItemPrice(mainItemType, mainItemID);
				itemPrice.text = string.Empty + price;
				itemPrice.material.color = StoreItemSelect.getMoney() < price ? Color.red : Color.white;
			}
			
			// After a purchase, the equipped marker replaces the price and buy button.
			iconPrice.enabled = !hasBuy;
			itemPrice.enabled = !hasBuy;
			buyButtonTexture.enabled = !hasBuy;
			equippedTexture.enabled = hasBuy;
		}
		
		doUpdateItemInfo = false;
	}
	
	
	public virtual void Update()
	{
		if (isPause) return;
		
		if (doUpdateItemInfo)
			UpdateItemInfo();
		
		if (Utility.onButtonFocused_check(buyButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
		{
			if (Utility.onButtonClicked_check(buyButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
			{
				// OnButtonBuy sets isPause, which blocks further clicks until the coroutine ends.
				StartCoroutine(OnButtonBuy());
			}	
		}
	}
	
	
	public virtual IEnumerator OnButtonBuy()
	{
		isPause = true;
		if (ConstInstance.useFENC_CMIAP || ConstInstance.useFENC_MMIAP || ConstInstance.useFENC_CTIAP)
		{
			int needMoney = StoreItemSelect.getMainItemPrice(mainItemType, mainItemID) - ConstInstance.getPlayerMoney();
			
			if (Debug.isDebugBuild)
				Debug.Log("OnButtonBuy needMoney: " + needMoney);
					
			if (needMoney > 0)
			{
				// Buys the smallest of the first three gold packs that covers the shortfall. If
				// entry 0 is too small and entry 1 suffices, Gold1 + 1 is bought. If none
				// suffices, Gold1 stays.
				int itemIdx = IAPData.Item_Idx_Gold1;
				for (int i = 0; i < 3; i++)
				{
					if (needMoney <= IAPData.iapAddMoneyList[i])
					{
						itemIdx += i;
						break;
					}
				}
				
				yield return IAPData.instance.StartCoroutine(IAPData.instance.doItemPurchase(itemIdx));
				
                if (Debug.isDebugBuild)
                    Debug.Log("SuggestItemInfo OnButtonBuy, isPurchaseSucceeded: " + IAPData.instance.isPurchaseSucceeded());
				if (IAPData.instance.isPurchaseSucceeded())
					IAPData.instance.PurchaseWork(itemIdx);
			}
		}
		
		// The coin purchase is tried whether or not a top-up happened. A failed check plays sound
		// 1.
		if (!setItemStatus())
			PlaySound(1);
		
		isPause = false;
	}
	
	
	public virtual bool setItemStatus()
	{
		int price = StoreItemSelect.getMainItemPrice(mainItemType, mainItemID);

		if (ConstInstance.getPlayerMoney() < price)
			return false;

		if (mainItemType == 3)
			PlaySound(4);
		else
			PlaySound(3);
			
		ConstInstance.setPlayerMoney(-price);
		
		// Column 2 gets the sub-item bonus, and column 1 becomes 2 for the new item. The
		// previously equipped item of this type drops to 1, unless the index is -1, meaning none.
		ConstInstance.StoreItemData[mainItemType][mainItemID][2] = int.Parse(LevelData.ItemFullData[mainItemType][mainItemID][LevelData.ITEM_SUBITEM_BONUS]);
		ConstInstance.StoreItemData[mainItemType][mainItemID][1] = 2;
		if (ConstInstance.playerInfo.EquipmentIndex[mainItemType] != -1)
			ConstInstance.StoreItemData[mainItemType][(ConstInstance.playerInfo.EquipmentIndex[mainItemType])][1] = 1;
		ConstInstance.playerInfo.EquipmentIndex[mainItemType] = mainItemID;
		hasBuy = true;
		
		// The flag makes Update redraw this slot next frame. The upward messages ask this object
		// and its parents to run updateMoney and UpdateItemInfo.
		doUpdateItemInfo = true;
		SendMessageUpwards("updateMoney");
		SendMessageUpwards("UpdateItemInfo");
		
		ConstInstance.setGunRemindData(mainItemType, mainItemID, 2);
		ConstInstance.setAllNewGunRemindData();
		
		return true;
	}
}
