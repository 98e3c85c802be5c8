using System;

//查 LevelData.cs 知

[Serializable]
public enum GameMode{
	Campaign=0,
	/// <summary>
	/// Survival is 1 and Minigame is 2, the reverse of GLS_UI's MiniGame 1 and Survival 2.
	/// </summary>
	Survival=1,
	Minigame=2,
}
