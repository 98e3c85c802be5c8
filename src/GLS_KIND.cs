using System;


//查 GameLevelSelect.cs 知

[Serializable]
public enum GLS_KIND{
		/// <summary>
		/// Explicit values 0 to 3; keep them stable for serialized fields.
		/// </summary>
		GameMode=0,
		MainLevel=1,
		SubLevel=2,
		Return=3
}
