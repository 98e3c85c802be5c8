using System;


//查 GameUpdateHandler.cs 知

[Serializable]
public enum GUP_UI{
		/// <summary>
		/// The only member; its value 0 equals the enum's default value.
		/// </summary>
		Quit=0//新增三态，跳过
}
