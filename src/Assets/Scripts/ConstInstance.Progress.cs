using UnityEngine;

// Level progress: the level chosen, the stages and sub-levels unlocked with their stars and best scores, the
// tutorial, the daily gift, and the totals behind the leaderboards and achievements. Saved in the StageStatus,
// LevleStatus, Teaching, DailyGift and Achievement records.
public partial class ConstInstance
{
	public static int MAX_LEVEL = 8;
	public static int MAX_SUBLEVEL = 10;

	public static GameMode gameMode = GameMode.Campaign;
	/// <summary>
	/// The selected stage of each mode, indexed by (int)gameMode. The sub-level index is shared by
	/// all modes.
	/// </summary>
	public static int[] mainLevelSelectIndex = new int[] { 0, 0, 0 };
	public static int subLevelSelectIndex = 0;

	// The scene of each stage [mode][stage]; a survival stage is played in its campaign stage's scene.
	public static string[][] mainLevelName = new string[][] {
		new string[] { "Stage01", "Stage02", "Stage03", "Stage04", "Stage05", "Stage06", "Stage07", "Stage08" },
		new string[] { "Stage01", "Stage02", "Stage03", "Stage04", "Stage05", "Stage06", "Stage07", "Stage08" },
		new string[] { "SmallGame01", "SmallGame02" }
	};
	public static string teachingLevelName = "StageTeaching";

	// Sub-levels of a stage, by mode.
	private static int[] subLevelCount = new int[] { MAX_SUBLEVEL, 1, 1 };
	// Stars needed to unlock a campaign or mini game stage [mode][stage] (a survival stage opens when its campaign
	// stage is cleared), as the level select shows them.
	private static int[][] stageStarLimit = new int[][] {
		new int[] { 12, 12, 25, 40, 58, 80, 108, 120 },
		new int[] { 0, 0, 0, 0, 0, 0, 0, 0 },
		new int[] { 16, 32 }
	};
	// The score of a level's 1, 2 and 3 stars [mode]; survival counts waves survived (1000 = all).
	private static int[][] evaluateLevelScore = new int[][] {
		new int[] { int.MinValue, 12000, 16000 },
		new int[] { 5, 10, 15 },
		new int[] { 4000, 8000, 12000 }
	};
	// Coins a star.
	private static int evaluateCoefficient = 500;
	// A beta build plays the first stages only.
	private static int betaLevelCount = 2;

	// 1 = unlocked [mode][stage]
	public static int[][] MainLevelData = newMainLevelData();
	// { unlocked, stars } [mode][stage][sub]
	public static int[][][][] SubLevelData = newSubLevelData();
	private static int[][][] bestScore = newBestScore();

	// 0 until the tutorial was played or declined.
	public static int hasTeaching = 0;
	// Campaign levels still to clear before the rating popup.
	public static int currentPassingCount = 5;

	// The day (yyyyMMdd) of the last daily gift, and the gifts left to give today.
	private static string dailyGiftDate = "";
	private static int dailyGiftCount = 0;

	// Leaderboards and achievements: total seconds played, total kills, and each achievement's progress.
	private static int totalPlayTime = 0;
	private static int totalKill = 0;
	private static int[] archievementProgress = new int[0];

	/// <summary>
	/// These builders read mainLevelName and subLevelCount. Static initializers in this file run
	/// top to bottom, so those must stay declared above MainLevelData, SubLevelData and bestScore.
	/// </summary>
	private static int[][] newMainLevelData()
	{
		int[][] data = new int[mainLevelName.Length][];
		for (int mode = 0; mode < data.Length; mode++)
		{
			data[mode] = new int[mainLevelName[mode].Length];
			// Only the first stage of each mode starts unlocked.
			data[mode][0] = 1;
		}
		return data;
	}

	private static int[][][][] newSubLevelData()
	{
		int[][][][] data = new int[mainLevelName.Length][][][];
		for (int mode = 0; mode < data.Length; mode++)
		{
			data[mode] = new int[mainLevelName[mode].Length][][];
			for (int stage = 0; stage < data[mode].Length; stage++)
			{
				// Only the first sub-level of the first stage starts unlocked, and stars start at
				// 0.
				data[mode][stage] = new int[subLevelCount[mode]][];
				for (int sub = 0; sub < data[mode][stage].Length; sub++)
					data[mode][stage][sub] = new int[] { (stage == 0 && sub == 0) ? 1 : 0, 0 };
			}
		}
		return data;
	}

	private static int[][][] newBestScore()
	{
		int[][][] data = new int[mainLevelName.Length][][];
		for (int mode = 0; mode < data.Length; mode++)
		{
			data[mode] = new int[mainLevelName[mode].Length][];
			for (int stage = 0; stage < data[mode].Length; stage++)
				data[mode][stage] = new int[subLevelCount[mode]];
		}
		return data;
	}

	private static int[] currentSubLevel()
	{
		int mode = (int)gameMode;
		// Returns the stored array itself, so writing to it changes SubLevelData.
		return SubLevelData[mode][mainLevelSelectIndex[mode]][subLevelSelectIndex];
	}

	// The level being played, counted from 1: (stage, sub-level).
	public static Vector2 getCurrentLevel()
	{
		return new Vector2(mainLevelSelectIndex[(int)gameMode] + 1, subLevelSelectIndex + 1);
	}

	public static string getCurrentLevelString()
	{
		return getLevelString(getCurrentLevel());
	}

	// The unlocked level after the current one, counted from 1; Vector2.zero when there is none.
	public static Vector2 getNextLevel()
	{
		int mode = (int)gameMode;
		int stage = mainLevelSelectIndex[mode];
		// Past a stage's last sub-level, the next level is the first of the following stage.
		// Campaign (1,10) gives (2,1) if both are open, and one-sub-level modes step by stage.
		int sub = subLevelSelectIndex + 1;
		if (sub >= SubLevelData[mode][stage].Length)
		{
			stage++;
			sub = 0;
		}
		// The stage bound is checked first, so SubLevelData is never read past the last stage.
		if (stage >= MainLevelData[mode].Length || MainLevelData[mode][stage] != 1 || SubLevelData[mode][stage][sub][0] != 1)
			return Vector2.zero;
		return new Vector2(stage + 1, sub + 1);
	}

	public static string getNextLevelString()
	{
		return getLevelString(getNextLevel());
	}

	private static string getLevelString(Vector2 level)
	{
		// Vector2.zero reads "0-0".
		return (int)level.x + "-" + (int)level.y;
	}

	// Selects a level counted from 1 (as getNextLevel gives it); Vector2.zero keeps the current one.
	public static void setLevelIndex(Vector2 level)
	{
		if (level == Vector2.zero)
			return;
		mainLevelSelectIndex[(int)gameMode] = (int)level.x - 1;
		subLevelSelectIndex = (int)level.y - 1;
	}

	// The version gate: a beta build offers its first stages only.
	public static bool VersionLevelCheck(int mainLevel)
	{
		return !isBetaVersion || mainLevel < betaLevelCount;
	}

	public static int CheckTotalStar()
	{
		int total = 0;
		// Stars of every mode count, so survival and mini game stars also help open campaign and
		// mini game stages.
		for (int mode = 0; mode < SubLevelData.Length; mode++)
			for (int stage = 0; stage < SubLevelData[mode].Length; stage++)
				for (int sub = 0; sub < SubLevelData[mode][stage].Length; sub++)
					total += SubLevelData[mode][stage][sub][1];
		return total;
	}

	// Every campaign level cleared.
	public static bool GetIsPassAllStages()
	{
		// A level counts as cleared with at least one star.
		for (int stage = 0; stage < SubLevelData[(int)GameMode.Campaign].Length; stage++)
			for (int sub = 0; sub < SubLevelData[(int)GameMode.Campaign][stage].Length; sub++)
				if (SubLevelData[(int)GameMode.Campaign][stage][sub][1] <= 0)
					return false;
		return true;
	}

	// A campaign stage where some level got two stars or more.
	public static bool hasTwoStars(int mainLevel)
	{
		for (int sub = 0; sub < SubLevelData[(int)GameMode.Campaign][mainLevel].Length; sub++)
			if (SubLevelData[(int)GameMode.Campaign][mainLevel][sub][1] >= 2)
				return true;
		return false;
	}

	// The stars (0-3) the score earns on the current level; the level keeps its best.
	public static int updateEvaluateLevel(int score)
	{
		int[] limits = evaluateLevelScore[(int)gameMode];
		int stars = 0;
		// The limits ascend, so stars is the highest one met. For example, a campaign score of
		// 12000-15999 gives 2.
		for (int i = 0; i < limits.Length; i++)
			if (score >= limits[i])
				stars = i + 1;
		int[] level = currentSubLevel();
		// Stars never go down, and the record is saved only on a rise.
		if (stars > level[1])
		{
			level[1] = stars;
			storeData(StoreDataType.LevleStatus, true);
		}
		return stars;
	}

	// The best score of the current level, with this one.
	public static int updateBestScore(int score)
	{
		int mode = (int)gameMode;
		int[] scores = bestScore[mode][mainLevelSelectIndex[mode]];
		if (score > scores[subLevelSelectIndex])
		{
			scores[subLevelSelectIndex] = score;
			storeData(StoreDataType.LevleStatus, true);
		}
		return scores[subLevelSelectIndex];
	}

	public static int getEvaluateCoefficient()
	{
		return evaluateCoefficient;
	}

	// After a cleared level: opens the next sub-level and every stage now earned. Returns the stage newly
	// unlocked in each mode (-1 = none), and [3] = 1 when the cleared level ended its stage.
	public static int[] updateLevelProgress()
	{
		int[] result = new int[] { -1, -1, -1, 0 };
		int mode = (int)gameMode;
		int stage = mainLevelSelectIndex[mode];
		// In survival and the mini game a stage has one sub-level, so result[3] is always 1 there.
		if (subLevelSelectIndex + 1 < SubLevelData[mode][stage].Length)
			SubLevelData[mode][stage][subLevelSelectIndex + 1][0] = 1;
		else
			result[3] = 1;

		int totalStar = CheckTotalStar();
		// A newly earned stage also opens its first sub-level. result keeps the lowest such stage
		// per mode.
		for (int m = 0; m < MainLevelData.Length; m++)
		{
			for (int s = 0; s < MainLevelData[m].Length; s++)
			{
				if (MainLevelData[m][s] == 1 || !isStageEarned(m, s, totalStar))
					continue;
				MainLevelData[m][s] = 1;
				SubLevelData[m][s][0][0] = 1;
				if (result[m] == -1)
					result[m] = s;
			}
		}
		storeData(StoreDataType.StageStatus, true);
		storeData(StoreDataType.LevleStatus, true);
		return result;
	}

	private static bool isStageEarned(int mode, int stage, int totalStar)
	{
		// A survival stage opens once the last level of the campaign stage with the same index has
		// a star. Survival must not have more stages than campaign.
		if (mode == (int)GameMode.Survival)
		{
			int[][] campaign = SubLevelData[(int)GameMode.Campaign][stage];
			return campaign[campaign.Length - 1][1] > 0;
		}
		return totalStar >= stageStarLimit[mode][stage];
	}

	// The debug page's switch: every stage and level open, or back to the first ones only.
	public static void UnlockAllStage(bool unlock)
	{
		for (int mode = 0; mode < MainLevelData.Length; mode++)
		{
			for (int stage = 0; stage < MainLevelData[mode].Length; stage++)
			{
				// Locking keeps stage 0 and its first sub-level open, and stars and best scores
				// stay.
				MainLevelData[mode][stage] = (unlock || stage == 0) ? 1 : 0;
				for (int sub = 0; sub < SubLevelData[mode][stage].Length; sub++)
					SubLevelData[mode][stage][sub][0] = (unlock || (stage == 0 && sub == 0)) ? 1 : 0;
			}
		}
		storeData(StoreDataType.StageStatus, true);
		storeData(StoreDataType.LevleStatus, true);
	}

	// True once a calendar day (saved at once): the level select then shows the daily gift.
	public static bool getDailyGift()
	{
		resumeDailyGiftCount();
		// At most one gift a day. The count is refilled only when the saved day differs from
		// today's local date.
		if (dailyGiftCount <= 0)
			return false;
		dailyGiftCount--;
		dailyGiftDate = today();
		storeData(StoreDataType.DailyGift, true);
		// Written at once, so a restart the same day finds the gift taken.
		writeFile();
		return true;
	}

	// A new day gives a new gift.
	public static void resumeDailyGiftCount()
	{
		// Set to 1 rather than added, so unclaimed days do not pile up.
		if (dailyGiftDate != today())
			dailyGiftCount = 1;
	}

	private static string today()
	{
		return System.DateTime.Now.ToString("yyyyMMdd");
	}

	public static void updateHeadShotKill()
	{
		playerInfo.headShotKill++;
	}

	// Kills of one shot.
	public static void updateGunComboKill(int kill)
	{
		if (kill > playerInfo.bestGunKillCombo)
			playerInfo.bestGunKillCombo = kill;
	}

	// A flash has worn off: its kills make one combo.
	public static void refreshFlashedComboKill()
	{
		if (playerInfo.currentFlashedKillCombo > playerInfo.bestFlashedKillCombo)
			playerInfo.bestFlashedKillCombo = playerInfo.currentFlashedKillCombo;
		playerInfo.currentFlashedKillCombo = 0;
	}

	// After a battle: args[0] = seconds played, args[2] = kills.
	public static void updateLeaderBoards(int[] args)
	{
		// args[1] is not used here.
		totalPlayTime += args[0];
		totalKill += args[2];
		storeData(StoreDataType.Achievement, true);
	}

	// Updates the progress of each achievement (percent, by LevelData.Archievement_ID_*) from the totals.
	public static void checkArchievements()
	{
		int[] progress = new int[LevelData.Archievement_ID.Length];
		// Kills are capped at 100, so 40 kills give 40.
		progress[LevelData.Archievement_ID_Killer_100] = Mathf.Min(totalKill, 100);
		for (int i = 0; i < progress.Length && i < archievementProgress.Length; i++)
			progress[i] = Mathf.Max(progress[i], archievementProgress[i]);
		archievementProgress = progress;
		storeData(StoreDataType.Achievement, true);
	}

	// Sends the leaderboard totals and the achievements' progress to the game services when the player is signed in.
	public static void setCloudData()
	{
		if (!Social.localUser.authenticated)
			return;
		// Report results are ignored.
		Social.ReportScore(totalPlayTime, LevelData.LeaderBoard_ID[LevelData.LeaderBoard_ID_Total_Play_Time], delegate(bool success) { });
		for (int i = 0; i < archievementProgress.Length; i++)
			Social.ReportProgress(LevelData.Archievement_ID[i], archievementProgress[i], delegate(bool success) { });
	}

	// StageStatus: MainLevelData; LevleStatus: unlocked, stars, best score of every level; Teaching: hasTeaching;
	// DailyGift: the day of the last gift; Achievement: total seconds played, total kills, then the achievements'
	// progress. Numbers are comma-separated, in table order.
	static partial void storeProgressData(StoreDataType type, bool save)
	{
		// The enum name is the PlayerPrefs key.
		string key = type.ToString();
		switch (type)
		{
		case StoreDataType.StageStatus:
			if (save)
			{
				// Stages in mode order: 8 campaign, 8 survival and 2 mini game values. A new
				// player saves "1,0,0,0,0,0,0,0,1,0,...".
				System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
				foreach (int[] stages in MainLevelData)
					values.AddRange(stages);
				PreviewLabs.PlayerPrefs.SetString(key, joinProgressValues(values));
			}
			else
			{
				int[] values = splitProgressValues(PreviewLabs.PlayerPrefs.GetString(key));
				int i = 0;
				// A short record fills the first stages and leaves the rest as they were.
				foreach (int[] stages in MainLevelData)
					for (int stage = 0; stage < stages.Length && i < values.Length; stage++)
						stages[stage] = values[i++];
			}
			break;
		case StoreDataType.LevleStatus:
			if (save)
			{
				System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
				// Three numbers per level, in mode, stage, sub order: 80 + 8 + 2 = 90 levels make
				// 270 values. Loading must walk the same order.
				for (int mode = 0; mode < SubLevelData.Length; mode++)
					for (int stage = 0; stage < SubLevelData[mode].Length; stage++)
						for (int sub = 0; sub < SubLevelData[mode][stage].Length; sub++)
						{
							values.Add(SubLevelData[mode][stage][sub][0]);
							values.Add(SubLevelData[mode][stage][sub][1]);
							values.Add(bestScore[mode][stage][sub]);
						}
				PreviewLabs.PlayerPrefs.SetString(key, joinProgressValues(values));
			}
			else
			{
				int[] values = splitProgressValues(PreviewLabs.PlayerPrefs.GetString(key));
				int i = 0;
				for (int mode = 0; mode < SubLevelData.Length; mode++)
					for (int stage = 0; stage < SubLevelData[mode].Length; stage++)
						for (int sub = 0; sub < SubLevelData[mode][stage].Length && i + 2 < values.Length; sub++)
						{
							SubLevelData[mode][stage][sub][0] = values[i++];
							SubLevelData[mode][stage][sub][1] = values[i++];
							bestScore[mode][stage][sub] = values[i++];
						}
			}
			break;
		case StoreDataType.Teaching:
			if (save)
				PreviewLabs.PlayerPrefs.SetString(key, hasTeaching.ToString());
			else
			{
				int[] values = splitProgressValues(PreviewLabs.PlayerPrefs.GetString(key));
				if (values.Length >= 1)
					hasTeaching = values[0];
			}
			break;
		case StoreDataType.DailyGift:
			// Stored as the yyyyMMdd text, not as numbers.
			if (save)
				PreviewLabs.PlayerPrefs.SetString(key, dailyGiftDate);
			else
				dailyGiftDate = PreviewLabs.PlayerPrefs.GetString(key);
			break;
		case StoreDataType.Achievement:
			if (save)
			{
				System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
				values.Add(totalPlayTime);
				values.Add(totalKill);
				values.AddRange(archievementProgress);
				PreviewLabs.PlayerPrefs.SetString(key, joinProgressValues(values));
			}
			else
			{
				int[] values = splitProgressValues(PreviewLabs.PlayerPrefs.GetString(key));
				if (values.Length >= 2)
				{
					totalPlayTime = values[0];
					totalKill = values[1];
					// The achievement list takes the saved length, whatever LevelData lists.
					// checkArchievements then resizes it.
					archievementProgress = new int[values.Length - 2];
					System.Array.Copy(values, 2, archievementProgress, 0, archievementProgress.Length);
				}
			}
			break;
		}
	}

	private static string joinProgressValues(System.Collections.Generic.List<int> values)
	{
		string[] texts = new string[values.Count];
		for (int i = 0; i < texts.Length; i++)
			texts[i] = values[i].ToString();
		return string.Join(",", texts);
	}

	// The numbers of a record, up to the first one that does not read.
	private static int[] splitProgressValues(string text)
	{
		System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
		// Null reads as empty, and an empty record gives no values. "1,0,x,3" gives {1,0}.
		foreach (string part in (text ?? "").Split(','))
		{
			int value;
			if (!int.TryParse(part, out value))
				break;
			values.Add(value);
		}
		return values.ToArray();
	}
}
