/*
 * Plays one clip, chosen by index from Clips, through AudioAmountManager. There are two ways to do
 * this: pass a transform so the manager returns an AudioSource, or hand over an existing
 * AudioSource. The many PlaySound and PlayDelaySound overloads only fill in the arguments a caller
 * leaves out. They use index 0, Priority, the inherited Kind and IsBreak, Volume or DelayTime, and
 * this component's own transform. Every overload ends in one of three full-argument methods, which
 * check the index and make the manager call. Subclasses override Awake and PlayFireSound to decide
 * when these entry points run.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AudioDynamicObject : AudioObject {
	/// <summary>
	/// Every play method indexes this array, and index 0 is the default when no index is given. An
	/// empty array makes every play method return null or do nothing.
	/// </summary>
	public AudioClip[] Clips;
	
	/// <summary>
	/// Priority, TimeToDestory and DelayTime go straight to AudioAmountManager.Add. TimeToDestory
	/// reaches the manager only through the transform-based methods, never through the overloads
	/// that take an existing AudioSource.
	/// </summary>
	public int Priority = 128;
	public float TimeToDestory = 5.0f;
	public AudioDelay DelayTime = AudioDelay.Zero;
	
	/// <summary>
	/// Default volume for overloads with no volume argument. The AudioSource overloads write it
	/// onto the source before playing, and the transform overloads pass it to the manager.
	/// </summary>
	public float Volume = 1.0f;
	
	/// <summary>
	/// Replaces the base Awake, which would register the attached AudioSource's clip, so nothing
	/// sounds until a play method is called.
	/// </summary>
	public override void Awake()
	{
		//不要作任何播放
	}
	
	// DELAY PLAY AUDIO
	public virtual AudioSource PlayDelaySound() { return PlayDelaySound(0,Priority,Kind,IsBreak,DelayTime); }
	/// <summary>
	/// Each delayed overload fills in the missing arguments and ends in the six-argument version
	/// below. Overloads without a transform reach it through the five-argument one, which supplies
	/// this component's transform.
	/// </summary>
	public virtual AudioSource PlayDelaySound(bool is_break) { return PlayDelaySound(0,Priority,Kind,is_break,DelayTime); }

	public virtual AudioSource PlayDelaySound(Transform tf) { return PlayDelaySound(tf,0,Priority,Kind,IsBreak,DelayTime); }
	public virtual AudioSource PlayDelaySound(Transform tf,bool is_break) { return PlayDelaySound(tf,0,Priority,Kind,is_break,DelayTime); }

	public virtual AudioSource PlayDelaySound(int idx) { return PlayDelaySound(idx,Priority,Kind,IsBreak,DelayTime); }
	public virtual AudioSource PlayDelaySound(int idx,bool is_break) { return PlayDelaySound(idx,Priority,Kind,is_break,DelayTime); }

	public virtual AudioSource PlayDelaySound(Transform tf,int idx) { return PlayDelaySound(tf,idx,Priority,Kind,IsBreak,DelayTime); }
	public virtual AudioSource PlayDelaySound(Transform tf,int idx,bool is_break) { return PlayDelaySound(tf,idx,Priority,Kind,is_break,DelayTime); }

	public virtual AudioSource PlayDelaySound(AudioDelay delaytime) { return PlayDelaySound(0,Priority,Kind,IsBreak,delaytime); }
	public virtual AudioSource PlayDelaySound(int idx, AudioDelay delaytime) { return PlayDelaySound(idx,Priority,Kind,IsBreak,delaytime); }
	public virtual AudioSource PlayDelaySound(int idx,int priority,AudioPriorityKind kind_,bool is_break,AudioDelay delaytime) { return PlayDelaySound(transform,idx,priority,kind_,is_break,delaytime); }
	
	public virtual AudioSource PlayDelaySound(Transform tf,int idx,int priority,AudioPriorityKind kind_,bool is_break,AudioDelay delaytime)
	{
		// Returns null without playing when Clips is empty or idx is past the end, e.g. idx 3 with
		// 3 clips. Otherwise the clip, priority, TimeToDestory, kind, break flag and delay go to
		// AudioAmountManager.Add, and its AudioSource is returned.
		if (Clips.Length==0 || idx>=Clips.Length) return null;
		return AudioAmountManager.Add(tf, priority, TimeToDestory, Clips[idx], kind_ ,is_break, delaytime);
	}
	
	/// <summary>
	/// These immediate-play overloads mirror the delayed ones but carry a volume instead of a
	/// delay. They end in the transform-based six-argument version at the bottom of this group.
	/// </summary>
	public virtual AudioSource PlaySound() { return PlaySound(0,Priority,Kind,IsBreak,Volume); }
	public virtual AudioSource PlaySound(bool is_break) { return PlaySound(0,Priority,Kind,is_break,Volume); }

	public virtual AudioSource PlaySound(float volume) { return PlaySound(0,Priority,Kind,IsBreak,volume); }
	public virtual AudioSource PlaySound(bool is_break,float volume) { return PlaySound(0,Priority,Kind,is_break,volume); }
	
	public virtual AudioSource PlaySound(Transform tf) { return PlaySound(tf,0,Priority,Kind,IsBreak,Volume); }
	public virtual AudioSource PlaySound(Transform tf,bool is_break) { return PlaySound(tf,0,Priority,Kind,is_break,Volume); }
	
	public virtual AudioSource PlaySound(Transform tf,float volume) { return PlaySound(tf,0,Priority,Kind,IsBreak,volume); }
	public virtual AudioSource PlaySound(Transform tf,bool is_break,float volume) { return PlaySound(tf,0,Priority,Kind,is_break,volume); }

	public virtual AudioSource PlaySound(int idx) { return PlaySound(idx,Priority,Kind,IsBreak,Volume); }
	public virtual AudioSource PlaySound(int idx,bool is_break) { return PlaySound(idx,Priority,Kind,is_break,Volume); }

	public virtual AudioSource PlaySound(int idx,float volume) { return PlaySound(idx,Priority,Kind,IsBreak,volume); }
	public virtual AudioSource PlaySound(int idx,bool is_break,float volume) { return PlaySound(idx,Priority,Kind,is_break,volume); }

	public virtual AudioSource PlaySound(Transform tf,int idx) { return PlaySound(tf,idx,Priority,Kind,IsBreak,Volume); }
	public virtual AudioSource PlaySound(Transform tf,int idx,bool is_break) { return PlaySound(tf,idx,Priority,Kind,is_break,Volume); }

	public virtual AudioSource PlaySound(Transform tf,int idx,float volume) { return PlaySound(tf,idx,Priority,Kind,IsBreak,volume); }
	public virtual AudioSource PlaySound(Transform tf,int idx,bool is_break,float volume) { return PlaySound(tf,idx,Priority,Kind,is_break,volume); }
	
	// ADD AUDIOSOURCE
	public virtual AudioSource PlaySound(int idx,int priority,AudioPriorityKind kind_,bool is_break) { return PlaySound(transform,idx,priority,kind_,is_break,Volume); }
	/// <summary>
	/// Without a transform, this component's transform is used. The variant just above, which has
	/// no volume argument, passes the Volume field.
	/// </summary>
	public virtual AudioSource PlaySound(int idx,int priority,AudioPriorityKind kind_,bool is_break,float volume) { return PlaySound(transform,idx,priority,kind_,is_break,volume); }
	public virtual AudioSource PlaySound(Transform tf,int idx,int priority,AudioPriorityKind kind_,bool is_break,float volume)
	{
		// Same bounds rule as the delayed path: empty Clips or idx >= Clips.Length yields null, so
		// callers must handle a null source.
		if (Clips.Length==0 || idx>=Clips.Length) return null;
		return AudioAmountManager.Add(tf, priority, TimeToDestory, Clips[idx], kind_ ,is_break,volume);
	}
	
	/// <summary>
	/// Base hook that returns null. Subclasses override it to pick their own clip index and
	/// settings.
	/// </summary>
	public virtual AudioSource PlayFireSound() { return null;}
	
	/// <summary>
	/// Each AudioSource overload first sets the source's volume, from Volume or from the argument.
	/// It then delegates to the five-argument version, which sends the source and clip to the
	/// manager.
	/// </summary>
	public virtual void PlaySound(AudioSource asobj)
	{
		asobj.volume = Volume;
		PlaySound(asobj,0,Priority,Kind,IsBreak);
	}
	public virtual void PlaySound(AudioSource asobj,bool is_break)
	{
		asobj.volume = Volume;
		PlaySound(asobj,0,Priority,Kind,is_break);
	}
	public virtual void PlaySound(AudioSource asobj,int idx) 
	{
		asobj.volume = Volume;
		PlaySound(asobj,idx,Priority,Kind,IsBreak);
	}
	public virtual void PlaySound(AudioSource asobj,int idx,bool is_break)
	{
		asobj.volume = Volume;
		PlaySound(asobj,idx,Priority,Kind,is_break);
	}
	public virtual void PlaySound(AudioSource asobj,float volume) 
	{
		asobj.volume = volume;
		PlaySound(asobj,0,Priority,Kind,IsBreak);
	}
	public virtual void PlaySound(AudioSource asobj,bool is_break,float volume)
	{
		asobj.volume = volume;
		PlaySound(asobj,0,Priority,Kind,is_break);
	}
	public virtual void PlaySound(AudioSource asobj,int idx,float volume) 
	{
		asobj.volume = volume;
		PlaySound(asobj,idx,Priority,Kind,IsBreak);
	}
	public virtual void PlaySound(AudioSource asobj,int idx,bool is_break,float volume)
	{
		asobj.volume = volume;
		PlaySound(asobj,idx,Priority,Kind,is_break);
	}

	public virtual void PlaySound(AudioSource asobj,int idx,int priority,AudioPriorityKind kind_,bool is_break)
	{
		// Returns silently for a null source, empty Clips or an out-of-range idx. Only the clip,
		// kind and break flag reach AudioAmountManager.Add here, with no TimeToDestory or delay.
		if (asobj==null || Clips.Length==0 || idx>=Clips.Length) return;
		AudioAmountManager.Add(asobj,Clips[idx],kind_ ,is_break);
	}
}
