using System;


//查 GameRevivalHandler.cs 知

[Serializable]
public enum GRH_KIND{
		/// <summary>
		/// FunctionButton is 0 here, but PSM_KIND puts SystemButton at 0.
		/// </summary>
		FunctionButton=0,
		SystemButton=1
}
