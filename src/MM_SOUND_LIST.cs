/*
 * Sound indexes for button and back, with Max as their count.
 */
using System;


[Serializable]
enum MM_SOUND_LIST{
		Button=0,
		Back=1,
		Max=2
}
