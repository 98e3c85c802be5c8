/*
 * Option screen button indexes; values restart at 0 for each control group, so many names share
 * one value.
 */
using System;


//查 GameOptionHandler.cs 知 for GIHM_RelativePic

[Serializable]
public enum GOH_UI{
		Control=0,
		Effect=1,
		Cancel=0,
		Accept=1,
		RelativePic=0,
		TouchPic=1,
		Sensitivity=0,
		ShakeOff=0,
		Shake1=1,
		Shake2=2,
		Shake3=3,
		SoundV=0,
		MusicV=0,
		EffectNormal=0,
		EffectHigh=1
}
