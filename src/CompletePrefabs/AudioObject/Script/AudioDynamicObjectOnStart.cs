/*
 * Plays one clip from Clips by itself in Start, either at once or with DelayTime, unless TurnOff
 * is set. Awake picks the index randNum using pt.Rand. SetPlaySoundIndex and SetPlaySoundIndexMax
 * can replace that index before Start runs. PlaySoundRand and PlayDelaySoundRand replay whatever
 * index is stored.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AudioDynamicObjectOnStart : AudioDynamicObject {
	
	public bool TurnOff;
	
	private int randNum;
	
	public bool isRandMaxSeed = true;
	
	public virtual void SetTurnOff(bool on_off) {TurnOff = on_off;}
	
	public override void Awake()
	{
		// With isRandMaxSeed, Clips.Length is passed as the upper argument. Otherwise
		// Clips.Length-1 is passed, and only when the array is not empty.
		if (isRandMaxSeed == true) randNum =  pt.Rand(0,Clips.Length);
		else
			if (Clips.Length>0) randNum =  pt.Rand(0,Clips.Length-1);
	}

	public virtual void Start() //LOAD AUDIOSOURCE
	{
		if (TurnOff) return;
		
		// A DelayTime equal to AudioDelay.Zero takes the immediate path, and any other value goes
		// through PlayDelaySound.
		if (DelayTime == AudioDelay.Zero) PlaySoundRand();
		else PlayDelaySoundRand();
	}

	public virtual void SetPlaySoundIndex(int idx)
	{
		// An index at or past Clips.Length is rejected and leaves randNum unchanged. The error is
		// logged only in debug builds.
		if (idx<Clips.Length)randNum = idx;
		else
		if (UnityEngine.Debug.isDebugBuild) Debug.LogError("  SetPlaySoundIndex is over rang : "+idx+"    ,Clips.Length :"+Clips.Length);
	}
	
	public virtual void SetPlaySoundIndexMax()
	{
		// On an empty array randNum keeps its previous value.
		if (Clips.Length>0) randNum = Clips.Length-1;
		else
		if (UnityEngine.Debug.isDebugBuild) Debug.LogError("  SetPlaySoundIndexMax - Clips.Length is Empty ");
	}

	
	//可根據情況使用
	public virtual void PlaySoundRand()
	{
		PlaySound(randNum);
	}
	
	public virtual void PlayDelaySoundRand()
	{
		PlayDelaySound(randNum);
	}
}
