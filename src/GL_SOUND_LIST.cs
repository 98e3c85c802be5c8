/*
 * Sound indexes; CloseGift reuses Back's value, and Max counts the two sounds.
 */
using System;


[Serializable]
enum GL_SOUND_LIST{
		Button=0,
		Back=1,
		CloseGift=Back,
		Max=2
}
