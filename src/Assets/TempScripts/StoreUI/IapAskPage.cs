/*
 * Shows a store page when the player's coins fall short of an item's price and offers a gold pack
 * to cover the gap. A caller asks through checkOutAskPage or checkOutBulletAskPage. showAskPage
 * returns false and shows nothing when the coins suffice; otherwise it picks the pack, activates
 * the page and lets Update take input. Yes runs the IAPData purchase coroutine and applies the
 * pack on success. Yes and no both close the page, refresh the store's sheets and unpause
 * StoreMain.
 */
using UnityEngine;
using System;
using System.Collections;
using Paladin.GUI;
using Paladin.Util;

// The store menu's "not enough coins" page (ko_KR builds): offers the gold pack that covers what is missing,
// bought through IAPData, then goes back to the store.
[Serializable]
public class IapAskPage : MonoBehaviour
{
	public StoreMain mainScript;
	public GUIText askText;
	public GUITexture yesTexture;
	public GUITexture noTexture;

	private CustomButton yesButton;
	private CustomButton noButton;
	private int goldItemIdx = IAPData.Item_Idx_Gold1;
	/// <summary>
	/// Starts true so Update ignores input until showAskPage opens the page.
	/// </summary>
	private bool isPause = true;

	public virtual void Awake()
	{
		yesButton = new CustomButton(yesTexture);
		noButton = new CustomButton(noTexture);
		if (mainScript == null)
			mainScript = (StoreMain)FindObjectOfType(typeof(StoreMain));
	}

	public virtual void Update()
	{
		if (isPause)
			return;
		if (Utility.onBack_check())
			OnButtonNo();
		else if (Utility.onButtonFocused_check(yesButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
		{
			if (Utility.onButtonClicked_check(yesButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
				StartCoroutine(OnButtonYes());
		}
		else if (Utility.onButtonFocused_check(noButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
		{
			if (Utility.onButtonClicked_check(noButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
				OnButtonNo();
		}
	}

	// Buying the item (kind, idx) costs more coins than the player has: the page opens.
	public virtual bool checkOutAskPage(int kind, int idx)
	{
		return showAskPage(StoreItemSelect.getMainItemPrice(kind, idx) - ConstInstance.getPlayerMoney());
	}

	// The same for the item's ammo (or armour repair).
	public virtual bool checkOutBulletAskPage(int kind, int idx)
	{
		return showAskPage(StoreItemSelect.getSubItemPrice(kind, idx) - ConstInstance.getPlayerMoney());
	}

	private bool showAskPage(int needMoney)
	{
		if (needMoney <= 0)
			return false;
		// When no pack covers the shortfall, the last one stays; otherwise the first entry of
		// iapAddMoneyList at least needMoney wins, e.g. with entries 100, 500, 1000 a shortfall of
		// 300 picks Item_Idx_Gold1 + 1.
		goldItemIdx = IAPData.Item_Idx_Gold1 + IAPData.iapAddMoneyList.Length - 1;
		for (int i = 0; i < IAPData.iapAddMoneyList.Length; i++)
		{
			if (needMoney <= IAPData.iapAddMoneyList[i])
			{
				goldItemIdx = IAPData.Item_Idx_Gold1 + i;
				break;
			}
		}
		gameObject.SetActiveRecursively(true);
		askText.text = "코인이 " + needMoney + " 부족합니다.\n" + IAPData.iapAddMoneyList[goldItemIdx - IAPData.Item_Idx_Gold1] + " 코인을 구매하시겠습니까?";
		isPause = false;
		return true;
	}

	public virtual IEnumerator OnButtonYes()
	{
		// Pausing first keeps Update from starting a second purchase while this one waits.
		isPause = true;
		mainScript.PlaySound((int)SM_SOUND_LIST.Button);
		yield return IAPData.instance.StartCoroutine(IAPData.instance.doItemPurchase(goldItemIdx));
		if (IAPData.instance.isPurchaseSucceeded())
		{
			IAPData.instance.PurchaseWork(goldItemIdx);
			mainScript.PlaySound((int)SM_SOUND_LIST.Buy);
		}
		else
			mainScript.PlaySound((int)SM_SOUND_LIST.Error);
		closePage();
	}

	public virtual void OnButtonNo()
	{
		isPause = true;
		mainScript.PlaySound((int)SM_SOUND_LIST.Back);
		closePage();
	}

	private void closePage()
	{
		gameObject.SetActiveRecursively(false);
		// Redraws the coins and item details so a pack just bought shows at once.
		mainScript.pSheetRight.updateMoney(0);
		mainScript.pSheetLeft.UpdateItemInfo();
		mainScript.pSheetButtom.UpdateItemInfo();
		mainScript.setPause(false);
	}
}
