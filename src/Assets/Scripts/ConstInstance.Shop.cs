using UnityEngine;

// The store's part of the game's state: the player's money and equipment, the items owned (Equipments record),
// the "new item" marks (GunRemind record), the in-app purchases owned (Product record) and the equipped guns' look.
public partial class ConstInstance
{
	// The player: money, equipped item of each type (-1 none), free bullets and grenades (PlayerInfo record).
	public static PlayerInfo playerInfo = newPlayerInfo();

	// [type][item] = {item index, status 0 locked / 1 owned / 2 equipped, rounds or armour durability} (Equipments record).
	public static int[][][] StoreItemData = newStoreItemData();

	// [type][item]: 0 nothing, 1 new in the store (the player can now buy it), 2 seen (GunRemind record).
	public static int[][] GunRemindData = newGunRemindData();

	// IAPData items: 1 bought (Product record).
	public static int[] itemStatus = new int[IAPData.ItemCode.Length];

	// The item the product store shows first.
	public static int iapDefaultIdx = IAPData.Item_Idx_Gold1;

	// The store menu was opened from a level's result page (Play goes on to the next level).
	public static bool openStorefromGame = false;

	// China Mobile MM billing: this game's application id and key.
	public static string AppID_FENC_MM = "300008812345";
	public static string AppKey_FENC_MM = "8C46A8BD19CB5CCB";

	// {type, item} of the guns the Korean daily gift gives.
	public static int[] GiftIdxZombie = new int[] {0, 13};
	public static int[] GiftIdxM249 = new int[] {0, 11};
	public static int[] GiftIdxM134 = new int[] {0, 15};

	// Per level: [mode][main level][sub level] = {free bullets asked, free grenades asked}.
	private static int[][][][] supplyRemindData = null;

	// Shell case and muzzle flash offsets in the player's view, by weapon slot.
	private static Vector3[] weaponParticlePosition = new Vector3[] { new Vector3(0.35f, -0.25f, 0.6f), new Vector3(0.3f, -0.3f, 0.5f) };
	private static Vector3[] fireLightParticlePosition = new Vector3[] { new Vector3(0.25f, -0.15f, 1.2f), new Vector3(0.2f, -0.2f, 0.9f) };

	/// <summary>
	/// A new game's player, with PlayerInfo's own default money, free bullets and free grenades;
	/// readShopRecord overwrites them from the save.
	/// </summary>
	private static PlayerInfo newPlayerInfo()
	{
		PlayerInfo info = new PlayerInfo();
		info.money = info.moneyDefaultValue;
		info.freeBullet = info.freeBulletDefaultValue;
		info.freeGrenade = info.freeGrenadeDefaultValue;
		return info;
	}

	// A new game owns and equips the first item of each type the player starts with (PlayerInfo.EquipmentIndex).
	private static int[][][] newStoreItemData()
	{
		// A fresh PlayerInfo, not playerInfo, so the starting equipment never depends on what has
		// been loaded or changed.
		int[] equipped = new PlayerInfo().EquipmentIndex;
		int[][][] data = new int[LevelData.ItemFullData.Length][][];
		for (int type = 0; type < data.Length; type++)
		{
			data[type] = new int[LevelData.ItemFullData[type].Length][];
			for (int item = 0; item < data[type].Length; item++)
			{
				bool isEquipped = (equipped[type] == item);
				// An equipped starting item gets its ITEM_SUBITEM_BONUS as its count; every other
				// item starts locked with a count of 0.
				data[type][item] = new int[] {item, isEquipped ? (int)eEquipmentType.EQUIPED : 0, isEquipped ? int.Parse(LevelData.ItemFullData[type][item][LevelData.ITEM_SUBITEM_BONUS]) : 0};
			}
		}
		return data;
	}

	private static int[][] newGunRemindData()
	{
		int[][] data = new int[LevelData.ItemFullData.Length][];
		for (int type = 0; type < data.Length; type++)
			data[type] = new int[LevelData.ItemFullData[type].Length];
		return data;
	}

	public static PlayerInfo getPlayerInfo()
	{
		return playerInfo;
	}

	public static int getPlayerMoney()
	{
		return playerInfo.money;
	}

	// Adds money (a negative amount spends it).
	public static void setPlayerMoney(int money)
	{
		playerInfo.updatePlayerMoney(money);
	}

	// Adds money and keeps it in the save.
	public static void updatePlayerMoney(int money)
	{
		setPlayerMoney(money);
		// true writes the record now.
		storeData(StoreDataType.PlayerInfo, true);
	}

	public static int getEquipmentIndex(int type)
	{
		return playerInfo.EquipmentIndex[type];
	}

	public static void setEquipmentIndex(int type, int index)
	{
		playerInfo.EquipmentIndex[type] = index;
	}

	// After a level: the rounds and armour left go back to the items; true when some of them need buying.
	public static bool updateEquipmentInfo()
	{
		// playerInfo writes the counts back to the items first, so the saved Equipments record
		// holds what is left.
		bool resupply = playerInfo.updateEquipmentInfo();
		storeData(StoreDataType.Equipments, true);
		return resupply;
	}

	public static int[][][][] supplyRemind
	{
		get
		{
			// Built on first use with all zeros.
			if (supplyRemindData == null)
			{
				supplyRemindData = new int[MainLevelData.Length][][][];
				for (int mode = 0; mode < supplyRemindData.Length; mode++)
				{
					supplyRemindData[mode] = new int[MainLevelData[mode].Length][][];
					for (int level = 0; level < supplyRemindData[mode].Length; level++)
					{
						// Sub levels run from 0 to MAX_SUBLEVEL inclusive, so there are
						// MAX_SUBLEVEL + 1 entries.
						supplyRemindData[mode][level] = new int[MAX_SUBLEVEL + 1][];
						for (int sub = 0; sub <= MAX_SUBLEVEL; sub++)
							supplyRemindData[mode][level][sub] = new int[2];
					}
				}
			}
			return supplyRemindData;
		}
	}

	// True when an equipped gun, the grenades or the armour is short and the player has the money to refill it.
	public static bool checkBuyBulletRemind()
	{
		for (int type = 0; type < StoreItemData.Length; type++)
		{
			int item = playerInfo.EquipmentIndex[type];
			// Type 1 is never checked, and -1 (nothing equipped) would index out of range.
			if (type == 1 || item == -1)
				continue;
			// Returns at the first short, affordable type; the rest are not looked at.
			if (StoreItemData[type][item][2] < int.Parse(LevelData.ItemFullData[type][item][LevelData.ITEM_SUBITEM_LIMIT])
				&& getPlayerMoney() >= StoreItemSelect.getSubItemPrice(type, item))
				return true;
		}
		return false;
	}

	public static void setGunRemindData(int type, int item, int remind)
	{
		GunRemindData[type][item] = remind;
	}

	// Marks new the locked items the player has the money for, and unmarks the unseen ones he no longer can pay.
	public static void setAllNewGunRemindData()
	{
		for (int type = 0; type < StoreItemData.Length; type++)
		{
			for (int item = 0; item < StoreItemData[type].Length; item++)
			{
				// Only locked items (status 0) take part; owned and equipped ones keep their mark.
				if (StoreItemData[type][item][1] != 0)
					continue;
				bool canBuy = getPlayerMoney() >= int.Parse(LevelData.ItemFullData[type][item][LevelData.ITEM_COST]);
				// A seen mark (2) is never changed here, so an item that was looked at is not
				// marked new again when the player can pay for it once more.
				if (canBuy && GunRemindData[type][item] == 0)
					GunRemindData[type][item] = 1;
				else if (!canBuy && GunRemindData[type][item] == 1)
					GunRemindData[type][item] = 0;
			}
		}
	}

	// Per item type: true when the store has a new item of it.
	public static bool[] getGunRemindState()
	{
		// Marks are refreshed against the current money first, so the state follows the latest
		// spending.
		setAllNewGunRemindData();
		bool[] state = new bool[GunRemindData.Length];
		for (int type = 0; type < GunRemindData.Length; type++)
		{
			for (int item = 0; item < GunRemindData[type].Length; item++)
			{
				if (GunRemindData[type][item] == 1)
					state[type] = true;
			}
		}
		return state;
	}

	// The equipped gun's look: slot 0 primary, 1 secondary, 2 grenade.
	public static GameObject getWeaponParticle(int slot)
	{
		// The name comes from the slot and the equipped index, e.g. slot 0 with item 3 equipped
		// loads Prefab/ShellCase_0_3; Resources.Load gives null when there is no such prefab.
		return (GameObject)Resources.Load("Prefab/ShellCase_" + slot + "_" + getEquipmentIndex(slot), typeof(GameObject));
	}

	public static Vector3 getWeaponParticlePosition(int slot)
	{
		// A slot past the table gets Vector3.zero.
		return (slot < weaponParticlePosition.Length) ? weaponParticlePosition[slot] : Vector3.zero;
	}

	public static GameObject getFireLightParticle(int slot)
	{
		return (GameObject)Resources.Load("Prefab/FireLight_" + slot + "_" + getEquipmentIndex(slot), typeof(GameObject));
	}

	public static Vector3 getFireLightParticlePosition(int slot)
	{
		return (slot < fireLightParticlePosition.Length) ? fireLightParticlePosition[slot] : Vector3.zero;
	}

	public static Texture getWeaponNoramlAim(int slot)
	{
		return loadWeaponAim(slot);
	}

	// A sniper gun's ITEM_AIM_TEXTURE is its scope.
	public static Texture2D getWeaponSniperAim(int slot)
	{
		return loadWeaponAim(slot);
	}

	private static Texture2D loadWeaponAim(int slot)
	{
		// The slot is used as the item type index.
		return (Texture2D)Resources.Load("GUI/Aim/" + LevelData.ItemFullData[slot][getEquipmentIndex(slot)][LevelData.ITEM_AIM_TEXTURE], typeof(Texture2D));
	}

	// The store's records, each one string: see readShopRecord/writeShopRecord for the layouts.
	static partial void storeShopData(StoreDataType type, bool save)
	{
		// Other record types are ignored here.
		if (type != StoreDataType.PlayerInfo && type != StoreDataType.Equipments && type != StoreDataType.Product && type != StoreDataType.GunRemind)
			return;
		if (save)
			PreviewLabs.PlayerPrefs.SetString(type.ToString(), writeShopRecord(type));
		else
			readShopRecord(type, PreviewLabs.PlayerPrefs.GetString(type.ToString()));
	}

	// PlayerInfo: "money,equipped0,equipped1,equipped2,equipped3,freeBullet,freeGrenade,showHelpCnt".
	// Equipments: per type (';') per item ('|') "status,count". GunRemind: per type (';') the marks (',').
	// Product: the item statuses (',').
	private static string writeShopRecord(StoreDataType type)
	{
		string text = "";
		if (type == StoreDataType.PlayerInfo)
		{
			text = playerInfo.money.ToString();
			for (int i = 0; i < playerInfo.EquipmentIndex.Length; i++)
				text += "," + playerInfo.EquipmentIndex[i];
			// Flags are written as 1 or 0; readShopRecord takes only "1" as true.
			text += "," + (playerInfo.freeBullet ? 1 : 0) + "," + (playerInfo.freeGrenade ? 1 : 0) + "," + playerInfo.showHelpCnt;
		}
		else if (type == StoreDataType.Equipments)
		{
			for (int t = 0; t < StoreItemData.Length; t++)
			{
				// E.g. two types of two items each: "2,30|0,0;1,5|0,0".
				if (t > 0)
					text += ";";
				for (int i = 0; i < StoreItemData[t].Length; i++)
					text += (i > 0 ? "|" : "") + StoreItemData[t][i][1] + "," + StoreItemData[t][i][2];
			}
		}
		else if (type == StoreDataType.GunRemind)
		{
			for (int t = 0; t < GunRemindData.Length; t++)
				text += (t > 0 ? ";" : "") + string.Join(",", System.Array.ConvertAll(GunRemindData[t], v => v.ToString()));
		}
		else
			text = string.Join(",", System.Array.ConvertAll(itemStatus, v => v.ToString()));
		return text;
	}

	// Reads back what the save holds; values of items the save does not know keep their new-game values.
	private static void readShopRecord(StoreDataType type, string text)
	{
		if (type == StoreDataType.PlayerInfo)
		{
			string[] v = text.Split(',');
			int n = playerInfo.EquipmentIndex.Length;
			// Money, n indices, two flags and the help count make n + 4 fields (8 with 4 types); a
			// shorter record leaves playerInfo as it is.
			if (v.Length < n + 4)
				return;
			playerInfo.money = int.Parse(v[0]);
			for (int i = 0; i < n; i++)
				playerInfo.EquipmentIndex[i] = int.Parse(v[1 + i]);
			playerInfo.freeBullet = v[1 + n] == "1";
			playerInfo.freeGrenade = v[2 + n] == "1";
			playerInfo.showHelpCnt = int.Parse(v[3 + n]);
		}
		else if (type == StoreDataType.Equipments)
		{
			string[] types = text.Split(';');
			// Types and items past the current tables are skipped, so a save made with larger
			// tables still reads.
			for (int t = 0; t < types.Length && t < StoreItemData.Length; t++)
			{
				string[] items = types[t].Split('|');
				for (int i = 0; i < items.Length && i < StoreItemData[t].Length; i++)
				{
					string[] v = items[i].Split(',');
					StoreItemData[t][i][1] = int.Parse(v[0]);
					StoreItemData[t][i][2] = int.Parse(v[1]);
				}
			}
		}
		else if (type == StoreDataType.GunRemind)
		{
			string[] types = text.Split(';');
			for (int t = 0; t < types.Length && t < GunRemindData.Length; t++)
			{
				string[] v = types[t].Split(',');
				for (int i = 0; i < v.Length && i < GunRemindData[t].Length; i++)
					GunRemindData[t][i] = int.Parse(v[i]);
			}
		}
		else
		{
			string[] v = text.Split(',');
			for (int i = 0; i < v.Length && i < itemStatus.Length; i++)
				itemStatus[i] = int.Parse(v[i]);
		}
	}
}
