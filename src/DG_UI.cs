using System;


//查 DialogGift.cs 知

[Serializable]
public enum DG_UI{
	Exit=0,	//跳过 FunctionButton
	Gift1,	
	Gift2,
	Gift3,
}
