/*
 * Connection progress states from Ready to Fail; Max equals six, the state count.
 */
using System;


//等同于 AssetBundleManager

[Serializable]
public enum ConnectState{
		Ready = 0,
		Connecting = 1,
		WaitResult = 2,
		Success = 3,		
		TimeUp = 4,
		Fail = 5,		
		Max = 6,
}
