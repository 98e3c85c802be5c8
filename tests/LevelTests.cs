using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

/// A level started as the store menu's Play starts it.
public abstract class LevelTest : GameTest
{
	/// Starts a level as the store menu's Play does: the mode, stage and sub-level set, then its scene loaded.
	/// The engine's random numbers start from the same seed each time, so the waves come the same way.
	protected static GameControl StartLevel(GameMode mode, int stage, int sub)
	{
		GoToMenu();
		// Seeded before the scene loads, so whatever the level draws while starting up also comes
		// from seed 1.
		Random.InitState(1);
		ConstInstance.gameMode = mode;
		ConstInstance.mainLevelSelectIndex[(int)mode] = stage;
		ConstInstance.subLevelSelectIndex = sub;
		Application.LoadLevel(ConstInstance.mainLevelName[(int)mode][stage]);
		WaitForScene(ConstInstance.mainLevelName[(int)mode][stage]);
		// Two frames let the new scene's objects come up before the help popup is looked for.
		Engine.Frames(2);
		// When the stage help shows, a tap closes it; the second on either side spaces the tap
		// from the popup's opening and from the level's resumption.
		if (Find("StageHelp(Clone)") != null)
		{
			Engine.Wait(1);
			Host.Tap(480, 600);
			Engine.Wait(1);
		}
		return Find("Player").GetComponent<GameControl>();
	}

	protected static string Hud(string name) { return Find("HUD_" + name).guiText.text; }

	/// Waits until an enemy stands at its attack point `z` m away (0: any) (and, if given, is of that unit type), and
	/// returns it; the player is healed meanwhile.
	protected static EnemyDoing WaitForEnemyAt(float z, int unitType = -1, float seconds = 60)
	{
		// Steps are counted at 30 per second: the default 60 s is 1800 steps.
		for (int i = 0; i < seconds * 30; i++)
		{
			Engine.Step();
			// Healing every step keeps the player from dying while the wait runs.
			ConstInstance.playerInfo.hp = PlayerInfo.MAX_HP;
			EnemyDoing enemy = Engine.AllObjects().Where(g => g.activeInHierarchy && g.GetComponent<EnemyAI_Base>() != null)
				.Select(g => g.GetComponent<EnemyDoing>()).FirstOrDefault(e =>
				{
					EnemyAI_Base ai = e.GetComponent<EnemyAI_Base>();
					// An enemy's attack point is waypoint "_2" of its route; within 0.2 m of it
					// counts as arrived.
					Vector3 point = Find("WayPoint_" + ai.enemyWayPointID + "_2").transform.position;
					return (z == 0 || point.z == z) && Vector3.Distance(e.transform.position, point) < 0.2f
						&& (unitType < 0 || LevelData.getEnemyData(ai.enemyID)[LevelData.ENEMY_DATA_UNIT_TYPE] == unitType);
				});
			if (enemy != null) return enemy;
		}
		// Assert.Fail throws, so the null return is never reached.
		Assert.Fail("no enemy at its attack point");
		return null;
	}

	/// Equips `item` in the equipment slot (0 main gun, 2 grenade, 3 armour) with `count`, as the store leaves it after buying.
	protected static void Equip(int slot, int item, int count)
	{
		// Column 1 set to 2 and column 2 to the count is the row the store leaves after a
		// purchase.
		ConstInstance.StoreItemData[slot][item][1] = 2;
		ConstInstance.StoreItemData[slot][item][2] = count;
		ConstInstance.playerInfo.EquipmentIndex[slot] = item;
	}

	/// Aims at a world point by a tap on the touch panel (the aim follows the touch, scaled by the sensitivity).
	protected static void AimAt(Vector3 point)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(point);
		// Taps are in 960-wide panel units: with a panel 480 px wide the scale is 2, so screen
		// point (600, 400) is tapped at (300, 200).
		float scale = 960 / Find("Touch_Panel").guiTexture.pixelInset.width;
		Host.Tap(screen.x / scale, screen.y / scale);
	}

	/// Runs until the result page shows (at most `seconds`), after the stage word ("Clear" or "Fail") if one is given.
	protected static void WaitForResult(float seconds = 200, string word = null)
	{
		// With no word asked for, the word check passes from the start.
		bool shown = word == null;
		for (int i = 0; i < seconds * 30 && !Find("GameResultPage").activeSelf; i++)
		{
			Engine.Step();
			// Checked every frame because the stage word only lasts a while and may be gone by the
			// time the result page shows.
			shown |= Find("StageWord_" + word + "(Clone)") != null;
		}
		Assert.True(shown);
		Assert.True(Find("GameResultPage").activeSelf);
	}
}

public class LevelTests : LevelTest
{
	[Fact]
	public void CampaignLevelShowsItsWavesAndEnemiesWhoseAttacksHurtThePlayer()
	{
		// a Kevlar vest (durability 100, blocks 30%) bought and worn
		Equip(3, 0, 100);
		StartLevel(GameMode.Campaign, 0, 0);
		Assert.Equal(2, ConstInstance.playerInfo.showHelpCnt);
		GameObject word = Find("StageWord_Ready(Clone)");
		// The Ready word spells level 1-1 as two digit-1 clones under its root.
		Assert.Equal(2, Engine.AllObjects().Count(g => g.name == "Digit_1(Clone)" && g.transform.root == word.transform));
		Engine.Wait(1.5f);
		// 1.5 s in, no enemy is out yet.
		Assert.DoesNotContain(Engine.AllObjects(), g => g.activeInHierarchy && g.GetComponent<EnemyAI_Base>() != null);
		Engine.Wait(1);
		// A destroyed Unity object compares equal to null, so this shows the Ready word has been
		// destroyed.
		Assert.True(word == null);
		Assert.Equal("Lv:1-1", Hud("Level"));
		Assert.Equal("W:1", Hud("Wave"));
		Assert.Matches("^En:[12]$", Hud("Left"));
		// The Kill counter counts the level's enemies down: 4 for level 1-1, "000" once all are
		// gone.
		Assert.Equal("004", Hud("Kill"));
		Assert.Equal("100", Hud("Armor"));
		float hpBar = Find("HUD_HPBarFill").guiTexture.pixelInset.width, armourBar = Find("HUD_ArmorBarFill").guiTexture.pixelInset.width;
		// Runs until the first hit, for at most 30 s.
		for (int i = 0; i < 30 * 30 && Hud("HP") == "100"; i++) Engine.Step();
		PlayerInfo player = ConstInstance.playerInfo;
		// The vest blocks 30%: a 5-point hit takes 3.5 from HP and 1.5 from armour.
		Assert.Equal(5 * 0.7f, 100 - player.hp, 3);
		Assert.Equal(5 * 0.3f, 100 - player.defent, 3);
		Assert.Equal(player.hp.ToString("000"), Hud("HP"));
		Assert.Equal(player.defent.ToString("000"), Hud("Armor"));
		// Bars scale with their value: at 96.5 HP the fill is 96.5% of its full width.
		Assert.Equal(hpBar * player.hp / 100, Find("HUD_HPBarFill").guiTexture.pixelInset.width, 2);
		Assert.Equal(armourBar * player.defent / 100, Find("HUD_ArmorBarFill").guiTexture.pixelInset.width, 2);
		Assert.Contains(GameObject.FindGameObjectsWithTag("Tag_Enemy"), e => e.GetComponent<EnemyAI_Base>() != null
			&& Vector3.Distance(e.transform.position, Find("WayPoint_" + e.GetComponent<EnemyAI_Base>().enemyWayPointID + "_2").transform.position) < 0.2f);
	}

	[Fact]
	public void ClearingEveryWaveScoresTheLevelAndUnlocksTheNextSubLevel()
	{
		StartLevel(GameMode.Campaign, 0, 0);
		WaitForResult(200, "Clear");
		Assert.Equal("W:3", Hud("Wave"));
		Assert.Equal("000", Hud("Kill"));
		Assert.Contains("Result_Clear", Find("Result_Title").guiTexture.texture.name);
		// Result_Arg0 is the damage taken over the level, the HP lost from 100.
		int hurt = int.Parse(Find("Result_Arg0").guiText.text);
		Assert.Equal(100 - int.Parse(Hud("HP")), hurt);
		// Score is 10000 less 100 per point of damage: 5 points lost gives 9500.
		Assert.Equal((10000 - 100 * hurt).ToString(), Find("Result_Score3").guiText.text);
		Assert.True(Find("Result_Star0").guiTexture.enabled);
		Assert.False(Find("Result_Star1").guiTexture.enabled);
		Assert.Equal("500 = 500", Find("Result_Score6").guiText.text);
		Assert.Equal(500, ConstInstance.getPlayerMoney());
		// Restart reloads the saved state, so the checks below read what the clear saved.
		Restart();
		// Sub-level 1 of stage 0 is now open; sub-level 2 stays shut.
		Assert.Equal(1, ConstInstance.SubLevelData[0][0][1][0]);
		Assert.Equal(0, ConstInstance.SubLevelData[0][0][2][0]);
		// a clear fewer before the rating popup, kept with the rating bonus; an older record holds the bonus alone
		Assert.Equal(4, ConstInstance.currentPassingCount);
		PreviewLabs.PlayerPrefs.SetString("Rating", "1");
		// Flushed so the key is on disk when Restart reads it.
		PreviewLabs.PlayerPrefs.Flush();
		Restart();
		Assert.Equal(1, ConstInstance.hasRatingBonus);
		Assert.Equal(5, ConstInstance.currentPassingCount);
	}

	[Fact]
	public void AtZeroHitPointsTheLevelFailsWithNoStarsAndNothingUnlocked()
	{
		StartLevel(GameMode.Campaign, 7, 0);
		WaitForResult(200, "Fail");
		Assert.Equal("000", Hud("HP"));
		Assert.Contains("Result_Fail", Find("Result_Title").guiTexture.texture.name);
		Assert.False(Find("Result_Star0").guiTexture.enabled);
		Assert.Equal(0, ConstInstance.SubLevelData[0][7][1][0]);
	}

	[Fact]
	public void SurvivalCountsTheWavesSurvived()
	{
		StartLevel(GameMode.Survival, 0, 0);
		Engine.Wait(1);
		Assert.Equal("001", Hud("WaveLeft"));
		// The wave counter should move to 002 within 60 s.
		for (int i = 0; i < 60 * 30 && Hud("WaveLeft") == "001"; i++) Engine.Step();
		Assert.Equal("002", Hud("WaveLeft"));
		WaitForResult(600);
		int waves = int.Parse(Hud("WaveLeft"));
		// A death does not count the wave it happened in: dying at wave 3 gives 2.
		Assert.Equal((Hud("HP") == "000" ? waves - 1 : waves).ToString(), Find("Result_Arg0").guiText.text);
	}

	/// Each comes in along its route or fly path, then either attacks (the player's HP falls) or leaves.
	[Theory]
	[InlineData(0, 0, typeof(EnemyAI_Forward))]
	[InlineData(0, 0, typeof(EnemyAI_UP))]
	[InlineData(2, 0, typeof(EnemyAI_Zombie))]
	[InlineData(3, 0, typeof(EnemyAI_Fly))]
	[InlineData(4, 0, typeof(EnemyAI_Pathing))]
	[InlineData(6, 7, typeof(EnemyAI_Boss))]
	public void EachEnemyAIComesInActsAndGoes(int stage, int sub, System.Type ai)
	{
		StartLevel(GameMode.Campaign, stage, sub);
		// the boss comes late, among other enemies: the player is healed after each hit but the boss's own (its
		// grenade, of its damage)
		bool boss = ai == typeof(EnemyAI_Boss);
		Component enemy = null;
		// Up to 200 s for an enemy of this AI to show up.
		for (int i = 0; i < 200 * 30 && enemy == null; i++)
		{
			Engine.Step();
			if (boss) ConstInstance.playerInfo.hp = PlayerInfo.MAX_HP;
			enemy = Engine.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent(ai)).FirstOrDefault(c => c != null);
		}
		Assert.NotNull(enemy);
		Vector3 start = enemy.transform.position;
		string hp = Hud("HP");
		bool moved = false;
		float top = 0;
		// Ends when the enemy is destroyed or the player's HP display changes.
		for (int i = 0; i < 120 * 30 && enemy != null && Hud("HP") == hp; i++)
		{
			float before = ConstInstance.playerInfo.hp;
			Engine.Step();
			if (enemy != null && enemy.transform.position != start) moved = true;
			if (enemy != null) top = Mathf.Max(top, enemy.transform.position.y);
			// For the boss, any step whose loss is not exactly the boss's weapon damage, no loss
			// included, puts HP back to full and takes a new baseline, so only a hit of the boss's
			// own damage ends the loop.
			if (boss && enemy != null && before - ConstInstance.playerInfo.hp != enemy.GetComponent<EnemyDoing>().GetWeaponDamage())
			{
				ConstInstance.playerInfo.hp = PlayerInfo.MAX_HP;
				hp = Hud("HP");
			}
		}
		Assert.True(moved);
		// the helicopter flies in along its path, high over the ground
		Assert.True(ai != typeof(EnemyAI_Fly) || top > 5);
		// A non-boss may leave instead of attacking; the boss has to hurt the player.
		Assert.True((enemy == null && !boss) || Hud("HP") != hp);
	}

	/// Each wave keeps to the row's weight capacity, model limit and per-wave maximum, and holds no item-drop
	/// enemy before 20% of the waves nor a boss before 50%.
	[Fact]
	public void WavesKeepTheLevelsLimits()
	{
		GameControl control = StartLevel(GameMode.Campaign, 6, 7);
		Engine.Wait(1);
		int[] row = LevelData.getLevelData();
		// Read through reflection from a private field, so renaming that field breaks this.
		Hashtable waves = (Hashtable)typeof(GameControl).GetField("current_level_waves_id", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
		// The row holds the wave count at 0, the model limit at 1, the weight capacity at 2 and
		// the entry count at 4; entries of 7 columns each follow from 5.
		Assert.Equal(row[0], waves.Count);
		int total = 0;
		for (int w = 0; w < row[0]; w++)
		{
			int[] ids = ((Array)waves[w]).Cast<int>().ToArray();
			int[][] data = ids.Select(LevelData.getEnemyData).ToArray();
			Assert.NotEmpty(ids);
			Assert.InRange(data.Sum(d => d[LevelData.ENEMY_DATA_WEIGHT]), 1, row[2]);
			Assert.InRange(data.Select(d => d[LevelData.ENEMY_DATA_MODEL_ID]).Distinct().Count(), 1, row[1]);
			// Integer arithmetic: with 10 waves and 20%, waves 0 and 1 must hold no item-drop
			// enemy.
			if (w < row[0] * LevelData.START_WAVE_ITEMDROP / 100) Assert.DoesNotContain(data, d => d[LevelData.ENEMY_DATA_UNIT_TYPE] == LevelData.ENEMY_UNIT_ITEMDROP);
			if (w < row[0] * LevelData.START_WAVE_BOSS / 100) Assert.DoesNotContain(data, d => d[LevelData.ENEMY_DATA_UNIT_TYPE] == LevelData.ENEMY_UNIT_BOSS);
			for (int e = 0; e < row[4]; e++)
				if (row[5 + e * 7 + 2] > 0) Assert.InRange(ids.Count(id => id == row[5 + e * 7]), 0, row[5 + e * 7 + 2]);
			total += ids.Length;
		}
		// The Kill counter starts at the total of all waves' enemies.
		Assert.Equal(total.ToString("000"), Hud("Kill"));
	}
}
