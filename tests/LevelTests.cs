using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

public class LevelTests : GameTest
{
	/// Starts a level as the store menu's Play does: the mode, stage and sub-level set, then its scene loaded.
	protected static GameControl StartLevel(GameMode mode, int stage, int sub)
	{
		GoToMenu();
		ConstInstance.gameMode = mode;
		ConstInstance.mainLevelSelectIndex[(int)mode] = stage;
		ConstInstance.subLevelSelectIndex = sub;
		Application.LoadLevel(ConstInstance.mainLevelName[(int)mode][stage]);
		WaitForScene(ConstInstance.mainLevelName[(int)mode][stage]);
		return Find("Player").GetComponent<GameControl>();
	}

	protected static string Hud(string name) { return Find("HUD_" + name).guiText.text; }

	/// Runs until the result page shows (at most `seconds`).
	protected static void WaitForResult(float seconds = 200)
	{
		for (int i = 0; i < seconds * 30 && !Find("GameResultPage").activeSelf; i++) Engine.Step();
		Assert.True(Find("GameResultPage").activeSelf);
	}

	[Fact]
	public void CampaignLevelShowsItsWavesAndEnemiesWhoseAttacksHurtThePlayer()
	{
		StartLevel(GameMode.Campaign, 0, 0);
		Engine.Wait(1);
		Assert.Equal("Lv:1-1", Hud("Level"));
		Assert.Equal("W:1", Hud("Wave"));
		Assert.Matches("^En:[12]$", Hud("Left"));
		Assert.Equal("004", Hud("Kill"));
		float bar = Find("HUD_HPBarFill").guiTexture.pixelInset.width;
		for (int i = 0; i < 30 * 30 && Hud("HP") == "100"; i++) Engine.Step();
		int hp = int.Parse(Hud("HP"));
		Assert.InRange(hp, 80, 95);
		Assert.Equal(bar * hp / 100, Find("HUD_HPBarFill").guiTexture.pixelInset.width, 2);
		Assert.Equal(1, GameObject.FindGameObjectsWithTag("Tag_Enemy").Count(e => e.GetComponent<EnemyAI_Base>() != null && Mathf.Abs(e.transform.position.z - 15) < 0.2f));
	}

	[Fact]
	public void ClearingEveryWaveScoresTheLevelAndUnlocksTheNextSubLevel()
	{
		StartLevel(GameMode.Campaign, 0, 0);
		WaitForResult();
		Assert.Equal("W:3", Hud("Wave"));
		Assert.Equal("000", Hud("Kill"));
		Assert.Contains("Result_Clear", Find("Result_Title").guiTexture.texture.name);
		Assert.True(Find("Result_Star0").guiTexture.enabled);
		Assert.True(ConstInstance.getPlayerMoney() > 0);
		Restart();
		Assert.Equal(1, ConstInstance.SubLevelData[0][0][1][0]);
		Assert.Equal(0, ConstInstance.SubLevelData[0][0][2][0]);
	}
}
