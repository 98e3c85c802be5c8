/*
 * Popup store sound indexes; Max equals six, one past Armor.
 */
using System;


[Serializable]
public enum PSM_SOUND_LIST{
		Button=0,
		Error=1,
		BuyBullet=2,
		Back=3,
		Buy=4,
		Armor=5,
		Max=6
}
