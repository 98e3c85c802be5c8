using System;


//查 DialogGift.cs 知

[Serializable]
public enum DG_KIND{
	System,
	Gift
}
