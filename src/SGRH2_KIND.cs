using System;


//查 SmallGameRevivalHandler2.cs 知

[Serializable]
public enum SGRH2_KIND{
		/// <summary>
		/// FunctionButton is 0 and SystemButton is 1, as in GRH_KIND.
		/// </summary>
		FunctionButton=0,
		SystemButton=1
}
