/*
 * Option page one buttons: two control choices, then four shake levels.
 */
using System;


//Option.cs

[Serializable]
public enum Page1Button{
	Control_Relative = 0,
	Control_Touch,
	Shake_Off,
	Shake_1,
	Shake_2,
	Shake_3
}
