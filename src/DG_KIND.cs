using System;


//查 DialogGift.cs 知

[Serializable]
public enum DG_KIND{
	System,
	Gift,
	/// <summary>
	/// BACK_BTN and GAME_BUY_UI are aliases that equal System (0) and Gift (1).
	/// </summary>
	BACK_BTN = System, GAME_BUY_UI = Gift
}
