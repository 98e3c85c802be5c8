using System;


//查 IAPData.cs 知

[Serializable]
public enum IAP_UI{
		/// <summary>
		/// Cancel is 0 and Buy is 1; keep the order stable.
		/// </summary>
		Cancel=0,
		Buy=1
}
