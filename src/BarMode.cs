/*
 * Left or right bar mode, serializable so it can be stored.
 */
using System;


//power_1.cs

[Serializable]
public enum BARMode{
	Left = 0,
	Right = 1,
}
