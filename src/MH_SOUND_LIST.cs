/*
 * Sound indexes for button and back, with Max as their count.
 */
using System;


[Serializable]
enum MH_SOUND_LIST{
		Button=0,
		Back=1,
		Max=2
}
