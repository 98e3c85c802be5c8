using System;


//power_1.cs

[Serializable]
public enum Effect_Level{
	Low = 0,
	Normal,
	High,
}
