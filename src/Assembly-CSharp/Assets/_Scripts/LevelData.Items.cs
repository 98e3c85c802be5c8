// The store's items: ItemFullData[type][item][column] (type 0 primary gun, 1 secondary gun, 2 grenade, 3 armour)
// and the guns' and grenades' figures, Weapons_Data_List[type][item][param].
public partial class LevelData
{
	// ItemFullData columns. Column 0 is the large picture (ITEM_LARGE_TEXTURE).
	[System.NonSerialized]
	public static int ITEM_ITEM_NAME = 1;
	[System.NonSerialized]
	public static int ITEM_CARD_TEXTURE = 2;
	[System.NonSerialized]
	public static int ITEM_MINI_TEXTURE = 3;
	[System.NonSerialized]
	public static int ITEM_AIM_TEXTURE = 4;			// "GUI/Aim/" picture: the crosshair, or the scope of a sniper gun
	[System.NonSerialized]
	public static int ITEM_COST = 5;				// price of the item
	[System.NonSerialized]
	public static int ITEM_SUBITEM_TEXTURE = 6;		// ammo, grenade box or armour picture
	/// <summary>
	/// Examples: "M4A1 Ammo" for a gun's box; armour rows hold the armour's name.
	/// </summary>
	[System.NonSerialized]
	public static int ITEM_SUBITEM_TEXT1 = 7;
	/// <summary>
	/// Examples: the calibre, such as "5.56 mm"; armour rows say "Repair".
	/// </summary>
	[System.NonSerialized]
	public static int ITEM_SUBITEM_TEXT2 = 8;
	/// <summary>
	/// M4A1: a box of 60 rounds costs 200, 300 rounds are carried at most, 180 come with the gun,
	/// and a pick-up gives 30.
	/// </summary>
	[System.NonSerialized]
	public static int ITEM_SUBITEM_COST = 9;		// price of one box; armour: price of a full repair
	[System.NonSerialized]
	public static int ITEM_SUBITEM_BUYCOUNT = 10;	// rounds in one box
	/// <summary>
	/// Pistols have a limit and bonus of 999 with a box price and count of 0. Grenades carry at
	/// most 15, which matches their magazine of 15 in Weapons_Data_List.
	/// </summary>
	[System.NonSerialized]
	public static int ITEM_SUBITEM_LIMIT = 11;		// most rounds carried; armour: full durability
	[System.NonSerialized]
	public static int ITEM_SUBITEM_BONUS = 12;		// rounds (durability) that come with the item
	[System.NonSerialized]
	public static int ITEM_SUBITEM_SUPPLY = 13;		// rounds of an ammo pick-up
	/// <summary>
	/// Kevlar Vest: durability 100, takes 30 percent of the damage, and a full repair costs 2000.
	/// </summary>
	[System.NonSerialized]
	public static int ITEM_SUBITEM_BLOCK = 14;		// armour: percent of the damage it takes
	/// <summary>
	/// In these rows the value runs from 0 to 7.
	/// </summary>
	[System.NonSerialized]
	public static int ITEM_SUGGEST_LIMIT = 15;		// suggested up to this main level

	// Damage up to this is a flash grenade: the damage is its flash time in seconds.
	[System.NonSerialized]
	public static float Grenade_Damage_Min = 5;

	/// <summary>
	/// Every row holds 16 strings, one for each column 0 to 15. A new column needs a new index
	/// constant and a value in every row. Numbers are kept as text and must parse as integers. Rows
	/// of each type follow the order of Weapons_Data_List[type]. That table has only types 0 to 2,
	/// so armour has no weapon figures. The Flash Grenade's power there is 3, which is not above
	/// Grenade_Damage_Min (5), so it flashes for 3 s.
	/// </summary>
	[System.NonSerialized]
	public static string[][][] ItemFullData = new string[][][] {
		new string[][] {
			new string[] {"item_m4a1", "M4A1", "card_m4a1", "mini_m4a1", "aim_rifle", "0", "bullet_556", "M4A1 Ammo", "5.56 mm", "200", "60", "300", "180", "30", "0", "0"},
			new string[] {"item_mp5", "MP5", "card_mp5", "mini_mp5", "aim_smg", "3000", "bullet_9mm", "MP5 Ammo", "9 mm", "150", "60", "360", "180", "30", "0", "1"},
			new string[] {"item_ak47", "AK47", "card_ak47", "mini_ak47", "aim_rifle", "6000", "bullet_762", "AK47 Ammo", "7.62 mm", "250", "60", "300", "150", "30", "0", "2"},
			new string[] {"item_ump45", "UMP45", "card_ump45", "mini_ump45", "aim_smg", "9000", "bullet_45", "UMP45 Ammo", ".45 ACP", "250", "50", "300", "150", "25", "0", "2"},
			new string[] {"item_m870", "M870", "card_m870", "mini_m870", "aim_shotgun", "12000", "bullet_12g", "M870 Shells", "12 gauge", "300", "12", "60", "36", "6", "0", "3"},
			new string[] {"item_m14", "M14", "card_m14", "mini_m14", "aim_rifle", "15000", "bullet_762", "M14 Ammo", "7.62 mm", "300", "40", "200", "100", "20", "0", "3"},
			new string[] {"item_aug", "AUG", "card_aug", "mini_aug", "aim_rifle", "20000", "bullet_556", "AUG Ammo", "5.56 mm", "300", "60", "300", "150", "30", "0", "4"},
			new string[] {"item_spas12", "SPAS12", "card_spas12", "mini_spas12", "aim_shotgun", "25000", "bullet_12g", "SPAS12 Shells", "12 gauge", "350", "16", "80", "40", "8", "0", "4"},
			new string[] {"item_scarh", "SCAR-H", "card_scarh", "mini_scarh", "aim_rifle", "30000", "bullet_762", "SCAR-H Ammo", "7.62 mm", "350", "40", "240", "120", "20", "0", "5"},
			new string[] {"item_m24", "M24", "card_m24", "mini_m24", "aim_scope", "35000", "bullet_762", "M24 Ammo", "7.62 mm", "400", "10", "50", "25", "5", "0", "5"},
			new string[] {"item_g36c", "G36C", "card_g36c", "mini_g36c", "aim_rifle", "40000", "bullet_556", "G36C Ammo", "5.56 mm", "350", "60", "300", "150", "30", "0", "6"},
			new string[] {"item_m249", "M249SPR", "card_m249", "mini_m249", "aim_mg", "60000", "bullet_belt", "M249 Ammo", "5.56 mm belt", "500", "100", "500", "300", "50", "0", "6"},
			new string[] {"item_psg1", "PSG1", "card_psg1", "mini_psg1", "aim_scope", "70000", "bullet_762", "PSG1 Ammo", "7.62 mm", "500", "10", "60", "30", "5", "0", "7"},
			new string[] {"item_zombie", "Zombie", "card_zombie", "mini_zombie", "aim_rifle", "50000", "bullet_zombie", "Zombie Ammo", "Special", "400", "80", "320", "160", "40", "0", "7"},
			new string[] {"item_mgl", "MGL", "card_mgl", "mini_mgl", "aim_mgl", "90000", "bullet_40mm", "MGL Grenades", "40 mm", "800", "6", "36", "18", "3", "0", "7"},
			new string[] {"item_m134", "M134", "card_m134", "mini_m134", "aim_m134", "120000", "bullet_belt", "M134 Ammo", "7.62 mm belt", "800", "200", "1000", "600", "100", "0", "7"}
		},
		new string[][] {
			new string[] {"item_m1911", "M1911", "card_m1911", "mini_m1911", "aim_pistol", "0", "bullet_45", "M1911", ".45 ACP", "0", "0", "999", "999", "0", "0", "0"},
			new string[] {"item_usp", "USP", "card_usp", "mini_usp", "aim_pistol", "4000", "bullet_45", "USP", ".45 ACP", "0", "0", "999", "999", "0", "0", "2"},
			new string[] {"item_glock18", "Glock18", "card_glock18", "mini_glock18", "aim_pistol", "8000", "bullet_9mm", "Glock18", "9 mm", "0", "0", "999", "999", "0", "0", "4"},
			new string[] {"item_deagle", "Desert Eagle", "card_deagle", "mini_deagle", "aim_pistol", "15000", "bullet_50ae", "Desert Eagle", ".50 AE", "0", "0", "999", "999", "0", "0", "6"},
			new string[] {"item_mp7", "MP7", "card_mp7", "mini_mp7", "aim_smg", "25000", "bullet_46", "MP7", "4.6 mm", "0", "0", "999", "999", "0", "0", "7"}
		},
		new string[][] {
			new string[] {"item_frag", "Frag Grenade", "card_frag", "mini_frag", "aim_grenade", "0", "grenade_frag", "Frag Grenade", "Explosive", "500", "3", "15", "5", "2", "0", "0"},
			new string[] {"item_flash", "Flash Grenade", "card_flash", "mini_flash", "aim_grenade", "8000", "grenade_flash", "Flash Grenade", "Stuns enemies", "400", "3", "15", "5", "2", "0", "7"}
		},
		new string[][] {
			new string[] {"item_armor0", "Kevlar Vest", "card_armor0", "mini_armor0", "", "10000", "armor0", "Kevlar Vest", "Repair", "2000", "100", "100", "100", "0", "30", "7"},
			new string[] {"item_armor1", "Tactical Vest", "card_armor1", "mini_armor1", "", "25000", "armor1", "Tactical Vest", "Repair", "3500", "150", "150", "150", "0", "40", "7"},
			new string[] {"item_armor2", "Assault Armor", "card_armor2", "mini_armor2", "", "50000", "armor2", "Assault Armor", "Repair", "5000", "200", "200", "200", "0", "50", "7"},
			new string[] {"item_armor3", "EOD Suit", "card_armor3", "mini_armor3", "", "100000", "armor3", "EOD Suit", "Repair", "8000", "300", "300", "300", "0", "60", "7"}
		}
	};

	// [0] magazine, [1] shoot mode (0 single, 1 auto, 2 sniper, 4 auto sniper, 3 or 5+ pellets, 100 rocket,
	// 101 auto launcher), [2] shot interval s, [3] accuracy deviation px, [4] recoil, [5] power, [6] power lost a metre,
	// [7] reload s, [8] recoil recovery unit, [9] recovery time s, [10] hit-fly power (100 and more throws the body).
	// The grenades' magazine holds all the player carries (up to the limit): the HUD shows it, a pick-up adds to it.
	[System.NonSerialized]
	public static float[][][] Weapons_Data_List = new float[][][] {
		new float[][] {
			new float[] {30, 1, 0.10f, 8, 4, 30, 0.3f, 2.0f, 2, 0.2f, 20},
			new float[] {30, 1, 0.08f, 10, 3, 22, 0.5f, 1.8f, 2, 0.15f, 10},
			new float[] {30, 1, 0.11f, 12, 6, 38, 0.3f, 2.3f, 3, 0.25f, 30},
			new float[] {25, 1, 0.09f, 9, 4, 32, 0.4f, 2.0f, 2, 0.2f, 20},
			new float[] {6, 6, 0.8f, 30, 12, 25, 1.5f, 3.0f, 6, 0.5f, 60},
			new float[] {20, 0, 0.25f, 4, 8, 70, 0.1f, 2.5f, 4, 0.3f, 50},
			new float[] {30, 1, 0.09f, 6, 4, 40, 0.25f, 2.2f, 2, 0.2f, 30},
			new float[] {8, 8, 0.6f, 35, 12, 28, 1.5f, 3.2f, 6, 0.5f, 70},
			new float[] {20, 1, 0.12f, 7, 7, 55, 0.2f, 2.4f, 3, 0.25f, 40},
			new float[] {5, 2, 1.2f, 0, 15, 150, 0, 3.5f, 8, 0.8f, 100},
			new float[] {30, 1, 0.08f, 6, 4, 45, 0.25f, 2.1f, 2, 0.2f, 30},
			new float[] {100, 1, 0.07f, 14, 5, 40, 0.3f, 5.0f, 2, 0.15f, 40},
			new float[] {5, 4, 0.5f, 0, 12, 130, 0, 3.2f, 6, 0.6f, 100},
			new float[] {40, 1, 0.09f, 8, 5, 60, 0.2f, 2.5f, 2, 0.2f, 50},
			new float[] {6, 100, 0.7f, 0, 20, 300, 0, 4.0f, 8, 0.8f, 150},
			new float[] {200, 1, 0.04f, 16, 3, 35, 0.3f, 6.0f, 1, 0.1f, 40}
		},
		new float[][] {
			new float[] {7, 0, 0.2f, 5, 6, 25, 0.6f, 1.5f, 3, 0.3f, 10},
			new float[] {12, 0, 0.18f, 4, 5, 28, 0.5f, 1.5f, 3, 0.3f, 10},
			new float[] {17, 1, 0.06f, 12, 3, 20, 0.7f, 1.6f, 2, 0.15f, 10},
			new float[] {7, 0, 0.35f, 6, 12, 60, 0.3f, 1.8f, 6, 0.5f, 50},
			new float[] {40, 1, 0.06f, 9, 3, 24, 0.5f, 1.8f, 2, 0.15f, 10}
		},
		new float[][] {
			new float[] {15, 0, 1.0f, 0, 0, 200, 0, 1.0f, 0, 0, 150},
			new float[] {15, 0, 1.0f, 0, 0, 3, 0, 1.0f, 0, 0, 0}
		}
	};
}
