using System;


//查 GameStoreHandler.cs 知

[Serializable]
public enum GSH_KIND{
		FunctionButton=0,
		SystemButton=1,
		/// <summary>
		/// IapButton has no explicit value and follows as 2.
		/// </summary>
		IapButton
}
