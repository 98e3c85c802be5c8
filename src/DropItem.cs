/*
 * Item kinds a drop can give; NONE is -1, so Medic starts at 0.
 */
using System;


//查 BulletHit.cs 知

[Serializable]
public enum DropItem{
		NONE = -1,
		Medic
		,Ammo
		,Grenade
		,Scope
		,SlowMotion
		,Helmet
		,WalkieTalkie
		,Cash
		,Gold
}
