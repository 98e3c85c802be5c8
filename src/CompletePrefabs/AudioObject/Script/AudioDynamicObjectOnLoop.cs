/*
 * Plays a loop clip on a timer. While UseLoop is set, Update adds frame time to a counter, and
 * each time the counter reaches LoopTime it asks PlayFireSound for a sound if none is held, then
 * restarts the counter. MyASObject keeps the returned source, so a new one is requested only once
 * that reference compares equal to null.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AudioDynamicObjectOnLoop : AudioDynamicObject {
	
	public bool UseLoop;
	public AudioPriorityKind LoopKind;
	public int LoopIdx;
	public int LoopIdxAmount;
	public int LoopPriority = 128;
	public bool LoopIsBreak;
	public float LoopTime = 5.0f;
	public float LoopRandSeed = 3.0f;
	
	private float LoopTimeCnt;
	private AudioSource MyASObject;
	
	public override void Awake()
	{
		// Starting one second short of LoopTime makes the first sound come about one second after
		// play begins, e.g. LoopTime 5 starts the counter at 4.
		LoopTimeCnt = LoopTime-1;
	}
	
	public override AudioSource PlayFireSound() {
		// With LoopIdxAmount above 1, the value of pt.Rand(0, LoopIdxAmount) is added to LoopIdx
		// to choose the clip. Otherwise LoopIdx is used as is. The volume comes from the base
		// Volume field.
		return !UseLoop ? null : (LoopIdxAmount<=1) ? PlaySound(LoopIdx,LoopPriority,LoopKind,LoopIsBreak) : PlaySound(LoopIdx+pt.Rand(0,LoopIdxAmount),LoopPriority,LoopKind,LoopIsBreak); }
	
	
	public virtual void Update()
	{
		
		if (UseLoop)
		{
			LoopTimeCnt += Time.deltaTime;
			if (LoopTimeCnt >= LoopTime)
			{
				if (MyASObject == null) MyASObject = PlayFireSound();
				// After each trigger, the counter restarts at pt.Rand(0f, LoopRandSeed) when
				// LoopRandSeed is positive, or else at 0. This restart happens even when a source
				// was already held.
				if (LoopRandSeed>0) LoopTimeCnt =  pt.Rand(0f,LoopRandSeed);
				else LoopTimeCnt = 0;
			}
		}
			
				
	}
}
