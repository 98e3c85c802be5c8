/*
 * Tests shooting in campaign level 0, 0. Each test waits for an enemy at its attack point, or
 * waits a few seconds, then aims with AimAt and fires by clicking Button_Fire. It then checks the
 * HUD texts, the enemy's HP and the values in the LevelData tables. Settings and store entries are
 * changed before StartLevel so the level reads them, and the device model variable is cleared in a
 * finally block.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootingTests : LevelTest
{
	/// Waits until an enemy stands at its attack point 15 m away (or, far, 25 m away; or, central, at any
	/// distance away from the screen's edges), and returns it.
	static EnemyDoing WaitForEnemy(bool far = false, bool central = false)
	{
		// Bounded at 1800 steps, so a level without a match fails instead of hanging.
		for (int i = 0; i < 60 * 30; i++)
		{
			Engine.Step();
			EnemyDoing enemy = Engine.AllObjects().Where(g => g.activeInHierarchy && g.GetComponent<EnemyAI_Base>() != null)
				.Select(g => g.GetComponent<EnemyDoing>()).FirstOrDefault(e =>
				{
					// The attack point is the waypoint named after the enemy's waypoint id with
					// the suffix _2.
					Vector3 point = Find("WayPoint_" + e.GetComponent<EnemyAI_Base>().enemyWayPointID + "_2").transform.position;
					// Central accepts any point within 8 of x = 0; otherwise z must be exactly 15,
					// or 25 when far. The enemy must also be within 0.2 of the point, meaning it
					// has stopped there.
					return (central ? Mathf.Abs(point.x) < 8 : point.z == (far ? 25 : 15)) && Vector3.Distance(e.transform.position, point) < 0.2f;
				});
			if (enemy != null) return enemy;
		}
		// Assert.Fail throws, so the return is never reached.
		Assert.Fail("no enemy at its attack point");
		return null;
	}

	/// <summary>
	/// Texts read like 29/150: the magazine first, then the reserve.
	/// </summary>
	static string Bullets(string weapon) { return Find("Bullet_" + weapon).guiText.text; }

	[Fact]
	public void FireAtAnEnemyCountsAShotAndAHitAndEnoughHitsKillIt()
	{
		StartLevel(GameMode.Campaign, 0, 0);
		EnemyDoing enemy = WaitForEnemy();
		float hp = enemy.HP;
		string left = Hud("Left"), total = Hud("Kill");
		AimAt(enemy.transform.position);
		Host.Click("Button_Fire");
		Assert.Equal("TS:1", Hud("TotalShot"));
		Assert.Equal("TH:1", Hud("TotalHit"));
		Assert.Equal("HR:100%", Hud("HitRate"));
		// One body shot takes the damage in column 5 of the first weapon's first row.
		Assert.Equal(hp - LevelData.Weapons_Data_List[0][0][5], enemy.HP);
		Assert.Equal("29/150", Bullets("WeaponA"));
		Assert.Equal("Sound/FireA", Find("MyFireSound").audio.clip.name);

		int[] row = LevelData.getLevelData();
		// In the level row, index 4 holds the number of enemy types, and each type takes seven
		// numbers from index 5, the first being its enemy id. The type's last two numbers are the
		// kill score and kill money checked below.
		int type = Enumerable.Range(0, row[4]).First(t => row[5 + t * 7] == enemy.GetComponent<EnemyAI_Base>().enemyID);
		for (int i = 0; i < 10 && enemy.HP > 0; i++) Host.Click("Button_Fire");
		Assert.Equal(0, enemy.HP);
		// Substring(3) drops the "En:" prefix; both counters go down by one per kill.
		Assert.Equal("En:" + (int.Parse(left.Substring(3)) - 1), Hud("Left"));
		Assert.Equal((int.Parse(total) - 1).ToString("000"), Hud("Kill"));
		Assert.Equal(1, ConstInstance.playerInfo.getResult()[2]);
		Assert.Equal(row[5 + type * 7 + 5], ConstInstance.playerInfo.killScore);
		Assert.Equal(row[5 + type * 7 + 6], ConstInstance.playerInfo.killMoney);
	}

	[Fact]
	public void AShotAtTheHeadCountsAHeadshotForDoubleDamageAndAShotAtNothingOnlyAShot()
	{
		StartLevel(GameMode.Campaign, 0, 0);
		EnemyDoing enemy = WaitForEnemy();
		float hp = enemy.HP;
		AimAt(enemy.transform.Find("head").position);
		Host.Click("Button_Fire");
		Assert.Equal("HS:1", Hud("HeadShot"));
		Assert.Equal(hp - 2 * LevelData.Weapons_Data_List[0][0][5], enemy.HP);

		// A point 8 above the body is empty space, so the shot counts but misses: one hit in two
		// shots gives 50%.
		AimAt(enemy.transform.position + new Vector3(0, 8, 0));
		Host.Click("Button_Fire");
		Assert.Equal("TS:2", Hud("TotalShot"));
		Assert.Equal("TH:1", Hud("TotalHit"));
		Assert.Equal("HR:50%", Hud("HitRate"));
		Assert.Equal("HS:1", Hud("HeadShot"));
	}

	[Fact]
	public void ReloadRefillsTheMagazineFromTheReserveAfterTheReloadTime()
	{
		StartLevel(GameMode.Campaign, 0, 0);
		Engine.Wait(3);
		for (int i = 0; i < 3; i++) Host.Click("Button_Fire");
		Assert.Equal("27/150", Bullets("WeaponA"));
		Host.Click("Button_Reload");
		// Column 7 is the reload time. Just before it ends nothing has changed; after it, 27/150
		// becomes 30/147, with the three rounds taken from the reserve.
		Engine.Wait(LevelData.Weapons_Data_List[0][0][7] - 0.3f);
		Assert.Equal("27/150", Bullets("WeaponA"));
		Engine.Wait(0.5f);
		Assert.Equal("30/147", Bullets("WeaponA"));
	}

	[Fact]
	public void AnEmptyMagazineWithNoReserveFiresNothing()
	{
		// These two entries show up on the HUD as 2/0.
		ConstInstance.StoreItemData[0][0][2] = 2;
		ConstInstance.StoreItemData[1][0][2] = 0;
		StartLevel(GameMode.Campaign, 0, 0);
		Engine.Wait(3);
		Assert.Equal("2/0", Bullets("WeaponA"));
		// Only two of the four presses fire; presses on an empty magazine count no shot.
		for (int i = 0; i < 4; i++) Host.Click("Button_Fire");
		Assert.Equal("0/0", Bullets("WeaponA"));
		Assert.Equal("TS:2", Hud("TotalShot"));
	}

	[Fact]
	public void WeaponButtonSwitchesTheGunItsAimAndItsCounts()
	{
		StartLevel(GameMode.Campaign, 0, 0);
		Engine.Wait(3);
		Host.Click("Button_WeaponA");
		Engine.Wait(0.5f);
		Assert.Contains(Host.Visible(), e => e.name == "Button_WeaponB");
		Assert.DoesNotContain(Host.Visible(), e => e.name == "Button_WeaponA" || e.name == "Aim_WeaponA");
		Assert.Contains(Host.Visible(), e => e.name == "Aim_WeaponB");
		// Column 0 of weapon B's row is the magazine size.
		int magazine = (int)LevelData.Weapons_Data_List[1][0][0];
		Assert.StartsWith(magazine + "/", Bullets("WeaponB"));
		Host.Click("Button_Fire");
		Assert.StartsWith(magazine - 1 + "/", Bullets("WeaponB"));
		Assert.Equal("TS:1", Hud("TotalShot"));
		Host.Click("Button_WeaponB");
		Engine.Wait(0.5f);
		// Switching back finds gun A untouched at 30/150.
		Assert.Equal("30/150", Bullets("WeaponA"));
	}

	[Fact]
	public void AnAutomaticGunFiresWhileHeldAndASingleShotGunOnce()
	{
		StartLevel(GameMode.Campaign, 0, 0);
		Engine.Wait(3);
		// A one-second hold fires 8 to 11 shots from the automatic gun, but exactly one after the
		// switch.
		Host.Hold("Button_Fire", 1);
		int auto = int.Parse(Hud("TotalShot").Substring(3));
		Assert.InRange(auto, 8, 11);
		Host.Click("Button_WeaponA");
		Engine.Wait(0.5f);
		Host.Hold("Button_Fire", 1);
		Assert.Equal("TS:" + (auto + 1), Hud("TotalShot"));
	}

	/// A shotgun's pellets each lose damage with distance (28 - 1 a metre), down to the minimum damage of 10:
	/// far off each pellet that hits does 10, near by less than 28 and more than 10.
	[Fact]
	public void PelletsLoseDamageWithDistanceDownToTheMinimum()
	{
		Equip(0, 7, 60);
		StartLevel(GameMode.Campaign, 0, 0);
		EnemyDoing far = WaitForEnemy(true);
		float hp = far.HP;
		for (int i = 0; i < 8 && far.HP == hp; i++)
		{
			AimAt(far.transform.position);
			Host.Click("Button_Fire");
			Assert.Equal("TS:" + (i + 1), Hud("TotalShot"));
			Engine.Wait(0.7f);
		}
		float loss = hp - far.HP;
		// Far off, each pellet that hits does the minimum 10, so the loss is a multiple of 10. Up
		// to eight shots are fired, 0.7 s apart, until the HP moves.
		Assert.True(loss > 0 && loss % 10 == 0, "far: " + loss);

		EnemyDoing near = WaitForEnemy();
		hp = near.HP;
		for (int i = 0; i < 8 && near.HP == hp; i++)
		{
			AimAt(near.transform.position);
			Host.Click("Button_Fire");
			Engine.Wait(0.7f);
		}
		loss = hp - near.HP;
		// Near by, each pellet's damage lies between 10 and column 5, so the loss is a multiple of
		// neither.
		Assert.True(loss > 0 && loss % 10 != 0 && loss % LevelData.Weapons_Data_List[0][7][5] != 0, "near: " + loss);
	}

	[Fact]
	public void ASniperGunAimsThroughItsScope()
	{
		Equip(0, 9, 60);
		StartLevel(GameMode.Campaign, 0, 0);
		EnemyDoing enemy = WaitForEnemy(false, true);
		Assert.Contains(Host.Visible(), e => e.name == "Aim_Sniper");
		Assert.DoesNotContain(Host.Visible(), e => e.name == "Aim_WeaponA");
		AimAt(enemy.transform.position);
		Host.Click("Button_Fire");
		Assert.Equal("TH:1", Hud("TotalHit"));
		// A single scoped hit kills.
		Assert.Equal(0, enemy.HP);
	}

	/// In Relative mode the aim moves with the finger's drag anywhere on the screen, by the saved sensitivity.
	[Fact]
	public void InRelativeModeADragMovesTheAim()
	{
		ConstInstance.GameSettings[0] = (int)Game_Control.Relative;
		ConstInstance.GameSettings[6] = 100;
		ConstInstance.GameSettings[7] = 0;
		StartLevel(GameMode.Campaign, 0, 0);
		Engine.Wait(3);
		Rect aim = Find("Aim_WeaponA").guiTexture.pixelInset;
		Host.Drag(300, 500, 400, 500);
		Rect moved = Find("Aim_WeaponA").guiTexture.pixelInset;
		// The 100 px drag moves the aim between 100 and 400 px right. Its height stays equal to
		// one decimal place.
		Assert.InRange(moved.x - aim.x, 100, 400);
		Assert.Equal(aim.y, moved.y, 1);
	}

	/// On an Xperia PLAY the pad's keys play the level: the arrows move the aim, B fires, Y reloads, C switches the
	/// weapon, X throws a grenade and A pauses.
	[Fact]
	public void OnAnXperiaPlayThePadAimsFiresReloadsSwitchesThrowsAndPauses()
	{
		// The model is set before the level starts and cleared in the finally block.
		System.Environment.SetEnvironmentVariable("DEVICE_MODEL", "R800i");
		try
		{
			StartLevel(GameMode.Campaign, 0, 0);
			Engine.Wait(3);
			Rect aim = Find("Aim_WeaponA").guiTexture.pixelInset;
			Host.Key(KeyCode.RightArrow);
			Host.Key(KeyCode.UpArrow);
			Rect moved = Find("Aim_WeaponA").guiTexture.pixelInset;
			Assert.True(moved.x > aim.x && moved.y > aim.y);
			Host.Key(KeyCode.JoystickButton2);
			Assert.Equal("TS:1", Hud("TotalShot"));
			Host.Key(KeyCode.JoystickButton4);
			Engine.Wait(LevelData.Weapons_Data_List[0][0][7] + 0.2f);
			// Reloading after one shot gives 30/149.
			Assert.Equal("30/149", Bullets("WeaponA"));
			Host.Key(KeyCode.JoystickButton3);
			Engine.Wait(0.5f);
			Assert.Contains(Host.Visible(), e => e.name == "Aim_WeaponB");
			Host.Key(KeyCode.JoystickButton0);
			Assert.Equal("4", Find("Bullet_Grenade").guiText.text);
			Host.Key(KeyCode.JoystickButton1);
			Assert.True(Find("GamePausePage").activeSelf);
		}
		finally
		{
			System.Environment.SetEnvironmentVariable("DEVICE_MODEL", null);
		}
	}

	/// Below the High effect level a killed enemy plays its death clip, then goes.
	[Fact]
	public void BelowHighEffectsAKilledEnemyPlaysItsDeathThenGoes()
	{
		ConstInstance.GameSettings[3] = (int)Effect_Level.Normal;
		StartLevel(GameMode.Campaign, 0, 0);
		EnemyDoing enemy = WaitForEnemy();
		AimAt(enemy.transform.position);
		for (int i = 0; i < 10 && enemy.HP > 0; i++) Host.Click("Button_Fire");
		Assert.Equal(1, ConstInstance.playerInfo.getResult()[2]);
		// The AI component is removed on death while the body stays to play its clip.
		Assert.Null(enemy.GetComponent<EnemyAI_Base>());
		Assert.True(enemy.animation.IsPlaying("dead_1") || enemy.animation.IsPlaying("dead_2"));
		Engine.Wait(1.5f);
		// Unity's overloaded == makes a destroyed object equal null, so this checks that the enemy
		// is gone after 1.5 s.
		Assert.True(enemy == null);
	}
}
