/*
 * Main menu button indexes, numbered 0 through 11 in order.
 */
using System;


//查 MainMenuHandler.cs 知

[Serializable]
public enum MMH_UI{
		Reset=0,
		Restore=1,
		RemoveAD=2,
		GameCenter=3,
		Gree=4,
		HelpPage=5,
		Quit=6,
		MoreCash=7,
		MoreGame=8,
		Link=9,
		Option=10,
		Play=11
}
