/*
 * Option screen modes, MainPage at 0 and the pages numbered after it in order.
 */
using System;


//Option.cs

[Serializable]
public enum OptionMode{
	MainPage=0,
	GamePage,
	SmallGamePage1,
	SmallGamePage2,
}
