/*
 * Button indexes for the level select screen, in separate groups that each restart at 0, so many
 * names share a value and an int alone does not say which group it belongs to.
 */
using System;


//查 GameLevelSelect.cs 知

[Serializable]
public enum GLS_UI{
		Campaign=0,
		MiniGame=1,
		Survival=2,

		MainLevel1=0,
		MainLevel2=1,
		MainLevel3=2,
		MainLevel4=3,
		MainLevel5=4,
		MainLevel6=5,
		MainLevel7=6,
		MainLevel8=7,
		MainLevel9=8,
		MainLevel10=9,

		SubLevel1=0,//新增三态，跳过
		SubLevel2=1,
		SubLevel3=2,
		SubLevel4=3,
		SubLevel5=4,
		SubLevel6=5,
		SubLevel7=6,
		SubLevel8=7,
		SubLevel9=8,
		SubLevel10=9,

		Quit=0,
		StoreBanner=1,
		Store=2
}
