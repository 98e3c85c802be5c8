using System;


//查 GameWeaponHandler.cs 知

[Serializable]
public enum GWH_UI{
		Button1=0,
		Button2=1,
		Button3=2,
		Button4=3,
		/// <summary>
		/// Quit is 0, the same as Button1, so value alone can't tell them apart.
		/// </summary>
		Quit=0
}
