/*
 * Keeps this object only on its first appearance while ConstInstance allows the rating notice; any
 * later copy destroys itself at Awake, and a kept one removes itself after removeTime seconds.
 */
using Paladin;
using System;
using UnityEngine;

[Serializable]
public class GameRatings_KR : MonoBehaviour
{
	public float removeTime = 5f;
	public void Awake ()
	{
		if(ConstInstance.isGameRatingsShowed || !ConstInstance.isShowGameRatings) {
			this.gameObject.active = false;
			UnityEngine.Object.Destroy(this.gameObject);
		}
		else
			ConstInstance.isGameRatingsShowed = true;
	}
	public void Start ()
	{
		UnityEngine.Object.Destroy(this.gameObject, removeTime);
	}
}
