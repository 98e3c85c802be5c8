/*
 * Static tables that drive spawning and presentation: which enemies each stage's sub-levels send,
 * how each enemy looks and behaves, what pick-ups drop, and how stages and modes are named and
 * pictured. The static constructor first assigns the index constants the tables read, then fills
 * the AI tables, Enemy_Level_Data and Level_Data in that order. A Level_Data row names enemies by
 * id, and an id splits as id/100 and id%100 into a row of Enemy_Level_Data, whose columns in turn
 * index Enemy_Model_Prefab, Enemy_AI_Type_Name and the three AI tables. Every field is public,
 * static and writable, so a change at run time reaches only reads made after it.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

// The level tables: the waves of each stage and sub-level, the enemies and their AI, the item drops, the names of
// the stages and modes, and the leaderboard and achievement ids. (The store's item tables stand in LevelData.Items.cs.)
public partial class LevelData
{
	// Enemy_Level_Data[id/100][id%100] columns: ENEMY_DATA_WEIGHT = 0, then these; column 5 is the EnemyKind that
	// EnemyWayPoint.supportEnemyKind matches.
	[NonSerialized] public static int ENEMY_DATA_MODEL_ID = 1;
	/// <summary>
	/// Column 2 holds one of the ENEMY_UNIT_* values. The shown rows use ARMY for most soldiers and
	/// for the cameras, ITEMDROP for exactly one row in each soldier group, FLY for the
	/// helicopters, BOSS for the weight-4 bosses and HOSTAGE for the officer, the pajamas and every
	/// animal.
	/// </summary>
	[NonSerialized] public static int ENEMY_DATA_UNIT_TYPE = 2;
	/// <summary>
	/// Column 3 indexes Enemy_AI_Type_Name, so it has to stay within 0..5; E03_KNIFE_ZOMBIE_1, for
	/// example, stores ENEMY_AI_ZOMBIE, which is 2 and picks "EnemyAI_Zombie".
	/// </summary>
	[NonSerialized] public static int ENEMY_DATA_AI_TYPE = 3;
	/// <summary>
	/// Column 4 is one index used for three tables at once: the same position in Enemy_AI_Data,
	/// Enemy_AI_Attack_Wait_Action and Enemy_AI_Attack_Action. The shown rows pair it with column
	/// 3: FORWARD with FORWARD_* sets, UP with UP_* sets, ZOMBIE with ZOMBIE_DATA_1, FLY with
	/// FLY_DATA_1, PATHING with the camera and hostage sets, and BOSS with the M67, M249 and RPG7
	/// boss sets, since each data row's layout fits one AI type.
	/// </summary>
	[NonSerialized] public static int ENEMY_DATA_AI_DATA = 4;
	/// <summary>
	/// Column 6 is 1 for every soldier and boss row and 0 for the helicopters, the hostage group
	/// and the animals.
	/// </summary>
	[NonSerialized] public static int ENEMY_DATA_FLASHED_ENABLED = 6;
	/// <summary>
	/// Column 7 is 2 for ordinary soldiers, 1 for the six bosses and 0 wherever column 6 is 0.
	/// </summary>
	[NonSerialized] public static int ENEMY_DATA_FLASHED_TIME_MIN = 7;
	/// <summary>
	/// Column 8 is 1 for ordinary soldiers and 2 for the bosses, so the boss rows pair the smaller
	/// minimum with the larger reduction; rows that cannot be flashed hold 0.
	/// </summary>
	[NonSerialized] public static int ENEMY_DATA_FLASHED_TIME_REDUCTION = 8;

	// unit types (ENEMY_UNIT_ARMY = 0)
	[NonSerialized] public static int ENEMY_UNIT_ITEMDROP = 1;
	/// <summary>
	/// Only the two helicopter rows, ids 300 and 301, use FLY, both with weight 3. In Air Raid,
	/// Level_Data gives them count 1 and a per-wave max of 1 (count 2 in the finale), HP from 2100
	/// upward, score 500 and money 200.
	/// </summary>
	[NonSerialized] public static int ENEMY_UNIT_FLY = 2;
	/// <summary>
	/// Six rows use BOSS: ids 1509, 1605, 1704, 1809, 1905 and 2004, each with weight 4. Level_Data
	/// places 1509 in Bomb Run and 1704 in Nightmare from sub-level 8 on, with count 1, per-wave
	/// max 1, HP above 10000, score 2000 and money 1000; each finale raises the count to 2.
	/// </summary>
	[NonSerialized] public static int ENEMY_UNIT_BOSS = 3;
	/// <summary>
	/// HOSTAGE rows are the officer (401), the pajamas (402) and the six animals (500..505). In
	/// Surveillance, 401 and 402 carry damage 0, score -500, money -200 and a per-wave max of 1,
	/// the only negative rewards in the level tables.
	/// </summary>
	[NonSerialized] public static int ENEMY_UNIT_HOSTAGE = 4;

	// AI types, indexes of Enemy_AI_Type_Name (ENEMY_AI_FORWARD = 0)
	[NonSerialized] public static int ENEMY_AI_UP = 1;
	/// <summary>
	/// ZOMBIE serves the knife, bat, axe and saw rows; its data row has a run action and run speed
	/// instead of the attack count and backward action of the forward layout.
	/// </summary>
	[NonSerialized] public static int ENEMY_AI_ZOMBIE = 2;
	/// <summary>
	/// FLY serves only the helicopters, and its data, wait and attack rows store AIAnimation_Fly
	/// ids where the other sets store AIAnimation_Forward ids.
	/// </summary>
	[NonSerialized] public static int ENEMY_AI_FLY = 3;
	/// <summary>
	/// PATHING serves the cameras, the hostages and the animals; both of its data sets have an
	/// empty attack list.
	/// </summary>
	[NonSerialized] public static int ENEMY_AI_PATHING = 4;
	/// <summary>
	/// BOSS serves the six boss rows, whose data rows add two columns to the forward layout.
	/// </summary>
	[NonSerialized] public static int ENEMY_AI_BOSS = 5;
	/// <summary>
	/// The position of each name must equal its ENEMY_AI_* value: entry 2 is read for ZOMBIE = 2. A
	/// new AI type needs its name appended at the index of its new constant, or every later lookup
	/// shifts.
	/// </summary>
	[NonSerialized] public static string[] Enemy_AI_Type_Name = new string[] {
		"EnemyAI_Forward", "EnemyAI_UP", "EnemyAI_Zombie", "EnemyAI_Fly", "EnemyAI_Pathing", "EnemyAI_Boss"
	};

	// AI data sets, indexes of Enemy_AI_Data (ENEMY_AI_FORWARD_DATA_1 ... ENEMY_AI_BOSS_DATA_M67 = 0 ... 5)
	[NonSerialized] public static int ENEMY_AI_PATHING_HOSTAGE_1 = 6;
	// the sets of the grenade throwers, the machine gunners (a continuous gun's bullet path) and the rocket men
	[NonSerialized] public static int ENEMY_AI_FORWARD_GRENADE = 7;
	/// <summary>
	/// Each set index picks the same position in Enemy_AI_Data, Enemy_AI_Attack_Wait_Action and
	/// Enemy_AI_Attack_Action, so all three tables hold 15 rows (0..14) in this order; adding a row
	/// to one table and not the others misaligns every later set. UP_GRENADE is row 8: idle start,
	/// attack period 3, attack count 2, and an attack with weapon kind 0 followed by a reload.
	/// </summary>
	[NonSerialized] public static int ENEMY_AI_UP_GRENADE = 8;
	/// <summary>
	/// FORWARD_M249 is row 9: speed 3, attack period 2.5, attack count 3, and a single attack row
	/// with weapon kind 2 and no reload row.
	/// </summary>
	[NonSerialized] public static int ENEMY_AI_FORWARD_M249 = 9;
	/// <summary>
	/// UP_M249 is row 10: the same attack as row 9, with an idle start and speed 2.
	/// </summary>
	[NonSerialized] public static int ENEMY_AI_UP_M249 = 10;
	/// <summary>
	/// FORWARD_RPG7 is row 11: attack period 3.5 and count 2, with attack and reload rows both of
	/// weapon kind 4 and fire time 0.3 on the attack.
	/// </summary>
	[NonSerialized] public static int ENEMY_AI_FORWARD_RPG7 = 11;
	/// <summary>
	/// UP_RPG7 is row 12: the attack of row 11 with an idle start and speed 2.
	/// </summary>
	[NonSerialized] public static int ENEMY_AI_UP_RPG7 = 12;
	/// <summary>
	/// BOSS_M249 is row 13: the 10-column boss layout of BOSS_DATA_M67, with one weapon kind 2
	/// attack and no reload.
	/// </summary>
	[NonSerialized] public static int ENEMY_AI_BOSS_M249 = 13;
	/// <summary>
	/// BOSS_RPG7 is row 14: the boss layout with attack period 3.5 against 3 for BOSS_M249, and an
	/// attack plus reload of weapon kind 4.
	/// </summary>
	[NonSerialized] public static int ENEMY_AI_BOSS_RPG7 = 14;

	// AI data of each set: AI_Data (the ITEM_ID_* of the set's AI), the wait rows [action, crossfade, restart
	// (, effect time, weapon kind)] and the attack rows [action, crossfade, restart, fire time, weapon kind, damage].
	[NonSerialized] public static float[][] Enemy_AI_Data;
	/// <summary>
	/// Indexed [set][row][column], the set being column 4 of an enemy row. Each set's wait list
	/// holds exactly one row, with crossfade 0.3 and restart 0 in all 15.
	/// </summary>
	[NonSerialized] public static float[][][] Enemy_AI_Attack_Wait_Action;
	/// <summary>
	/// Indexed [set][row][column]. The gun sets 0..3 fire with damage 1, and every other row holds
	/// damage 0. Sets 4 and 6 are empty arrays, not null, so their Length is 0. Fire time is 0 on
	/// every reload row.
	/// </summary>
	[NonSerialized] public static float[][][] Enemy_AI_Attack_Action;

	// Resources "Prefab/ENEMY_TYPE_" + name, by Model
	[NonSerialized] public static string[] Enemy_Model_Prefab = new string[] {
		"M01_BOMB", "M01_RIFLE_STAND", "M01_RIFLE_AIM", "M01_RIFLE_KNEEL", "M01_RIFLE_ROLL", "M02_SNIPER", "M02_M249",
		"M02_M249_KNEEL", "M03_KNIFE", "M03_RPG7", "M04_AK47_STAND", "M04_AK47_AIM", "M04_AK47_KNEEL", "M04_EAGLE_STAND",
		"M04_EAGLE_KNEEL", "M05_AWP", "M05_SHOTGUN", "M06_BAT", "M06_GRENADE", "M06_RPG7", "M07_EAGLE_KNEEL",
		"M07_EAGLE_STAND", "M07_GRENADE", "M07_RIFLE_AIM", "M07_RIFLE_KNEEL", "M08_THOMPSON", "M08_SHOTGUN", "M09_AXE",
		"M09_RPG7", "M10_SAW", "M10_GRENADE", "M10_RPG7", "M11_SNIPER", "M11_M249", "M11_M249_KNEEL", "M12_AK47_STAND",
		"M12_AK47_AIM", "M12_AK47_KNEEL", "M12_EAGLE_STAND", "M12_EAGLE_KNEEL", "M13_BOMB", "M13_BOMB_BOSS", "M13_RIFLE_AIM",
		"M13_RIFLE_KNEEL", "M13_RIFLE_ROLL", "M13_RIFLE_STAND", "M14_M249", "M14_M249_BOSS", "M14_M249_KNEEL", "M14_SNIPER",
		"M15_KNIFE", "M15_RPG7", "M15_RPG7_BOSS", "M16_BOMB", "M16_BOMB_BOSS", "M16_RIFLE_AIM", "M16_RIFLE_KNEEL",
		"M16_RIFLE_ROLL", "M16_RIFLE_STAND", "M17_M249", "M17_M249_BOSS", "M17_M249_KNEEL", "M17_SNIPER", "M18_KNIFE",
		"M18_RPG7", "M18_RPG7_BOSS", "M70_HELICOPTER_NORMAL", "M70_HELICOPTER_BOSS", "M80_CAMERA", "M81_OFFICER",
		"M82_PAJAMAS", "M83_CAMERA", "M84_CAMERA", "M90_ANIMAL_BIRD_FLY", "M90_ANIMAL_BIRD_RUN", "M91_ANIMAL_DOG",
		"M92_ANIMAL_DEER", "M93_ANIMAL_DOG2", "M94_ANIMAL_Android"
	};

	// a level starts its item-drop enemies and its bosses after this percentage of its waves
	[NonSerialized] public static int START_WAVE_ITEMDROP = 20;
	/// <summary>
	/// Both values are percentages, not wave counts: half of an 8-wave finale row is 4 waves, and
	/// 20 percent of it is 1.6.
	/// </summary>
	[NonSerialized] public static int START_WAVE_BOSS = 50;

	// pick-ups: seconds of big heads, slow motion (at this time scale) and invulnerability
	[NonSerialized] public static float BIG_HEAD_TIME = 10f;
	/// <summary>
	/// Slow motion lasts 5 seconds, half as long as big heads or invulnerability.
	/// </summary>
	[NonSerialized] public static float SLOW_MOTION_TIME = 5f;
	/// <summary>
	/// As a time scale, 0.5 makes game time pass at half the rate of normal play.
	/// </summary>
	[NonSerialized] public static float SLOW_MOTION_NUMBER = 0.5f;
	/// <summary>
	/// Big heads and invulnerability both last 10 seconds.
	/// </summary>
	[NonSerialized] public static float I_AM_GOD_TIME = 10f;

	// drop weights [mode][DropItem]; money drops take Cash and Gold
	[NonSerialized] public static int[][] DropItemWeight = new int[][] {
		new int[] {20, 20, 15, 10, 10, 5, 5, 5, 5},
		new int[] {25, 25, 20, 10, 10, 5, 5, 5, 5},
		new int[] {20, 20, 15, 10, 10, 5, 5, 5, 5}
	};
	// Resources "Prefab/Item/Item_" + name, by DropItem
	[NonSerialized] public static string[] Drop_Item_Prefab = new string[] {
		"Medic", "Ammo", "Grenade", "Scope", "SlowMotion", "Helmet", "WalkieTalkie", "Cash", "Gold"
	};
	// the air strike of the WalkieTalkie
	[NonSerialized] public static string BigBomb_Prefab = "Prefab/BigBomb";

	/// <summary>
	/// Indexed by mode: 0 Campaign, 1 Survival, 2 Mini Game. The same index is the first index of
	/// DropItemWeight, Stage_Name, Stage_Name_Texture, Stage_Description and
	/// Stage_Description_Texture, so all of them keep this order; survival's drop row is the one
	/// weighted higher for Medic, Ammo and Grenade (25, 25, 20 against 20, 20, 15).
	/// </summary>
	[NonSerialized] public static string[] GameMode_Name = new string[] {"Campaign", "Survival", "Mini Game"};
	/// <summary>
	/// Paths of the mode pictures, one per entry of GameMode_Name in the same order.
	/// </summary>
	[NonSerialized] public static string[] GameMode_Name_Texture = new string[] {"GUI/GameMode_Campaign", "GUI/GameMode_Survival", "GUI/GameMode_Minigame"};

	// [mode][stage]
	[NonSerialized] public static string[][] Stage_Name = new string[][] {
		new string[] {"Bomb Squad", "Machine Gun Nest", "Dead Zone", "Air Raid", "Surveillance", "Gunfight", "Bomb Run", "Nightmare"},
		new string[] {"Bomb Squad", "Machine Gun Nest", "Dead Zone", "Air Raid", "Surveillance", "Gunfight", "Bomb Run", "Nightmare"},
		new string[] {"Conveyor Belt", "Fruit Shoot"}
	};
	/// <summary>
	/// Same [mode][stage] shape as Stage_Name, with 8, 8 and 2 entries. Campaign and survival stage
	/// k share one picture, as with GUI/StageName_03 for Dead Zone in both.
	/// </summary>
	[NonSerialized] public static string[][] Stage_Name_Texture = new string[][] {
		new string[] {"GUI/StageName_01", "GUI/StageName_02", "GUI/StageName_03", "GUI/StageName_04", "GUI/StageName_05", "GUI/StageName_06", "GUI/StageName_07", "GUI/StageName_08"},
		new string[] {"GUI/StageName_01", "GUI/StageName_02", "GUI/StageName_03", "GUI/StageName_04", "GUI/StageName_05", "GUI/StageName_06", "GUI/StageName_07", "GUI/StageName_08"},
		new string[] {"GUI/StageName_S01", "GUI/StageName_S02"}
	};
	// [mode][stage][0 = unlocked, 1 = locked]
	[NonSerialized] public static string[][][] Stage_Description = new string[][][] {
		new string[][] {
			new string[] {"Insurgents have rigged the old town with explosives. Clear them out before they strike.", "Collect 12 stars to unlock this stage."},
			new string[] {"Machine gunners and snipers hold the ridge. Keep your head down and pick them off.", "Collect 12 stars to unlock this stage."},
			new string[] {"Something walks in the dead zone. Stop the horde and the rocket men behind it.", "Collect 25 stars to unlock this stage."},
			new string[] {"Helicopters back the assault. Bring them down before they cut you to pieces.", "Collect 40 stars to unlock this stage."},
			new string[] {"Snipers guard the compound and cameras watch every move. Spare the hostages.", "Collect 58 stars to unlock this stage."},
			new string[] {"A close-quarters gunfight in the streets. Stay sharp and aim for the head.", "Collect 80 stars to unlock this stage."},
			new string[] {"The bombers are back, and their commander leads them. Take him down.", "Collect 108 stars to unlock this stage."},
			new string[] {"The night is full of blades and rockets. Live through the nightmare.", "Collect 120 stars to unlock this stage."},
		},
		new string[][] {
			new string[] {"Hold out against wave after wave of the Bomb Squad enemies. How long can you last?", "Clear stage 1 of the campaign to unlock."},
			new string[] {"Hold out against wave after wave of the Machine Gun Nest enemies. How long can you last?", "Clear stage 2 of the campaign to unlock."},
			new string[] {"Hold out against wave after wave of the Dead Zone enemies. How long can you last?", "Clear stage 3 of the campaign to unlock."},
			new string[] {"Hold out against wave after wave of the Air Raid enemies. How long can you last?", "Clear stage 4 of the campaign to unlock."},
			new string[] {"Hold out against wave after wave of the Surveillance enemies. How long can you last?", "Clear stage 5 of the campaign to unlock."},
			new string[] {"Hold out against wave after wave of the Gunfight enemies. How long can you last?", "Clear stage 6 of the campaign to unlock."},
			new string[] {"Hold out against wave after wave of the Bomb Run enemies. How long can you last?", "Clear stage 7 of the campaign to unlock."},
			new string[] {"Hold out against wave after wave of the Nightmare enemies. How long can you last?", "Clear stage 8 of the campaign to unlock."},
		},
		new string[][] {
			new string[] {"Shoot the targets on the conveyor belt before they get away.", "Collect 16 stars to unlock this game."},
			new string[] {"Shoot the fruit as it flies. Do not let too much of it drop.", "Collect 32 stars to unlock this game."},
		}
	};
	/// <summary>
	/// Same [mode][stage] shape as Stage_Description; entry 0 is the unlocked picture and entry 1,
	/// whose name ends in an extra l, the locked one.
	/// </summary>
	[NonSerialized] public static string[][][] Stage_Description_Texture = new string[][][] {
		new string[][] {
			new string[] {"GUI/StageDesc_Campaign01", "GUI/StageDesc_Campaign01l"}, new string[] {"GUI/StageDesc_Campaign02", "GUI/StageDesc_Campaign02l"},
			new string[] {"GUI/StageDesc_Campaign03", "GUI/StageDesc_Campaign03l"}, new string[] {"GUI/StageDesc_Campaign04", "GUI/StageDesc_Campaign04l"},
			new string[] {"GUI/StageDesc_Campaign05", "GUI/StageDesc_Campaign05l"}, new string[] {"GUI/StageDesc_Campaign06", "GUI/StageDesc_Campaign06l"},
			new string[] {"GUI/StageDesc_Campaign07", "GUI/StageDesc_Campaign07l"}, new string[] {"GUI/StageDesc_Campaign08", "GUI/StageDesc_Campaign08l"}
		},
		new string[][] {
			new string[] {"GUI/StageDesc_Survival01", "GUI/StageDesc_Survival01l"}, new string[] {"GUI/StageDesc_Survival02", "GUI/StageDesc_Survival02l"},
			new string[] {"GUI/StageDesc_Survival03", "GUI/StageDesc_Survival03l"}, new string[] {"GUI/StageDesc_Survival04", "GUI/StageDesc_Survival04l"},
			new string[] {"GUI/StageDesc_Survival05", "GUI/StageDesc_Survival05l"}, new string[] {"GUI/StageDesc_Survival06", "GUI/StageDesc_Survival06l"},
			new string[] {"GUI/StageDesc_Survival07", "GUI/StageDesc_Survival07l"}, new string[] {"GUI/StageDesc_Survival08", "GUI/StageDesc_Survival08l"}
		},
		new string[][] {
			new string[] {"GUI/StageDesc_MinigameS01", "GUI/StageDesc_MinigameS01l"}, new string[] {"GUI/StageDesc_MinigameS02", "GUI/StageDesc_MinigameS02l"}
		}
	};

	// game services ids, by Archievement_ID_* and LeaderBoard_ID_*
	[NonSerialized] public static string[] Archievement_ID = new string[] {"achievement_killer_100"};
	/// <summary>
	/// Each array holds a single id, so Archievement_ID_Killer_100 and
	/// LeaderBoard_ID_Total_Play_Time, both set to 0 in the static constructor, are the only valid
	/// indexes; a new id needs a new index constant equal to its position.
	/// </summary>
	[NonSerialized] public static string[] LeaderBoard_ID = new string[] {"leaderboard_total_play_time"};

	/// <summary>
	/// Runs once before LevelData is first used and after all static field initializers, so
	/// constants that have initializers, such as ENEMY_AI_UP_GRENADE, already hold their values
	/// here. Order inside matters: the constants assigned first are read by the tables built after
	/// them, and since the tables copy int and float values, a constant assigned after a table
	/// would leave that table holding its default 0.
	/// </summary>
	static LevelData()
	{
		// Weight is column 0 of each enemy row: 1 for soldiers, cameras, hostages and animals, 3
		// for the helicopters and 4 for the bosses.
		ENEMY_DATA_WEIGHT = 0;
		// ARMY = 0 is the unit type of most soldier rows and of the three camera rows.
		ENEMY_UNIT_ARMY = 0;
		// FORWARD = 0 is the position of "EnemyAI_Forward" in Enemy_AI_Type_Name.
		ENEMY_AI_FORWARD = 0;
		// Sets 0..5 are numbered here and 6..14 by field initializers; together they index the
		// rows of the three AI tables without gaps.
		ENEMY_AI_FORWARD_DATA_1 = 0;
		// Every UP row that has no grenade, M249 or RPG7 set uses this set.
		ENEMY_AI_UP_DATA_1 = 1;
		// Every zombie row shares this one set, whatever its weapon model.
		ENEMY_AI_ZOMBIE_DATA_1 = 2;
		// Both helicopter rows use this set.
		ENEMY_AI_FLY_DATA_1 = 3;
		// The three camera rows and the flying bird use this set, whose action mode 1 differs from
		// the hostage set's 0; in Surveillance the cameras 400, 403 and 404 carry damage 0.
		ENEMY_AI_PATHING_CAMERA_1 = 4;
		// The bomb bosses 1509 and 1809 use this set; its attack rows use weapon kind 0, with a
		// reload.
		ENEMY_AI_BOSS_DATA_M67 = 5;
		// Position of "achievement_killer_100" in Archievement_ID.
		Archievement_ID_Killer_100 = 0;
		// Position of "leaderboard_total_play_time" in LeaderBoard_ID.
		LeaderBoard_ID_Total_Play_Time = 0;
		// the store's ItemFullData column of the large picture (LevelData.Items.cs)
		ITEM_LARGE_TEXTURE = 0;

		// The animation ids are read once into locals to keep the table literals short; inside the
		// float arrays these ints widen to float without loss. idle starts the UP sets (1, 8, 10,
		// 12), ends the boss sets (5, 13, 14) and is the wait action of the zombie and pathing
		// sets.
		int idle = AIAnimation_Forward.ANIMATION_IDLE;
		// move is the forward and backward action of every set but the fly one, the start of the
		// forward, zombie and boss sets, and column 1 of both pathing sets.
		int move = AIAnimation_Forward.ANIMATION_MOVE;
		// wait is the wait action of every set except 2, 3, 4 and 6.
		int wait = AIAnimation_Forward.ANIMATION_WAIT_ATTACK;
		// attack opens the attack list of every set except 3, which uses
		// AIAnimation_Fly.ANIMATION_ATTACK, and the empty pathing sets 4 and 6.
		int attack = AIAnimation_Forward.ANIMATION_ATTACK;
		// reload appears only as the second attack row of the sets that reload: 0, 1, 5, 7, 8, 11,
		// 12 and 14.
		int reload = AIAnimation_Forward.ANIMATION_RELOAD;

		// Row lengths differ by AI type: 8 for forward and up sets, 7 for zombie, 9 for fly, 4 for
		// pathing and 10 for bosses, so a column can be read only with the set's AI type known.
		// FORWARD_DATA_1, for example, starts with move at speed 3, waits 1 before attacking,
		// attacks every 2 for 3 attacks, then backs off with move at speed 3.
		Enemy_AI_Data = new float[][] {
			// FORWARD_DATA_1: start, forward action, speed, attack wait time, attack period, attack count, backward action, speed
			new float[] {move, move, 3f, 1f, 2f, 3f, move, 3f},
			// UP_DATA_1: as forward, speeds up and down
			new float[] {idle, move, 2f, 1f, 2f, 3f, move, 2f},
			// ZOMBIE_DATA_1: start, forward action, speed, attack wait time, run action, run speed, attack period
			new float[] {move, move, 2f, 0.5f, move, 5f, 1.5f},
			// FLY_DATA_1: start, forward action, speed, attack wait time, attack period, attack count, rounds, backward action, speed
			new float[] {AIAnimation_Fly.ANIMATION_MOVE, AIAnimation_Fly.ANIMATION_MOVE, 1f, 1f, 2f, 2f, 2f, AIAnimation_Fly.ANIMATION_MOVE, 1f},
			// PATHING_CAMERA_1: action mode (1 = flies), forward action, speed, action time at each stop
			new float[] {1f, move, 3f, 2f},
			// BOSS_DATA_M67: as forward, then the legs to walk and the interrupted action
			new float[] {move, move, 2f, 1f, 3f, 2f, move, 2f, 3f, idle},
			// PATHING_HOSTAGE_1: walks
			new float[] {0f, move, 2f, 1.5f},
			// FORWARD_GRENADE, UP_GRENADE, FORWARD_M249, UP_M249, FORWARD_RPG7, UP_RPG7, BOSS_M249, BOSS_RPG7
			new float[] {move, move, 3f, 1f, 3f, 2f, move, 3f},
			new float[] {idle, move, 2f, 1f, 3f, 2f, move, 2f},
			new float[] {move, move, 3f, 1f, 2.5f, 3f, move, 3f},
			new float[] {idle, move, 2f, 1f, 2.5f, 3f, move, 2f},
			new float[] {move, move, 3f, 1f, 3.5f, 2f, move, 3f},
			new float[] {idle, move, 2f, 1f, 3.5f, 2f, move, 2f},
			new float[] {move, move, 2f, 1f, 3f, 2f, move, 2f, 3f, idle},
			new float[] {move, move, 2f, 1f, 3.5f, 2f, move, 2f, 3f, idle}
		};
		// The pathing sets 4 and 6 wait with idle and add effect time 0 and weapon kind 1, the
		// only five-column rows; set 3 uses the fly wait action, like the fly set's other rows.
		Enemy_AI_Attack_Wait_Action = new float[][][] {
			new float[][] {new float[] {wait, 0.3f, 0f}},
			new float[][] {new float[] {wait, 0.3f, 0f}},
			new float[][] {new float[] {idle, 0.3f, 0f}},
			new float[][] {new float[] {AIAnimation_Fly.ANIMATION_WAIT_ATTACK, 0.3f, 0f}},
			new float[][] {new float[] {idle, 0.3f, 0f, 0f, 1f}},
			new float[][] {new float[] {wait, 0.3f, 0f}},
			new float[][] {new float[] {idle, 0.3f, 0f, 0f, 1f}},
			new float[][] {new float[] {wait, 0.3f, 0f}}, new float[][] {new float[] {wait, 0.3f, 0f}}, new float[][] {new float[] {wait, 0.3f, 0f}},
			new float[][] {new float[] {wait, 0.3f, 0f}}, new float[][] {new float[] {wait, 0.3f, 0f}}, new float[][] {new float[] {wait, 0.3f, 0f}},
			new float[][] {new float[] {wait, 0.3f, 0f}}, new float[][] {new float[] {wait, 0.3f, 0f}}
		};
		// weapon kind 0 grenade, 1 gun, 2 and 3 continuous gun, 4 rocket; damage 1 = the shot itself hurts the player
		// (a grenade, a rocket and a bullet path hurt it themselves when they reach it)
		Enemy_AI_Attack_Action = new float[][][] {
			new float[][] {new float[] {attack, 0.15f, 0f, 0.2f, 1f, 1f}, new float[] {reload, 0.15f, 0f, 0f, 1f, 0f}},
			new float[][] {new float[] {attack, 0.15f, 0f, 0.2f, 1f, 1f}, new float[] {reload, 0.15f, 0f, 0f, 1f, 0f}},
			new float[][] {new float[] {attack, 0.15f, 0f, 0.3f, 1f, 1f}},
			new float[][] {new float[] {AIAnimation_Fly.ANIMATION_ATTACK, 0.15f, 0f, 0.3f, 1f, 1f}},
			new float[][] {},
			new float[][] {new float[] {attack, 0.15f, 0f, 0.4f, 0f, 0f}, new float[] {reload, 0.15f, 0f, 0f, 0f, 0f}},
			new float[][] {},
			new float[][] {new float[] {attack, 0.15f, 0f, 0.4f, 0f, 0f}, new float[] {reload, 0.15f, 0f, 0f, 0f, 0f}},
			new float[][] {new float[] {attack, 0.15f, 0f, 0.4f, 0f, 0f}, new float[] {reload, 0.15f, 0f, 0f, 0f, 0f}},
			new float[][] {new float[] {attack, 0.15f, 0f, 0.2f, 2f, 0f}},
			new float[][] {new float[] {attack, 0.15f, 0f, 0.2f, 2f, 0f}},
			new float[][] {new float[] {attack, 0.15f, 0f, 0.3f, 4f, 0f}, new float[] {reload, 0.15f, 0f, 0f, 4f, 0f}},
			new float[][] {new float[] {attack, 0.15f, 0f, 0.3f, 4f, 0f}, new float[] {reload, 0.15f, 0f, 0f, 4f, 0f}},
			new float[][] {new float[] {attack, 0.15f, 0f, 0.2f, 2f, 0f}},
			new float[][] {new float[] {attack, 0.15f, 0f, 0.3f, 4f, 0f}, new float[] {reload, 0.15f, 0f, 0f, 4f, 0f}}
		};

		// [weight, model, unit type, AI type, AI data, EnemyKind, flashable, flashed time min, flashed time reduction]
		Enemy_Level_Data = new int[][][] {
			// level 1 - bomb
			new int[][] {
				new int[] {1, (int)Model.M01_BOMB, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_GRENADE, (int)EnemyKind.FORWARD_GRENADE, 1, 2, 1},	// E01_BOMB_FORWARD_1
				new int[] {1, (int)Model.M01_RIFLE_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_All_DISTANCE, 1, 2, 1},	// E01_RIFLE_STAND_FORWARD_2
				new int[] {1, (int)Model.M01_RIFLE_AIM, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E01_RIFLE_AIM_FORWARD_3
				new int[] {1, (int)Model.M01_RIFLE_KNEEL, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_MIDDLE_LONG, 1, 2, 1},	// E01_RIFLE_KNEEL_FORWARD_4
				new int[] {1, (int)Model.M01_RIFLE_ROLL, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_All_DISTANCE, 1, 2, 1},	// E01_RIFLE_ROLL_FORWARD_5
				new int[] {1, (int)Model.M01_BOMB, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_GRENADE, (int)EnemyKind.UP_GRENADE, 1, 2, 1},	// E01_BOMB_UP_1
				new int[] {1, (int)Model.M01_RIFLE_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_All_DISTANCE, 1, 2, 1},	// E01_RIFLE_STAND_UP_2
				new int[] {1, (int)Model.M01_RIFLE_AIM, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_SHORT_MIDDLE, 1, 2, 1},	// E01_RIFLE_AIM_UP_3
				new int[] {1, (int)Model.M01_RIFLE_KNEEL, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_MIDDLE_LONG, 1, 2, 1},	// E01_RIFLE_KNEEL_UP_4
			},
			// level 2 - m249
			new int[][] {
				new int[] {1, (int)Model.M02_M249, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_M249, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E02_M249_FORWARD_6
				new int[] {1, (int)Model.M02_M249_KNEEL, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_M249, (int)EnemyKind.FORWARD_SHORT_MIDDLE_KNEEL, 1, 2, 1},	// E02_M249_KNEEL_FORWARD_7
				new int[] {1, (int)Model.M02_SNIPER, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_MIDDLE_LONG, 1, 2, 1},	// E02_SNIPER_FORWARD_8
				new int[] {1, (int)Model.M02_M249, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_M249, (int)EnemyKind.UP_SHORT_MIDDLE, 1, 2, 1},	// E02_M249_UP_5
				new int[] {1, (int)Model.M02_SNIPER, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_MIDDLE_LONG, 1, 2, 1},	// E02_SNIPER_UP_6
			},
			// level 3 - knife
			new int[][] {
				new int[] {1, (int)Model.M03_KNIFE, ENEMY_UNIT_ARMY, ENEMY_AI_ZOMBIE, ENEMY_AI_ZOMBIE_DATA_1, (int)EnemyKind.ZOMBIE, 1, 2, 1},	// E03_KNIFE_ZOMBIE_1
				new int[] {1, (int)Model.M03_KNIFE, ENEMY_UNIT_ITEMDROP, ENEMY_AI_ZOMBIE, ENEMY_AI_ZOMBIE_DATA_1, (int)EnemyKind.ZOMBIE, 1, 2, 1},	// E03_KNIFE_ZOMBIE_2
				new int[] {1, (int)Model.M03_RPG7, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_RPG7, (int)EnemyKind.FORWARD_RPG7, 1, 2, 1},	// E03_RPG7_FORWARD_9
				new int[] {1, (int)Model.M03_RPG7, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_RPG7, (int)EnemyKind.UP_RPG7, 1, 2, 1},	// E03_RPG7_UP_7
			},
			// level 4 - heli
			new int[][] {
				new int[] {3, (int)Model.M70_HELICOPTER_NORMAL, ENEMY_UNIT_FLY, ENEMY_AI_FLY, ENEMY_AI_FLY_DATA_1, (int)EnemyKind.FLY, 0, 0, 0},	// E70_HELICOPTER_NORMAL_FLY_1
				new int[] {3, (int)Model.M70_HELICOPTER_NORMAL, ENEMY_UNIT_FLY, ENEMY_AI_FLY, ENEMY_AI_FLY_DATA_1, (int)EnemyKind.FLY, 0, 0, 0},	// E70_HELICOPTER_NORMAL_FLY_2
			},
			// level 5 - hostage
			new int[][] {
				new int[] {1, (int)Model.M80_CAMERA, ENEMY_UNIT_ARMY, ENEMY_AI_PATHING, ENEMY_AI_PATHING_CAMERA_1, (int)EnemyKind.HOSTAGE, 0, 0, 0},	// E80_CAMERA
				new int[] {1, (int)Model.M81_OFFICER, ENEMY_UNIT_HOSTAGE, ENEMY_AI_PATHING, ENEMY_AI_PATHING_HOSTAGE_1, (int)EnemyKind.HOSTAGE, 0, 0, 0},	// M81_OFFICER
				new int[] {1, (int)Model.M82_PAJAMAS, ENEMY_UNIT_HOSTAGE, ENEMY_AI_PATHING, ENEMY_AI_PATHING_HOSTAGE_1, (int)EnemyKind.HOSTAGE, 0, 0, 0},	// M82_PAJAMAS
				new int[] {1, (int)Model.M83_CAMERA, ENEMY_UNIT_ARMY, ENEMY_AI_PATHING, ENEMY_AI_PATHING_CAMERA_1, (int)EnemyKind.HOSTAGE, 0, 0, 0},	// E83_CAMERA
				new int[] {1, (int)Model.M84_CAMERA, ENEMY_UNIT_ARMY, ENEMY_AI_PATHING, ENEMY_AI_PATHING_CAMERA_1, (int)EnemyKind.HOSTAGE, 0, 0, 0},	// E84_CAMERA
			},
			// level 5 - animal
			new int[][] {
				new int[] {1, (int)Model.M90_ANIMAL_BIRD_FLY, ENEMY_UNIT_HOSTAGE, ENEMY_AI_PATHING, ENEMY_AI_PATHING_CAMERA_1, (int)EnemyKind.ANIMAL_FLY, 0, 0, 0},	// E90_ANIMAL_BIRD_FLY
				new int[] {1, (int)Model.M90_ANIMAL_BIRD_RUN, ENEMY_UNIT_HOSTAGE, ENEMY_AI_PATHING, ENEMY_AI_PATHING_HOSTAGE_1, (int)EnemyKind.ANIMAL_RUN, 0, 0, 0},	// E90_ANIMAL_BIRD_RUN
				new int[] {1, (int)Model.M91_ANIMAL_DOG, ENEMY_UNIT_HOSTAGE, ENEMY_AI_PATHING, ENEMY_AI_PATHING_HOSTAGE_1, (int)EnemyKind.ANIMAL_RUN, 0, 0, 0},	// E91_ANIMAL_DOG
				new int[] {1, (int)Model.M92_ANIMAL_DEER, ENEMY_UNIT_HOSTAGE, ENEMY_AI_PATHING, ENEMY_AI_PATHING_HOSTAGE_1, (int)EnemyKind.ANIMAL_RUN, 0, 0, 0},	// E92_ANIMAL_DEER
				new int[] {1, (int)Model.M93_ANIMAL_DOG2, ENEMY_UNIT_HOSTAGE, ENEMY_AI_PATHING, ENEMY_AI_PATHING_HOSTAGE_1, (int)EnemyKind.ANIMAL_RUN, 0, 0, 0},	// E93_ANIMAL_DOG2
				new int[] {1, (int)Model.M94_ANIMAL_Android, ENEMY_UNIT_HOSTAGE, ENEMY_AI_PATHING, ENEMY_AI_PATHING_HOSTAGE_1, (int)EnemyKind.ANIMAL_RUN, 0, 0, 0},	// E94_ANIMAL_Android
			},
			// level 6 - AK47
			new int[][] {
				new int[] {1, (int)Model.M04_AK47_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E04_AK47_STAND
				new int[] {1, (int)Model.M04_AK47_AIM, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E04_AK47_AIM
				new int[] {1, (int)Model.M04_AK47_KNEEL, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE_KNEEL, 1, 2, 1},	// E04_AK47_KNEEL
				new int[] {1, (int)Model.M04_EAGLE_STAND, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_All_DISTANCE, 1, 2, 1},	// E04_EAGLE_STAND
				new int[] {1, (int)Model.M04_EAGLE_KNEEL, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_All_DISTANCE_KNEEL, 1, 2, 1},	// E04_EAGLE_KNEEL
				new int[] {1, (int)Model.M04_AK47_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_SHORT_MIDDLE, 1, 2, 1},	// E04_AK47_STAND_UP_2
				new int[] {1, (int)Model.M04_EAGLE_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_All_DISTANCE, 1, 2, 1},	// E04_EAGLE_STAND_UP_2
			},
			// level 7 - AWP
			new int[][] {
				new int[] {1, (int)Model.M05_AWP, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_MIDDLE_LONG, 1, 2, 1},	// E05_AWP
				new int[] {1, (int)Model.M05_SHOTGUN, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E05_SHOTGUN
				new int[] {1, (int)Model.M05_AWP, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_MIDDLE_LONG, 1, 2, 1},	// E05_AWP_UP_5
				new int[] {1, (int)Model.M05_SHOTGUN, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_SHORT_MIDDLE, 1, 2, 1},	// E05_SHOTGUN_UP_5
			},
			// level 8 - thug
			new int[][] {
				new int[] {1, (int)Model.M06_BAT, ENEMY_UNIT_ARMY, ENEMY_AI_ZOMBIE, ENEMY_AI_ZOMBIE_DATA_1, (int)EnemyKind.ZOMBIE, 1, 2, 1},	// E06_BAT_ZOMBIE_1
				new int[] {1, (int)Model.M06_GRENADE, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_GRENADE, (int)EnemyKind.FORWARD_GRENADE, 1, 2, 1},	// E06_GRENADE_FORWARD_1
				new int[] {1, (int)Model.M06_RPG7, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_RPG7, (int)EnemyKind.FORWARD_RPG7, 1, 2, 1},	// E06_RPG7_FORWARD_9
				new int[] {1, (int)Model.M06_RPG7, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_RPG7, (int)EnemyKind.UP_RPG7, 1, 2, 1},	// E06_RPG7_UP_7
			},
			// level 9 - gunfight
			new int[][] {
				new int[] {1, (int)Model.M07_EAGLE_KNEEL, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE_KNEEL, 1, 2, 1},	// E07_EAGLE_KNEEL
				new int[] {1, (int)Model.M07_EAGLE_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E07_EAGLE_STAND
				new int[] {1, (int)Model.M07_GRENADE, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_GRENADE, (int)EnemyKind.FORWARD_GRENADE, 1, 2, 1},	// E07_GRENADE
				new int[] {1, (int)Model.M07_RIFLE_AIM, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_MIDDLE_LONG, 1, 2, 1},	// E07_RIFLE_AIM
				new int[] {1, (int)Model.M07_RIFLE_KNEEL, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_MIDDLE_LONG_KNEEL, 1, 2, 1},	// E07_RIFLE_KNEEL
				new int[] {1, (int)Model.M07_RIFLE_AIM, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_MIDDLE_LONG, 1, 2, 1},	// E07_RIFLE_AIM_UP
				new int[] {1, (int)Model.M07_EAGLE_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_SHORT_MIDDLE, 1, 2, 1},	// E07_EAGLE_STAND_UP
			},
			// level 11 - sos skill test
			new int[][] {
				new int[] {1, (int)Model.M08_THOMPSON, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E08_THOMPSON
				new int[] {1, (int)Model.M08_SHOTGUN, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E08_SHOTGUN
				new int[] {1, (int)Model.M08_THOMPSON, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_SHORT_MIDDLE, 1, 2, 1},	// E08_THOMPSON_UP
				new int[] {1, (int)Model.M08_SHOTGUN, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_SHORT_MIDDLE, 1, 2, 1},	// E08_SHOTGUN_UP
			},
			// level 12 - extend
			new int[][] {
				new int[] {1, (int)Model.M09_AXE, ENEMY_UNIT_ARMY, ENEMY_AI_ZOMBIE, ENEMY_AI_ZOMBIE_DATA_1, (int)EnemyKind.ZOMBIE, 1, 2, 1},	// E09_AXE
				new int[] {1, (int)Model.M09_RPG7, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_RPG7, (int)EnemyKind.FORWARD_RPG7, 1, 2, 1},	// E09_RPG7
				new int[] {1, (int)Model.M09_RPG7, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_RPG7, (int)EnemyKind.UP_RPG7, 1, 2, 1},	// E09_RPG7_UP
			},
			// level 13 - learn
			new int[][] {
				new int[] {1, (int)Model.M10_SAW, ENEMY_UNIT_ARMY, ENEMY_AI_ZOMBIE, ENEMY_AI_ZOMBIE_DATA_1, (int)EnemyKind.ZOMBIE, 1, 2, 1},	// E10_SAW_ZOMBIE_1
				new int[] {1, (int)Model.M10_GRENADE, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_GRENADE, (int)EnemyKind.FORWARD_GRENADE, 1, 2, 1},	// E10_GRENADE_FORWARD_1
				new int[] {1, (int)Model.M10_RPG7, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_RPG7, (int)EnemyKind.FORWARD_RPG7, 1, 2, 1},	// E10_RPG7_FORWARD_9
				new int[] {1, (int)Model.M10_RPG7, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_RPG7, (int)EnemyKind.UP_RPG7, 1, 2, 1},	// E10_RPG7_UP_7
			},
			// level 14 - M249 + more
			new int[][] {
				new int[] {1, (int)Model.M11_M249, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_M249, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E11_M249_FORWARD_6
				new int[] {1, (int)Model.M11_M249_KNEEL, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_M249, (int)EnemyKind.FORWARD_SHORT_MIDDLE_KNEEL, 1, 2, 1},	// E11_M249_KNEEL_FORWARD_7
				new int[] {1, (int)Model.M11_SNIPER, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_MIDDLE_LONG, 1, 2, 1},	// E11_SNIPER_FORWARD_8
				new int[] {1, (int)Model.M11_M249, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_M249, (int)EnemyKind.UP_SHORT_MIDDLE, 1, 2, 1},	// E11_M249_UP_5
				new int[] {1, (int)Model.M11_SNIPER, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_MIDDLE_LONG, 1, 2, 1},	// E11_SNIPER_UP_6
			},
			// level 15 - Parkour
			new int[][] {
				new int[] {1, (int)Model.M12_AK47_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E12_AK47_STAND
				new int[] {1, (int)Model.M12_AK47_AIM, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E12_AK47_AIM
				new int[] {1, (int)Model.M12_AK47_KNEEL, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE_KNEEL, 1, 2, 1},	// E12_AK47_KNEEL
				new int[] {1, (int)Model.M12_EAGLE_STAND, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_All_DISTANCE, 1, 2, 1},	// E12_EAGLE_STAND
				new int[] {1, (int)Model.M12_EAGLE_KNEEL, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_All_DISTANCE_KNEEL, 1, 2, 1},	// E12_EAGLE_KNEEL
				new int[] {1, (int)Model.M12_AK47_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_SHORT_MIDDLE, 1, 2, 1},	// E12_AK47_STAND_UP_2
				new int[] {1, (int)Model.M12_EAGLE_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_All_DISTANCE, 1, 2, 1},	// E12_EAGLE_STAND_UP_2
			},
			// level 16 - Bomb Run
			new int[][] {
				new int[] {1, (int)Model.M13_BOMB, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_GRENADE, (int)EnemyKind.FORWARD_GRENADE, 1, 2, 1},	// E13_BOMB_FORWARD_1
				new int[] {1, (int)Model.M13_RIFLE_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_All_DISTANCE, 1, 2, 1},	// E13_RIFLE_STAND_FORWARD_2
				new int[] {1, (int)Model.M13_RIFLE_AIM, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E13_RIFLE_AIM_FORWARD_3
				new int[] {1, (int)Model.M13_RIFLE_KNEEL, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_MIDDLE_LONG, 1, 2, 1},	// E13_RIFLE_KNEEL_FORWARD_4
				new int[] {1, (int)Model.M13_RIFLE_ROLL, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_All_DISTANCE, 1, 2, 1},	// E13_RIFLE_ROLL_FORWARD_5
				new int[] {1, (int)Model.M13_BOMB, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_GRENADE, (int)EnemyKind.UP_GRENADE, 1, 2, 1},	// E13_BOMB_UP_1
				new int[] {1, (int)Model.M13_RIFLE_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_All_DISTANCE, 1, 2, 1},	// E13_RIFLE_STAND_UP_2
				new int[] {1, (int)Model.M13_RIFLE_AIM, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_SHORT_MIDDLE, 1, 2, 1},	// E13_RIFLE_AIM_UP_3
				new int[] {1, (int)Model.M13_RIFLE_KNEEL, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_MIDDLE_LONG, 1, 2, 1},	// E13_RIFLE_KNEEL_UP_4
				new int[] {4, (int)Model.M13_BOMB_BOSS, ENEMY_UNIT_BOSS, ENEMY_AI_BOSS, ENEMY_AI_BOSS_DATA_M67, (int)EnemyKind.BOMB_BOSS, 1, 1, 2},	// E13_BOMB_BOSS
			},
			// level 17 - Fire Storm
			new int[][] {
				new int[] {1, (int)Model.M14_M249, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_M249, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E14_M249_FORWARD_6
				new int[] {1, (int)Model.M14_M249_KNEEL, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_M249, (int)EnemyKind.FORWARD_SHORT_MIDDLE_KNEEL, 1, 2, 1},	// E14_M249_KNEEL_FORWARD_7
				new int[] {1, (int)Model.M14_SNIPER, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_MIDDLE_LONG, 1, 2, 1},	// E14_SNIPER_FORWARD_8
				new int[] {1, (int)Model.M14_M249, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_M249, (int)EnemyKind.UP_SHORT_MIDDLE, 1, 2, 1},	// E14_M249_UP_5
				new int[] {1, (int)Model.M14_SNIPER, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_MIDDLE_LONG, 1, 2, 1},	// E14_SNIPER_UP_6
				new int[] {4, (int)Model.M14_M249_BOSS, ENEMY_UNIT_BOSS, ENEMY_AI_BOSS, ENEMY_AI_BOSS_M249, (int)EnemyKind.BOSS, 1, 1, 2},	// E14_M249_BOSS
			},
			// level 18 - Nightmare
			new int[][] {
				new int[] {1, (int)Model.M15_KNIFE, ENEMY_UNIT_ARMY, ENEMY_AI_ZOMBIE, ENEMY_AI_ZOMBIE_DATA_1, (int)EnemyKind.ZOMBIE, 1, 2, 1},	// E15_KNIFE_ZOMBIE_1
				new int[] {1, (int)Model.M15_KNIFE, ENEMY_UNIT_ITEMDROP, ENEMY_AI_ZOMBIE, ENEMY_AI_ZOMBIE_DATA_1, (int)EnemyKind.ZOMBIE, 1, 2, 1},	// E15_KNIFE_ZOMBIE_2
				new int[] {1, (int)Model.M15_RPG7, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_RPG7, (int)EnemyKind.FORWARD_RPG7, 1, 2, 1},	// E15_RPG7_FORWARD_9
				new int[] {1, (int)Model.M15_RPG7, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_RPG7, (int)EnemyKind.UP_RPG7, 1, 2, 1},	// E15_RPG7_UP_7
				new int[] {4, (int)Model.M15_RPG7_BOSS, ENEMY_UNIT_BOSS, ENEMY_AI_BOSS, ENEMY_AI_BOSS_RPG7, (int)EnemyKind.BOSS, 1, 1, 2},	// E15_RPG7_BOSS
			},
			// level 21 - Skirmish
			new int[][] {
				new int[] {1, (int)Model.M16_BOMB, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_GRENADE, (int)EnemyKind.FORWARD_GRENADE, 1, 2, 1},	// E16_BOMB_FORWARD_1
				new int[] {1, (int)Model.M16_RIFLE_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_All_DISTANCE, 1, 2, 1},	// E16_RIFLE_STAND_FORWARD_2
				new int[] {1, (int)Model.M16_RIFLE_AIM, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E16_RIFLE_AIM_FORWARD_3
				new int[] {1, (int)Model.M16_RIFLE_KNEEL, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_MIDDLE_LONG, 1, 2, 1},	// E16_RIFLE_KNEEL_FORWARD_4
				new int[] {1, (int)Model.M16_RIFLE_ROLL, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_All_DISTANCE, 1, 2, 1},	// E16_RIFLE_ROLL_FORWARD_5
				new int[] {1, (int)Model.M16_BOMB, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_GRENADE, (int)EnemyKind.UP_GRENADE, 1, 2, 1},	// E16_BOMB_UP_1
				new int[] {1, (int)Model.M16_RIFLE_STAND, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_All_DISTANCE, 1, 2, 1},	// E16_RIFLE_STAND_UP_2
				new int[] {1, (int)Model.M16_RIFLE_AIM, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_SHORT_MIDDLE, 1, 2, 1},	// E16_RIFLE_AIM_UP_3
				new int[] {1, (int)Model.M16_RIFLE_KNEEL, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_MIDDLE_LONG, 1, 2, 1},	// E16_RIFLE_KNEEL_UP_4
				new int[] {4, (int)Model.M16_BOMB_BOSS, ENEMY_UNIT_BOSS, ENEMY_AI_BOSS, ENEMY_AI_BOSS_DATA_M67, (int)EnemyKind.BOMB_BOSS, 1, 1, 2},	// E16_BOMB_BOSS
			},
			// level 23 - Heat Condition
			new int[][] {
				new int[] {1, (int)Model.M17_M249, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_M249, (int)EnemyKind.FORWARD_SHORT_MIDDLE, 1, 2, 1},	// E17_M249_FORWARD_6
				new int[] {1, (int)Model.M17_M249_KNEEL, ENEMY_UNIT_ITEMDROP, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_M249, (int)EnemyKind.FORWARD_SHORT_MIDDLE_KNEEL, 1, 2, 1},	// E17_M249_KNEEL_FORWARD_7
				new int[] {1, (int)Model.M17_SNIPER, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1, (int)EnemyKind.FORWARD_MIDDLE_LONG, 1, 2, 1},	// E17_SNIPER_FORWARD_8
				new int[] {1, (int)Model.M17_M249, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_M249, (int)EnemyKind.UP_SHORT_MIDDLE, 1, 2, 1},	// E17_M249_UP_5
				new int[] {1, (int)Model.M17_SNIPER, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_DATA_1, (int)EnemyKind.UP_MIDDLE_LONG, 1, 2, 1},	// E17_SNIPER_UP_6
				new int[] {4, (int)Model.M17_M249_BOSS, ENEMY_UNIT_BOSS, ENEMY_AI_BOSS, ENEMY_AI_BOSS_M249, (int)EnemyKind.BOSS, 1, 1, 2},	// E17_M249_BOSS
			},
			// level 24 - 24 kill
			new int[][] {
				new int[] {1, (int)Model.M18_KNIFE, ENEMY_UNIT_ARMY, ENEMY_AI_ZOMBIE, ENEMY_AI_ZOMBIE_DATA_1, (int)EnemyKind.ZOMBIE, 1, 2, 1},	// E18_KNIFE_ZOMBIE_1
				new int[] {1, (int)Model.M18_KNIFE, ENEMY_UNIT_ITEMDROP, ENEMY_AI_ZOMBIE, ENEMY_AI_ZOMBIE_DATA_1, (int)EnemyKind.ZOMBIE, 1, 2, 1},	// E18_KNIFE_ZOMBIE_2
				new int[] {1, (int)Model.M18_RPG7, ENEMY_UNIT_ARMY, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_RPG7, (int)EnemyKind.FORWARD_RPG7, 1, 2, 1},	// E18_RPG7_FORWARD_9
				new int[] {1, (int)Model.M18_RPG7, ENEMY_UNIT_ARMY, ENEMY_AI_UP, ENEMY_AI_UP_RPG7, (int)EnemyKind.UP_RPG7, 1, 2, 1},	// E18_RPG7_UP_7
				new int[] {4, (int)Model.M18_RPG7_BOSS, ENEMY_UNIT_BOSS, ENEMY_AI_BOSS, ENEMY_AI_BOSS_RPG7, (int)EnemyKind.BOSS, 1, 1, 2},	// E18_RPG7_BOSS
			},
		};

		// Level_Data[stage][sub]: waves, models per wave, weight per wave, max delay (s), N, then N x
		// [enemyID, count, per wave max (0 = any), HP, damage, score, money]
		Level_Data = new object[][] {
			// 1. Bomb Squad: sub-levels 1-10, then the survival finale (every enemy of the stage)
			new object[] {
				row(3, 2, 4, 3, 2, 1, 2, 0, 100, 5, 100, 30, 6, 2, 0, 80, 5, 120, 30),
				row(3, 2, 4, 3, 2, 1, 2, 0, 100, 5, 100, 30, 6, 2, 0, 80, 5, 120, 30),
				row(4, 2, 4, 3, 3, 1, 2, 0, 110, 5, 100, 30, 6, 2, 0, 90, 5, 120, 30, 2, 2, 0, 110, 5, 100, 30),
				row(4, 2, 5, 3, 4, 1, 3, 0, 110, 5, 100, 30, 6, 3, 0, 90, 5, 120, 30, 2, 3, 0, 110, 5, 100, 30, 4, 3, 0, 110, 5, 100, 30),
				row(5, 3, 5, 3, 5, 1, 3, 0, 120, 5, 100, 30, 6, 3, 0, 100, 5, 120, 30, 2, 3, 0, 120, 5, 100, 30, 4, 3, 0, 120, 5, 100, 30, 7, 3, 0, 100, 5, 120, 30),
				row(5, 3, 5, 3, 6, 1, 3, 0, 120, 5, 100, 30, 6, 3, 0, 100, 5, 120, 30, 2, 3, 0, 120, 5, 100, 30, 4, 3, 0, 120, 5, 100, 30, 7, 3, 0, 100, 5, 120, 30, 3, 3, 0, 120, 5, 100, 30),
				row(6, 3, 6, 3, 7, 1, 4, 0, 130, 5, 100, 30, 6, 4, 0, 100, 5, 120, 30, 2, 4, 0, 130, 5, 100, 30, 4, 4, 0, 130, 5, 100, 30, 7, 4, 0, 100, 5, 120, 30, 3, 4, 0, 130, 5, 100, 30, 0, 4, 0, 130, 5, 100, 30),
				row(6, 3, 6, 3, 8, 1, 4, 0, 140, 5, 100, 30, 6, 4, 0, 110, 5, 120, 30, 2, 4, 0, 140, 5, 100, 30, 4, 4, 0, 140, 5, 100, 30, 7, 4, 0, 110, 5, 120, 30, 3, 4, 0, 140, 5, 100, 30, 0, 4, 0, 140, 5, 100, 30, 8, 4, 0, 110, 5, 120, 30),
				row(7, 4, 6, 3, 9, 1, 4, 0, 140, 5, 100, 30, 6, 4, 0, 110, 5, 120, 30, 2, 4, 0, 140, 5, 100, 30, 4, 4, 0, 140, 5, 100, 30, 7, 4, 0, 110, 5, 120, 30, 3, 4, 0, 140, 5, 100, 30, 0, 4, 0, 140, 5, 100, 30, 8, 4, 0, 110, 5, 120, 30, 5, 4, 0, 110, 5, 120, 30),
				row(7, 4, 7, 3, 9, 1, 5, 0, 140, 5, 100, 30, 6, 5, 0, 120, 5, 120, 30, 2, 5, 0, 140, 5, 100, 30, 4, 5, 0, 140, 5, 100, 30, 7, 5, 0, 120, 5, 120, 30, 3, 5, 0, 140, 5, 100, 30, 0, 5, 0, 140, 5, 100, 30, 8, 5, 0, 120, 5, 120, 30, 5, 5, 0, 120, 5, 120, 30),
				row(8, 4, 6, 3, 9, 1, 4, 0, 150, 5, 100, 30, 6, 4, 0, 120, 5, 120, 30, 2, 4, 0, 150, 5, 100, 30, 4, 4, 0, 150, 5, 100, 30, 7, 4, 0, 120, 5, 120, 30, 3, 4, 0, 150, 5, 100, 30, 0, 4, 0, 150, 5, 100, 30, 8, 4, 0, 120, 5, 120, 30, 5, 4, 0, 120, 5, 120, 30),
			},
			// 2. Machine Gun Nest: sub-levels 1-10, then the survival finale (every enemy of the stage)
			new object[] {
				row(3, 2, 4, 3, 2, 100, 2, 0, 190, 5, 120, 30, 6, 2, 0, 100, 6, 120, 30),
				row(3, 2, 4, 3, 2, 100, 2, 0, 200, 5, 120, 30, 6, 2, 0, 100, 6, 120, 30),
				row(4, 2, 4, 3, 3, 100, 2, 0, 210, 5, 120, 30, 6, 2, 0, 110, 6, 120, 30, 101, 2, 0, 210, 5, 120, 30),
				row(4, 2, 5, 3, 3, 100, 3, 0, 220, 5, 120, 30, 6, 3, 0, 120, 6, 120, 30, 101, 3, 0, 220, 5, 120, 30),
				row(5, 3, 5, 3, 4, 100, 3, 0, 220, 5, 120, 30, 6, 3, 0, 120, 6, 120, 30, 101, 3, 0, 220, 5, 120, 30, 103, 3, 0, 220, 5, 120, 30),
				row(5, 3, 5, 3, 4, 100, 3, 0, 230, 5, 120, 30, 6, 3, 0, 120, 6, 120, 30, 101, 3, 0, 230, 5, 120, 30, 103, 3, 0, 230, 5, 120, 30),
				row(6, 3, 6, 3, 5, 100, 4, 0, 240, 5, 120, 30, 6, 4, 0, 130, 6, 120, 30, 101, 4, 0, 240, 5, 120, 30, 103, 4, 0, 240, 5, 120, 30, 102, 4, 0, 130, 12, 150, 40),
				row(6, 3, 6, 3, 5, 100, 4, 0, 250, 5, 120, 30, 6, 4, 0, 140, 6, 120, 30, 101, 4, 0, 250, 5, 120, 30, 103, 4, 0, 250, 5, 120, 30, 102, 4, 0, 140, 12, 150, 40),
				row(7, 4, 6, 3, 6, 100, 4, 0, 260, 5, 120, 30, 6, 4, 0, 140, 6, 120, 30, 101, 4, 0, 260, 5, 120, 30, 103, 4, 0, 260, 5, 120, 30, 102, 4, 0, 140, 12, 150, 40, 104, 4, 0, 140, 12, 150, 40),
				row(7, 4, 7, 3, 6, 100, 5, 0, 270, 5, 120, 30, 6, 5, 0, 140, 6, 120, 30, 101, 5, 0, 270, 5, 120, 30, 103, 5, 0, 270, 5, 120, 30, 102, 5, 0, 140, 12, 150, 40, 104, 5, 0, 140, 12, 150, 40),
				row(8, 4, 6, 3, 6, 100, 4, 0, 280, 5, 120, 30, 6, 4, 0, 150, 6, 120, 30, 101, 4, 0, 280, 5, 120, 30, 103, 4, 0, 280, 5, 120, 30, 102, 4, 0, 150, 12, 150, 40, 104, 4, 0, 150, 12, 150, 40),
			},
			// 3. Dead Zone: sub-levels 1-10, then the survival finale (every enemy of the stage)
			new object[] {
				row(3, 2, 4, 3, 2, 200, 2, 0, 220, 10, 120, 30, 202, 2, 0, 150, 16, 150, 40),
				row(3, 2, 4, 3, 2, 200, 2, 0, 240, 10, 120, 30, 202, 2, 0, 160, 16, 150, 40),
				row(4, 2, 4, 3, 2, 200, 2, 0, 250, 10, 120, 30, 202, 2, 0, 160, 16, 150, 40),
				row(4, 2, 5, 3, 3, 200, 3, 0, 260, 10, 120, 30, 202, 3, 0, 170, 16, 150, 40, 201, 3, 0, 260, 10, 120, 30),
				row(5, 3, 5, 3, 3, 200, 3, 0, 270, 10, 120, 30, 202, 3, 0, 180, 16, 150, 40, 201, 3, 0, 270, 10, 120, 30),
				row(5, 3, 5, 3, 3, 200, 3, 0, 280, 10, 120, 30, 202, 3, 0, 190, 16, 150, 40, 201, 3, 0, 280, 10, 120, 30),
				row(6, 3, 6, 3, 4, 200, 4, 0, 290, 10, 120, 30, 202, 4, 0, 200, 16, 150, 40, 201, 4, 0, 290, 10, 120, 30, 203, 4, 0, 200, 16, 150, 40),
				row(6, 3, 6, 3, 4, 200, 4, 0, 300, 10, 120, 30, 202, 4, 0, 200, 16, 150, 40, 201, 4, 0, 300, 10, 120, 30, 203, 4, 0, 200, 16, 150, 40),
				row(7, 4, 6, 3, 4, 200, 4, 0, 310, 10, 120, 30, 202, 4, 0, 210, 16, 150, 40, 201, 4, 0, 310, 10, 120, 30, 203, 4, 0, 210, 16, 150, 40),
				row(7, 4, 7, 3, 4, 200, 5, 0, 330, 10, 120, 30, 202, 5, 0, 220, 16, 150, 40, 201, 5, 0, 330, 10, 120, 30, 203, 5, 0, 220, 16, 150, 40),
				row(8, 4, 6, 3, 4, 200, 4, 0, 340, 10, 120, 30, 202, 4, 0, 220, 16, 150, 40, 201, 4, 0, 340, 10, 120, 30, 203, 4, 0, 220, 16, 150, 40),
			},
			// 4. Air Raid: sub-levels 1-10, then the survival finale (every enemy of the stage)
			new object[] {
				row(3, 2, 4, 3, 2, 600, 2, 0, 180, 7, 100, 30, 300, 1, 1, 2100, 9, 500, 200),
				row(3, 2, 4, 3, 2, 600, 2, 0, 180, 7, 100, 30, 300, 1, 1, 2200, 9, 500, 200),
				row(4, 2, 4, 3, 3, 600, 2, 0, 190, 7, 100, 30, 300, 1, 1, 2310, 9, 500, 200, 603, 2, 0, 190, 7, 100, 30),
				row(4, 2, 5, 3, 3, 600, 3, 0, 200, 7, 100, 30, 300, 1, 1, 2410, 9, 500, 200, 603, 3, 0, 200, 7, 100, 30),
				row(5, 3, 5, 3, 4, 600, 3, 0, 210, 7, 100, 30, 300, 1, 1, 2520, 9, 500, 200, 603, 3, 0, 210, 7, 100, 30, 605, 3, 0, 170, 7, 120, 30),
				row(5, 3, 5, 3, 4, 600, 3, 0, 220, 7, 100, 30, 300, 1, 1, 2620, 9, 500, 200, 603, 3, 0, 220, 7, 100, 30, 605, 3, 0, 180, 7, 120, 30),
				row(6, 3, 6, 3, 5, 600, 4, 0, 230, 7, 100, 30, 300, 1, 1, 2730, 9, 500, 200, 603, 4, 0, 230, 7, 100, 30, 605, 4, 0, 180, 7, 120, 30, 602, 4, 0, 230, 7, 100, 30),
				row(6, 3, 6, 3, 5, 600, 4, 0, 240, 7, 100, 30, 300, 1, 1, 2840, 9, 500, 200, 603, 4, 0, 240, 7, 100, 30, 605, 4, 0, 190, 7, 120, 30, 602, 4, 0, 240, 7, 100, 30),
				row(7, 4, 6, 3, 6, 600, 4, 0, 240, 7, 100, 30, 300, 1, 1, 2940, 9, 500, 200, 603, 4, 0, 240, 7, 100, 30, 605, 4, 0, 200, 7, 120, 30, 602, 4, 0, 240, 7, 100, 30, 301, 1, 1, 2940, 9, 500, 200),
				row(7, 4, 7, 3, 6, 600, 5, 0, 250, 7, 100, 30, 300, 1, 1, 3040, 9, 500, 200, 603, 5, 0, 250, 7, 100, 30, 605, 5, 0, 200, 7, 120, 30, 602, 5, 0, 250, 7, 100, 30, 301, 1, 1, 3040, 9, 500, 200),
				row(8, 4, 6, 3, 6, 600, 4, 0, 260, 7, 100, 30, 300, 2, 1, 3150, 9, 500, 200, 603, 4, 0, 260, 7, 100, 30, 605, 4, 0, 210, 7, 120, 30, 602, 4, 0, 260, 7, 100, 30, 301, 2, 1, 3150, 9, 500, 200),
			},
			// 5. Surveillance: sub-levels 1-10, then the survival finale (every enemy of the stage)
			new object[] {
				row(3, 2, 4, 3, 2, 700, 2, 0, 160, 16, 150, 40, 400, 2, 0, 120, 0, 200, 50),
				row(3, 2, 4, 3, 2, 700, 2, 0, 170, 16, 150, 40, 400, 2, 0, 130, 0, 200, 50),
				row(4, 2, 4, 3, 3, 700, 2, 0, 180, 16, 150, 40, 400, 2, 0, 130, 0, 200, 50, 701, 2, 0, 220, 8, 100, 30),
				row(4, 2, 5, 3, 4, 700, 3, 0, 180, 16, 150, 40, 400, 3, 0, 140, 0, 200, 50, 701, 3, 0, 230, 8, 100, 30, 401, 1, 1, 110, 0, -500, -200),
				row(5, 3, 5, 3, 5, 700, 3, 0, 190, 16, 150, 40, 400, 3, 0, 140, 0, 200, 50, 701, 3, 0, 240, 8, 100, 30, 401, 1, 1, 120, 0, -500, -200, 702, 3, 0, 190, 16, 150, 40),
				row(5, 3, 5, 3, 5, 700, 3, 0, 200, 16, 150, 40, 400, 3, 0, 150, 0, 200, 50, 701, 3, 0, 250, 8, 100, 30, 401, 1, 1, 120, 0, -500, -200, 702, 3, 0, 200, 16, 150, 40),
				row(6, 3, 6, 3, 6, 700, 4, 0, 210, 16, 150, 40, 400, 4, 0, 160, 0, 200, 50, 701, 4, 0, 260, 8, 100, 30, 401, 1, 1, 130, 0, -500, -200, 702, 4, 0, 210, 16, 150, 40, 403, 4, 0, 160, 0, 200, 50),
				row(6, 3, 6, 3, 7, 700, 4, 0, 220, 16, 150, 40, 400, 4, 0, 160, 0, 200, 50, 701, 4, 0, 270, 8, 100, 30, 401, 1, 1, 140, 0, -500, -200, 702, 4, 0, 220, 16, 150, 40, 403, 4, 0, 160, 0, 200, 50, 402, 1, 1, 140, 0, -500, -200),
				row(7, 4, 6, 3, 8, 700, 4, 0, 220, 16, 150, 40, 400, 4, 0, 170, 0, 200, 50, 701, 4, 0, 280, 8, 100, 30, 401, 1, 1, 140, 0, -500, -200, 702, 4, 0, 220, 16, 150, 40, 403, 4, 0, 170, 0, 200, 50, 402, 1, 1, 140, 0, -500, -200, 404, 4, 0, 170, 0, 200, 50),
				row(7, 4, 7, 3, 8, 700, 5, 0, 230, 16, 150, 40, 400, 5, 0, 170, 0, 200, 50, 701, 5, 0, 290, 8, 100, 30, 401, 1, 1, 140, 0, -500, -200, 702, 5, 0, 230, 16, 150, 40, 403, 5, 0, 170, 0, 200, 50, 402, 1, 1, 140, 0, -500, -200, 404, 5, 0, 170, 0, 200, 50),
				row(8, 4, 6, 3, 8, 700, 4, 0, 240, 16, 150, 40, 400, 4, 0, 180, 0, 200, 50, 701, 4, 0, 300, 8, 100, 30, 401, 2, 1, 150, 0, -500, -200, 702, 4, 0, 240, 16, 150, 40, 403, 4, 0, 180, 0, 200, 50, 402, 2, 1, 150, 0, -500, -200, 404, 4, 0, 180, 0, 200, 50),
			},
			// 6. Gunfight: sub-levels 1-10, then the survival finale (every enemy of the stage)
			new object[] {
				row(3, 2, 4, 3, 2, 901, 2, 0, 220, 9, 100, 30, 906, 2, 0, 180, 9, 120, 30),
				row(3, 2, 4, 3, 2, 901, 2, 0, 240, 9, 100, 30, 906, 2, 0, 190, 9, 120, 30),
				row(4, 2, 4, 3, 3, 901, 2, 0, 250, 9, 100, 30, 906, 2, 0, 200, 9, 120, 30, 902, 2, 0, 250, 9, 100, 30),
				row(4, 2, 5, 3, 4, 901, 3, 0, 260, 9, 100, 30, 906, 3, 0, 210, 9, 120, 30, 902, 3, 0, 260, 9, 100, 30, 903, 3, 0, 260, 9, 100, 30),
				row(5, 3, 5, 3, 4, 901, 3, 0, 270, 9, 100, 30, 906, 3, 0, 220, 9, 120, 30, 902, 3, 0, 270, 9, 100, 30, 903, 3, 0, 270, 9, 100, 30),
				row(5, 3, 5, 3, 5, 901, 3, 0, 280, 9, 100, 30, 906, 3, 0, 220, 9, 120, 30, 902, 3, 0, 280, 9, 100, 30, 903, 3, 0, 280, 9, 100, 30, 905, 3, 0, 220, 9, 120, 30),
				row(6, 3, 6, 3, 6, 901, 4, 0, 290, 9, 100, 30, 906, 4, 0, 230, 9, 120, 30, 902, 4, 0, 290, 9, 100, 30, 903, 4, 0, 290, 9, 100, 30, 905, 4, 0, 230, 9, 120, 30, 900, 4, 0, 290, 9, 100, 30),
				row(6, 3, 6, 3, 6, 901, 4, 0, 300, 9, 100, 30, 906, 4, 0, 240, 9, 120, 30, 902, 4, 0, 300, 9, 100, 30, 903, 4, 0, 300, 9, 100, 30, 905, 4, 0, 240, 9, 120, 30, 900, 4, 0, 300, 9, 100, 30),
				row(7, 4, 6, 3, 7, 901, 4, 0, 320, 9, 100, 30, 906, 4, 0, 250, 9, 120, 30, 902, 4, 0, 320, 9, 100, 30, 903, 4, 0, 320, 9, 100, 30, 905, 4, 0, 250, 9, 120, 30, 900, 4, 0, 320, 9, 100, 30, 904, 4, 0, 320, 9, 100, 30),
				row(7, 4, 7, 3, 7, 901, 5, 0, 330, 9, 100, 30, 906, 5, 0, 260, 9, 120, 30, 902, 5, 0, 330, 9, 100, 30, 903, 5, 0, 330, 9, 100, 30, 905, 5, 0, 260, 9, 120, 30, 900, 5, 0, 330, 9, 100, 30, 904, 5, 0, 330, 9, 100, 30),
				row(8, 4, 6, 3, 7, 901, 4, 0, 340, 9, 100, 30, 906, 4, 0, 270, 9, 120, 30, 902, 4, 0, 340, 9, 100, 30, 903, 4, 0, 340, 9, 100, 30, 905, 4, 0, 270, 9, 120, 30, 900, 4, 0, 340, 9, 100, 30, 904, 4, 0, 340, 9, 100, 30),
			},
			// 7. Bomb Run: sub-levels 1-10, then the survival finale (every enemy of the stage)
			new object[] {
				row(3, 2, 4, 3, 2, 1501, 2, 0, 250, 10, 100, 30, 1506, 2, 0, 200, 10, 120, 30),
				row(3, 2, 4, 3, 2, 1501, 2, 0, 260, 10, 100, 30, 1506, 2, 0, 210, 10, 120, 30),
				row(4, 2, 4, 3, 3, 1501, 2, 0, 280, 10, 100, 30, 1506, 2, 0, 220, 10, 120, 30, 1504, 2, 0, 280, 10, 100, 30),
				row(4, 2, 5, 3, 4, 1501, 3, 0, 290, 10, 100, 30, 1506, 3, 0, 230, 10, 120, 30, 1504, 3, 0, 290, 10, 100, 30, 1502, 3, 0, 290, 10, 100, 30),
				row(5, 3, 5, 3, 4, 1501, 3, 0, 300, 10, 100, 30, 1506, 3, 0, 240, 10, 120, 30, 1504, 3, 0, 300, 10, 100, 30, 1502, 3, 0, 300, 10, 100, 30),
				row(5, 3, 5, 3, 5, 1501, 3, 0, 310, 10, 100, 30, 1506, 3, 0, 250, 10, 120, 30, 1504, 3, 0, 310, 10, 100, 30, 1502, 3, 0, 310, 10, 100, 30, 1500, 3, 0, 310, 10, 100, 30),
				row(6, 3, 6, 3, 6, 1501, 4, 0, 320, 10, 100, 30, 1506, 4, 0, 260, 10, 120, 30, 1504, 4, 0, 320, 10, 100, 30, 1502, 4, 0, 320, 10, 100, 30, 1500, 4, 0, 320, 10, 100, 30, 1507, 4, 0, 260, 10, 120, 30),
				row(6, 3, 6, 3, 7, 1501, 4, 0, 340, 10, 100, 30, 1506, 4, 0, 270, 10, 120, 30, 1504, 4, 0, 340, 10, 100, 30, 1502, 4, 0, 340, 10, 100, 30, 1500, 4, 0, 340, 10, 100, 30, 1507, 4, 0, 270, 10, 120, 30, 1509, 1, 1, 10120, 19, 2000, 1000),
				row(7, 4, 6, 3, 8, 1501, 4, 0, 350, 10, 100, 30, 1506, 4, 0, 280, 10, 120, 30, 1504, 4, 0, 350, 10, 100, 30, 1502, 4, 0, 350, 10, 100, 30, 1500, 4, 0, 350, 10, 100, 30, 1507, 4, 0, 280, 10, 120, 30, 1505, 4, 0, 280, 10, 120, 30, 1509, 1, 1, 10500, 19, 2000, 1000),
				row(7, 4, 7, 3, 8, 1501, 5, 0, 360, 10, 100, 30, 1506, 5, 0, 290, 10, 120, 30, 1504, 5, 0, 360, 10, 100, 30, 1502, 5, 0, 360, 10, 100, 30, 1500, 5, 0, 360, 10, 100, 30, 1507, 5, 0, 290, 10, 120, 30, 1505, 5, 0, 290, 10, 120, 30, 1509, 1, 1, 10880, 19, 2000, 1000),
				row(8, 4, 6, 3, 8, 1501, 4, 0, 380, 10, 100, 30, 1506, 4, 0, 300, 10, 120, 30, 1504, 4, 0, 380, 10, 100, 30, 1502, 4, 0, 380, 10, 100, 30, 1500, 4, 0, 380, 10, 100, 30, 1507, 4, 0, 300, 10, 120, 30, 1505, 4, 0, 300, 10, 120, 30, 1509, 2, 1, 11250, 19, 2000, 1000),
			},
			// 8. Nightmare: sub-levels 1-10, then the survival finale (every enemy of the stage)
			new object[] {
				row(3, 2, 4, 3, 2, 1700, 2, 0, 410, 16, 120, 30, 1702, 2, 0, 280, 25, 150, 40),
				row(3, 2, 4, 3, 2, 1700, 2, 0, 430, 16, 120, 30, 1702, 2, 0, 290, 25, 150, 40),
				row(4, 2, 4, 3, 2, 1700, 2, 0, 450, 16, 120, 30, 1702, 2, 0, 300, 25, 150, 40),
				row(4, 2, 5, 3, 3, 1700, 3, 0, 470, 16, 120, 30, 1702, 3, 0, 320, 25, 150, 40, 1701, 3, 0, 470, 16, 120, 30),
				row(5, 3, 5, 3, 3, 1700, 3, 0, 500, 16, 120, 30, 1702, 3, 0, 330, 25, 150, 40, 1701, 3, 0, 500, 16, 120, 30),
				row(5, 3, 5, 3, 3, 1700, 3, 0, 520, 16, 120, 30, 1702, 3, 0, 340, 25, 150, 40, 1701, 3, 0, 520, 16, 120, 30),
				row(6, 3, 6, 3, 4, 1700, 4, 0, 540, 16, 120, 30, 1702, 4, 0, 360, 25, 150, 40, 1701, 4, 0, 540, 16, 120, 30, 1703, 4, 0, 360, 25, 150, 40),
				row(6, 3, 6, 3, 5, 1700, 4, 0, 560, 16, 120, 30, 1702, 4, 0, 370, 25, 150, 40, 1701, 4, 0, 560, 16, 120, 30, 1703, 4, 0, 370, 25, 150, 40, 1704, 1, 1, 11140, 20, 2000, 1000),
				row(7, 4, 6, 3, 5, 1700, 4, 0, 580, 16, 120, 30, 1702, 4, 0, 380, 25, 150, 40, 1701, 4, 0, 580, 16, 120, 30, 1703, 4, 0, 380, 25, 150, 40, 1704, 1, 1, 11550, 20, 2000, 1000),
				row(7, 4, 7, 3, 5, 1700, 5, 0, 600, 16, 120, 30, 1702, 5, 0, 400, 25, 150, 40, 1701, 5, 0, 600, 16, 120, 30, 1703, 5, 0, 400, 25, 150, 40, 1704, 1, 1, 11960, 20, 2000, 1000),
				row(8, 4, 6, 3, 5, 1700, 4, 0, 620, 16, 120, 30, 1702, 4, 0, 410, 25, 150, 40, 1701, 4, 0, 620, 16, 120, 30, 1703, 4, 0, 410, 25, 150, 40, 1704, 2, 1, 12380, 20, 2000, 1000),
			},
		};
	}

	/// <summary>
	/// Packs the numbers of one Level_Data sub-level into an Array in their given order, so each
	/// stage can be an object[] of rows whose lengths differ. A row holds 5 + 7N values: row(3, 2,
	/// 4, 3, 2, 1, 2, 0, 100, 5, 100, 30, 6, 2, 0, 80, 5, 120, 30) has 3 waves, 2 models per wave,
	/// weight 4 per wave, max delay 3 and N = 2, then enemy 1 (Enemy_Level_Data[0][1], the standing
	/// rifleman) with count 2, no per-wave cap, HP 100, damage 5, score 100, money 30, and enemy 6
	/// likewise: 19 values.
	/// </summary>
	private static Array row(params int[] values)
	{
		// A UnityScript Array, through the alias at the top, rather than int[]: each value goes in
		// as an object, so readers get object back and must convert it to int.
		Array data = new Array();
		// Values are appended one by one in argument order, so a value's position in the Array
		// equals its position in the call; an empty call yields an empty Array. The count is taken
		// as given, and the 5 + 7N shape is kept only by the table rows themselves.
		foreach (int value in values)
			data.Add(value);
		// Each call returns a new Array, so no two Level_Data rows share one, even where two rows
		// hold the same numbers, as sub-levels 1 and 2 of Bomb Squad do.
		return data;
	}
}
