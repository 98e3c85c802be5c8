/*
 * Popup store buttons: Quit is 0, Product0 to Product7 are 1 to 8, Buy is 9.
 */
using System;


//查 PopUpStoreManager.cs 知

[Serializable]
public enum PSM_UI{
		Quit=0,
		Product0=1,
		Product1=2,
		Product2=3,
		Product3=4,
		Product4=5,
		Product5=6,
		Product6=7,
		Product7=8,
		Buy=9
}
