using System;


//查 GameRevivalPage.cs knightHelmetText 知

[Serializable]
public enum GRP_UI{
		/// <summary>
		/// Cancel is 0 and OK is 1, the reverse of GR_UI, where Cancel is 1.
		/// </summary>
		Cancel=0,
		OK=1
}
