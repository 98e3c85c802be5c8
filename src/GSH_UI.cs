/*
 * Store button indexes that restart at 0 for each button group.
 */
using System;


//查 GameStoreHandler.cs 知

[Serializable]
public enum GSH_UI{
		PrimaryGun=0,
		Grenade=1,
		Equipment=2,
		Quit=0,
		Play=1,
		IapBullet=0,
		IapGrenade=1
}
