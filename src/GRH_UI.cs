using System;


//查 GameRevivalHandler.cs knightHelmetText 知

[Serializable]
public enum GRH_UI{
		TryAgain=0,
		Store=1,
		BuyBullet=2,
		/// <summary>
		/// Quit equals TryAgain (0) and Play equals Store (1), so a value needs its button kind.
		/// </summary>
		Quit=0,
		Play=1
}
