using System;


//查 GameRevival.cs 知
//用于 GameRevival.cs, GameRevivalPage.cs

[Serializable]
public enum GR_UI{
		/// <summary>
		/// Revive is 0 and Cancel is 1, the opposite of GRP_UI's Cancel of 0.
		/// </summary>
		Revive=0,
		Cancel=1
}
