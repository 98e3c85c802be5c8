/*
 * Background music component. On Awake it can send the first clip to AudioAmountManager.AddMusic,
 * and PlayMusic sends any in-range clip with this component's kind, break flag, loop, priority and
 * volume. Stop and pause go straight to the manager without naming a clip.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MusicObject : AudioObject {
	public AudioClip[] Clips;

	public int Priority;
	
	public bool Loop = false;
	public bool playOnAwake = true;
	
	public float Volume = 1.0f;
	
	public override void Awake() //LOAD AUDIOSOURCE
	{
		// Nothing plays when playOnAwake is off or Clips is empty.
		if (playOnAwake && Clips.Length>0) 
			AudioAmountManager.AddMusic(Clips[0], Kind ,IsBreak,Loop,Priority,Volume);
	}
	
	public virtual void PlayMusic(int idx) { PlayMusic(idx,Loop); }
	
	public virtual void PlayMusic(int idx,bool loop)
	{
		// An idx at or past Clips.Length is ignored without any message.
		if (idx<Clips.Length)
			AudioAmountManager.AddMusic(Clips[idx], Kind ,IsBreak,loop,Priority,Volume);
	}
	
	public virtual void StopMusic() {  AudioAmountManager.StopMusic(); }
	public virtual void PauseMusic() {  AudioAmountManager.PauseMusic(); }
}
