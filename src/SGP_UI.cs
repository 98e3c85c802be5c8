using System;


//查 SmallGamePause.cs for GamePause_pauseMenu 知

[Serializable]
public enum SGP_UI{
		/// <summary>
		/// Resume, Option and Quit are 0, 1 and 2, as in GP_UI.
		/// </summary>
		Resume=0,
		Option=1,
		Quit=2
}
