using System;


//查 PopUpStoreManager.cs 知

[Serializable]
public enum PSM_KIND{
		/// <summary>
		/// SystemButton is 0 here, the reverse of the revival handlers, where FunctionButton is 0.
		/// </summary>
		SystemButton=0,
		FunctionButton=1,
		BuyButton=2
}
