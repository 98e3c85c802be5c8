using System;


//查 BulletHit.cs, ParticleManager 知

[Serializable]
public enum HitType{
		/// <summary>
		/// Explicit values 0 to 8; keep them stable for serialized fields.
		/// </summary>
		CONCRETE=0
		,WOOD=1
		,METAL=2
		,OLD_METAL=3
		,GLASS=4
		,GENERIC=5
		,FRUIT_WHITE=6
		,FRUIT_RED=7
		,FRUIT_YELLOW=8
}
