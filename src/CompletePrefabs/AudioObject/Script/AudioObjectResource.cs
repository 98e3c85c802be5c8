/*
 * Can refill Clips in Start from ConstInstance.getWeaponSound. It also plays a second array,
 * OtherClips, through the same manager, using the inspector's Priority, Kind, IsBreak and Volume.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AudioObjectResource : AudioDynamicObject {
	
	public bool IsLoadResource = true;
	
	public AudioClip[] OtherClips;
	
	//Weapon
	public virtual void Start()
	{
		if (IsLoadResource)
		{
			// Slot i receives getWeaponSound(i/2, i%2), so slots pair up: i=4 and i=5 give (2,0)
			// and (2,1). The array keeps its length and only its entries change.
			for (int i=0;i<Clips.Length;i++)
				if (typeof(ConstInstance) != null) Clips[i] = ConstInstance.getWeaponSound(i/2,i%2);
				else
				if (UnityEngine.Debug.isDebugBuild) Debug.LogError(" *ConstInstance.getWeaponSound  is  Empty !");
		}
			}
	
	public virtual AudioSource PlayOtherSound(int idx) {
		// Returns null for an empty OtherClips or an idx at or past its length. Otherwise the clip
		// goes to AudioAmountManager.Add with this transform and TimeToDestory.
		if (OtherClips.Length==0 || idx>=OtherClips.Length) return null;
		//由開火產生的音源播放
		return AudioAmountManager.Add(transform, Priority, TimeToDestory, OtherClips[idx], Kind ,IsBreak, Volume);
	}
	
	public virtual void PlayOtherSound(AudioSource asobj,int idx)
	{
		// Same bounds rule, plus a null check on the given source.
		if (asobj==null || OtherClips.Length==0 || idx>=OtherClips.Length) return ;
		AudioAmountManager.Add(asobj, OtherClips[idx], Kind ,IsBreak, Volume);
	}
}
