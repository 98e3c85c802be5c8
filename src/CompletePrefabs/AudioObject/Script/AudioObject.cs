/*
 * Base audio component holding the priority kind and break flag. On Awake it hands the attached
 * AudioSource and its clip to AudioAmountManager.Add.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AudioObject : MonoBehaviour {
	//AUDIO CONTROL
	public AudioPriorityKind Kind;
	public bool IsBreak = false;
	
	public virtual void Awake() //LOAD AUDIOSOURCE
	{
		// The else belongs to the inner if, so the error logs only when an AudioSource exists but
		// has no clip. Without a source, nothing happens.
		if (audio) if (audio.clip!=null) AudioAmountManager.Add(audio,audio.clip,Kind,IsBreak);
			else if (UnityEngine.Debug.isDebugBuild) Debug.LogError(" *audio.clip  is  Empty !");	
	}
	
}
