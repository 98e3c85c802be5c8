using System;


//查 SmallGameRevivalHandler.cs 知

[Serializable]
public enum SGRH_KIND{
		/// <summary>
		/// FunctionButton is 0 and SystemButton is 1, as in GRH_KIND.
		/// </summary>
		FunctionButton=0,
		SystemButton=1
}
