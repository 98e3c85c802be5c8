using System;


//查 DialogGift.cs 知

[Serializable]
public enum DG_UI{
	Exit=0,	//跳过 FunctionButton
	Gift1,	
	Gift2,
	Gift3,
	/// <summary>
	/// These uppercase names are aliases and equal 0 through 3 like the members above.
	/// </summary>
	EXIT = Exit, SHOP_GAME1 = Gift1, SHOP_BSS = Gift2, SHOP_GAME2 = Gift3
}
