/*
 * Effect quality levels; Null is -1, and Low through High count from 0.
 */
using System;


//power_1.cs

[Serializable]
public enum Effect_Level{
	Null = -1,
	Low = 0,
	Normal,
	High,
}
