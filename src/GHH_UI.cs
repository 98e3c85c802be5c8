using System;


//查 GameHelpHandler.cs 知

[Serializable]
public enum GHH_UI{
		/// <summary>
		/// All three members are 0, so they compare equal and can't be told apart by value.
		/// </summary>
		DownPage=0,//新增三态，跳过
		UpPage=0,
		Quit=0
}
