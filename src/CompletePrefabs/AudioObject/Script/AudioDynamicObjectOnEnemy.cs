/*
 * Adds a separately configured fire sound. It plays clip FireIdx with the Fire-prefixed priority,
 * kind, break flag and volume, either at this transform or on a given AudioSource, and does
 * nothing while UseFire is false.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AudioDynamicObjectOnEnemy : AudioDynamicObject {
	
	public bool UseFire;
	public AudioPriorityKind FireKind;
	public int FireIdx;
	public int FirePriority = 128;
	public bool FireIsBreak;
	public float FireVolume = 1.0f;

	public override void Awake()
	{
		//不要作任何播放
	}
	
	/// <summary>
	/// Returns null while UseFire is off. Otherwise it returns the source from the six-argument
	/// PlaySound, which is null when FireIdx is out of range.
	/// </summary>
	public override AudioSource PlayFireSound() { return !UseFire ? null : PlaySound(FireIdx,FirePriority,FireKind,FireIsBreak,FireVolume); }
	
	public virtual void PlayFireSound(AudioSource asobj)
	{
		if (UseFire)
		{
			asobj.volume = FireVolume;
			PlaySound(asobj,FireIdx,FirePriority,FireKind,FireIsBreak);
		}
	}

}
