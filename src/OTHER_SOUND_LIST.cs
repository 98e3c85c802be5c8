/*
 * Sound indexes 0 to 5; Max equals six, the number of sounds.
 */
using System;


[Serializable]
public enum OTHER_SOUND_LIST{
		Button=0,
		Back=1,
		BuyBullet=2,
		Error=3,
		Buy=4,
		Armor=5,
		Max=6
}
