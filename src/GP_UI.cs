using System;


//查 GamePause.cs for GamePause_pauseMenu 知

[Serializable]
public enum GP_UI{
		/// <summary>
		/// Resume, Option and Quit are 0, 1 and 2, the same layout as SGP_UI and SGP2_UI.
		/// </summary>
		Resume=0,
		Option=1,
		Quit=2
}
