/*
 * Sound indexes for store item actions; Max equals five, the count.
 */
using System;


[Serializable]
public enum SIH_SOUND_LIST{
		Button=0,
		Error=1,
		Back=2,
		Buy=3,
		Armor=4,
		Max=5
}
