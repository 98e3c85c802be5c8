/*
 * Option screen buttons numbered 0 to 3, tabs first, then Cancel and Accept.
 */
using System;


//Option.cs

[Serializable]
public enum OptionButton{
	Tab_Control = 0,
	Tab_Effect,
	Cancel,
	Accept
}
