/*
 * Sells and grants the game's in-app items, with the item index as the one key into ItemCode,
 * isConsumable, Stage2ItemIndex and ConstInstance.itemStatus. One IAPData lives across scenes: the
 * instance getter finds or creates it and Awake destroys any later copy. doItemPurchase, run as a
 * coroutine, sends the item's code to the first back-end whose ConstInstance flag is on, and
 * isPurchaseSucceeded reports the outcome afterwards. PurchaseWork and both setItemStatus
 * overloads grant items through applyItemStatus, which marks the item owned and applies its
 * effect.
 */
using UnityEngine;
using System.Collections;

// The game's in-app purchases: the items on sale, buying one through the billing back-end of this build's channel,
// and what each item gives. Kept across scenes.
public class IAPData : MonoBehaviour
{
	public const int Item_Idx_RemoveAds = 0;
	public const int Item_Idx_Gold1 = 1;
	public const int Item_Idx_Gold2 = 2;
	public const int Item_Idx_Gold3 = 3;
	public const int Item_Idx_Gold4 = 4;
	public const int Item_Idx_PassAllStage = 5;
	public const int Item_Idx_FreeBullets = 6;
	public const int Item_Idx_FreeGrenades = 7;
	public const int Item_FENC_Revive = 8;
	/// <summary>
	/// Each unlock item follows its group's first index in order, e.g. survival stage 3 is 9 + 2 =
	/// 11, "item_survival3".
	/// </summary>
	public const int Item_FENC_UnlockSurvival1 = 9;		// survival stages 1..8: 9..16
	public const int Item_FENC_UnlockCampaign1 = 17;	// campaign stages 1..8: 17..24
	public const int Item_FENC_UnlockMinigame1 = 25;	// minigames 1..2: 25..26

	public static string[] ItemCode = new string[] {
		"item_removeads",
		"item_gold1", "item_gold2", "item_gold3", "item_gold4",
		"item_passallstage",
		"item_freebullets", "item_freegrenades",
		"item_revive",
		"item_survival1", "item_survival2", "item_survival3", "item_survival4",
		"item_survival5", "item_survival6", "item_survival7", "item_survival8",
		"item_campaign1", "item_campaign2", "item_campaign3", "item_campaign4",
		"item_campaign5", "item_campaign6", "item_campaign7", "item_campaign8",
		"item_minigame1", "item_minigame2"
	};

	// Gold packs and revives can be bought again and again; the others are owned once bought.
	public static bool[] isConsumable = new bool[] {
		false,
		true, true, true, true,
		false,
		false, false,
		true,
		false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false,
		false, false
	};

	// The coins of the gold packs Gold1..Gold4.
	public static int[] iapAddMoneyList = new int[] {10000, 30000, 80000, 200000};

	// [GameMode][main level] the item that unlocks the stage.
	public static int[][] Stage2ItemIndex = new int[][] {
		new int[] {17, 18, 19, 20, 21, 22, 23, 24},
		new int[] {9, 10, 11, 12, 13, 14, 15, 16},
		new int[] {25, 26}
	};

	/// <summary>
	/// Set only by Awake; the getter reads it, so every caller reaches the surviving object.
	/// </summary>
	private static IAPData _instance = null;
	private bool purchaseSucceeded = false;

	public static IAPData instance
	{
		get
		{
			// On a miss the new object's Awake runs during AddComponent and sets _instance, so the
			// return below sees it.
			if (_instance == null)
			{
				_instance = (IAPData)FindObjectOfType(typeof(IAPData));
				if (_instance == null)
					new GameObject("IAPData").AddComponent(typeof(IAPData));
			}
			return _instance;
		}
	}

	public void Awake()
	{
		// A second IAPData, e.g. one built again when a scene reloads, removes its whole
		// GameObject and leaves the first one in charge.
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
		// Ads are switched off again at every start once the remove-ads item is owned, since the
		// flags it clears are not saved here.
		if (getItemStatus(Item_Idx_RemoveAds))
			removeAds();
	}

	// China Mobile CM keeps the one-time items bought: get them back.
	public void Start()
	{
		// Copies on their way to being destroyed, and builds without the CM back-end, skip the
		// query.
		if (_instance != this || !ConstInstance.useFENC_CMIAP)
			return;
		System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
		// Only one-time items are asked for, e.g. "item_removeads" and "item_campaign1"; gold
		// packs and revives are skipped.
		for (int i = 0; i < ItemCode.Length; i++)
		{
			if (!isConsumable[i])
				ids.Add(ItemCode[i]);
		}
		getCMManager().queryInventory(ids.ToArray());
		ConstInstance.writeFile();
	}

	// Asks this build's billing back-end for the item and waits for its answer (isPurchaseSucceeded()).
	public IEnumerator doItemPurchase(int idx)
	{
		// Reset first, so a call that finds no back-end or stops early reports failure.
		purchaseSucceeded = false;
		string code = ItemCode[idx];
		if (Debug.isDebugBuild)
			Debug.Log("IAPData doItemPurchase, idx=" + idx + ", code=" + code);

		if (ConstInstance.useFENC_CMIAP)
		{
			CMBillingAndroidManager cm = getCMManager();
			cm.isPurchaseSucceeded = false;
			yield return cm.StartCoroutine(cm.Billing(code, isConsumable[idx]));
			// A one-time item also counts as bought when CM's activate flag for its code is
			// already set, e.g. an item owned before.
			purchaseSucceeded = cm.isPurchaseSucceeded || (!isConsumable[idx] && CmBillingAndroid.Instance.GetActivateFlag(code));
		}
		else if (ConstInstance.useFENC_MMIAP)
		{
			MMBillingAndroidManager mm = getMMManager();
			// MM billing is initialised on demand, before the first purchase that finds it
			// unsupported.
			if (!mm.isBillingSupported)
				yield return mm.StartCoroutine(mm.IABInit());
			mm.isPurchaseSucceeded = false;
			yield return mm.StartCoroutine(mm.Billing(code));
			purchaseSucceeded = mm.isPurchaseSucceeded;
		}
		else if (ConstInstance.useFENC_CTIAP)
		{
			CTBillingAndroidManager ct = getCTManager();
			ct.isPurchaseSucceeded = false;
			yield return ct.StartCoroutine(ct.Billing(code));
			purchaseSucceeded = ct.isPurchaseSucceeded;
		}
		else if (ConstInstance.useTStoreIAP)
		{
			TStoreInAppManager tstore = TStoreInAppManager.Instance;
			yield return tstore.StartCoroutine(tstore.PopPurchaseDlg(code, "", "", ""));
			purchaseSucceeded = tstore.isPurchaseSucceeded;
		}
		else if (ConstInstance.useLGIAP)
		{
			LGInAppManager lg = LGInAppManager.Instance;
			yield return lg.StartCoroutine(lg.PopPurchaseDlg(code, "", ""));
			purchaseSucceeded = lg.isPurchaseSucceeded;
		}
		else if (ConstInstance.useKTIAP)
		{
			KTInAppManager kt = KTInAppManager.Instance;
			yield return kt.StartCoroutine(kt.PopPurchaseDlg(code));
			purchaseSucceeded = kt.isPurchaseSucceeded;
		}
		else if (ConstInstance.useAndroidIAB)
		{
			MyGoogleIABEventListener google = getGoogleListener();
			yield return google.StartCoroutine(google.purchaseProduct(code, isConsumable[idx]));
			purchaseSucceeded = google.isPurchaseSucceeded;
		}
		else if (Debug.isDebugBuild)
			Debug.Log("IAPData doItemPurchase: this build has no billing");
	}

	public bool isPurchaseSucceeded()
	{
		return purchaseSucceeded;
	}

	// Gives the item bought: gold packs add their coins; every item is then the player's (setItemStatus).
	public void PurchaseWork(int idx)
	{
		// Only indexes 1 to 4 add coins: Gold3 (3) reads iapAddMoneyList[3 - 1] = 80000.
		if (idx >= Item_Idx_Gold1 && idx <= Item_Idx_Gold4)
		{
			ConstInstance.setPlayerMoney(iapAddMoneyList[idx - Item_Idx_Gold1]);
			ConstInstance.storeData(StoreDataType.PlayerInfo, true);
		}
		// Gold packs are marked owned too, though isConsumable lets them be bought again.
		setItemStatus(idx);
	}

	public bool getItemStatus(int idx)
	{
		return ConstInstance.itemStatus[idx] == 1;
	}

	// The item is the player's, and what it keeps giving takes effect; saved.
	public void setItemStatus(int idx)
	{
		// The item takes effect before it is saved, and the file is written at once.
		applyItemStatus(idx);
		ConstInstance.storeData(StoreDataType.Product, true);
		ConstInstance.writeFile();
	}

	// A back-end tells which of its items the player owns.
	public void setItemStatus(string productId, bool active, bool save)
	{
		// Codes this table does not know, and items reported as not owned, change nothing; this
		// overload writes no file, and with save false it stores nothing either.
		int idx = System.Array.IndexOf(ItemCode, productId);
		if (idx < 0 || !active)
			return;
		applyItemStatus(idx);
		if (save)
			ConstInstance.storeData(StoreDataType.Product, true);
	}

	private void applyItemStatus(int idx)
	{
		// Revive (8) ends here with only its status set, as no branch below and no entry of
		// Stage2ItemIndex matches it.
		ConstInstance.itemStatus[idx] = 1;
		if (idx == Item_Idx_RemoveAds)
			removeAds();
		else if (idx == Item_Idx_PassAllStage)
			ConstInstance.UnlockAllStage(true);
		else if (idx == Item_Idx_FreeBullets)
		{
			ConstInstance.playerInfo.freeBullet = true;
			ConstInstance.playerInfo.updateFreeBullet();
			ConstInstance.storeData(StoreDataType.PlayerInfo, true);
			ConstInstance.storeData(StoreDataType.Equipments, true);
		}
		else if (idx == Item_Idx_FreeGrenades)
		{
			ConstInstance.playerInfo.freeGrenade = true;
			ConstInstance.playerInfo.updateFreeGrenade();
			ConstInstance.storeData(StoreDataType.PlayerInfo, true);
			ConstInstance.storeData(StoreDataType.Equipments, true);
		}
		else
		{
			// Stage items are found by searching every mode: idx 19 is at mode 0, level 2, so
			// MainLevelData[0][2] becomes 1.
			for (int mode = 0; mode < Stage2ItemIndex.Length; mode++)
			{
				int level = System.Array.IndexOf(Stage2ItemIndex[mode], idx);
				if (level < 0)
					continue;
				ConstInstance.MainLevelData[mode][level] = 1;
				// The stage's first sub-level is opened only if it is still 0, so a higher saved
				// value stays as it is.
				if (ConstInstance.SubLevelData[mode][level][0][0] == 0)
					ConstInstance.SubLevelData[mode][level][0][0] = 1;
				ConstInstance.storeData(StoreDataType.StageStatus, true);
				ConstInstance.storeData(StoreDataType.LevleStatus, true);
			}
		}
	}

	// No more banners once the player has paid to remove them.
	private void removeAds()
	{
		ConstInstance.useAdMob = false;
		ConstInstance.useAdwo = false;
		ConstInstance.useUmeng = false;
		ConstInstance.useDianJinOfferBanner = false;
	}

	// The back-ends answer on objects of their own names.
	private CMBillingAndroidManager getCMManager()
	{
		// Builds the manager under its own name when none is registered, then reads Instance again
		// for the caller.
		if (CMBillingAndroidManager.Instance == null)
			new GameObject("CMBillingAndroidManager").AddComponent(typeof(CMBillingAndroidManager));
		return CMBillingAndroidManager.Instance;
	}

	private MMBillingAndroidManager getMMManager()
	{
		if (MMBillingAndroidManager.Instance == null)
			new GameObject("MMBillingAndroidManager").AddComponent(typeof(MMBillingAndroidManager));
		return MMBillingAndroidManager.Instance;
	}

	private CTBillingAndroidManager getCTManager()
	{
		if (CTBillingAndroidManager.Instance == null)
			new GameObject("CTBillingAndroidManager").AddComponent(typeof(CTBillingAndroidManager));
		return CTBillingAndroidManager.Instance;
	}

	private MyGoogleIABEventListener getGoogleListener()
	{
		// The Main scene's listener, kept across scenes, is found first; a new one is made and
		// kept likewise only when none exists.
		MyGoogleIABEventListener google = (MyGoogleIABEventListener)FindObjectOfType(typeof(MyGoogleIABEventListener));
		if (google == null)
		{
			GameObject plugin = new GameObject("MyGoogleIABEventListener");
			DontDestroyOnLoad(plugin);
			google = (MyGoogleIABEventListener)plugin.AddComponent(typeof(MyGoogleIABEventListener));
		}
		return google;
	}
}
