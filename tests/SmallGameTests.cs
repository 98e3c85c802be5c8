using System.Linq;
using UnityEngine;
using Xunit;

/// The two small games of the level select's Minigame tab: SmallGame01 (conveyor belt) and SmallGame02 (fruits).
public class SmallGameTests : LevelTest
{
	/// Runs until `done` holds (at most `seconds`).
	static void Until(System.Func<bool> done, float seconds)
	{
		// done is called once more in the assert, so a lambda that assigns, as in the fruit tests,
		// sets its variable again there.
		for (int i = 0; i < seconds * 30 && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	/// Aims at a world point by a tap on the touch panel, then fires one shot.
	static void ShootAt(Vector3 point)
	{
		AimAt(point);
		Host.Click("Button_Fire");
	}

	/// <summary>
	/// Only spawned clones that are active count as live.
	/// </summary>
	static GameObject[] Live(string name) { return Engine.AllObjects().Where(g => g.name == name + "(Clone)" && g.activeInHierarchy).ToArray(); }

	static bool ResultShown() { return Find("GameResultPage").activeSelf; }

	/// The result page: kills, hit rate and waves scored by 200, 100 and 200; a star from 4000; kills x 10 plus 500 a
	/// star added to the money and saved.
	static void AssertResult()
	{
		int kills = int.Parse(Find("Result_Arg0").guiText.text), waves = int.Parse(Find("Result_Arg2").guiText.text);
		int rate = int.Parse(Find("Result_Arg1").guiText.text.TrimEnd('%'));
		Assert.Equal(int.Parse(Hud("Kill")), kills);
		Assert.Equal((kills * 200).ToString(), Find("Result_Score0").guiText.text);
		// Example: 3 kills, 50% and 1 wave give 600 + 5000 + 200 = 5800, one star, and 3 * 10 +
		// 500 = 530 coins.
		int score = kills * 200 + rate * 100 + waves * 200;
		Assert.Equal(score.ToString(), Find("Result_Score3").guiText.text);
		int stars = Enumerable.Range(0, 3).Count(i => Find("Result_Star" + i).guiTexture.enabled);
		Assert.Equal(score >= 12000 ? 3 : score >= 8000 ? 2 : score >= 4000 ? 1 : 0, stars);
		// This holds only when the player starts with no money.
		Assert.Equal(kills * 10 + stars * 500, ConstInstance.getPlayerMoney());
		Assert.Equal(stars * 500 + " = " + (kills * 10 + stars * 500), Find("Result_Score6").guiText.text);
		// Only for games that unlock nothing.
		Assert.False(Find("Result_Next").guiTexture.enabled);
		Assert.False(Visible("Result_NewStage"));
	}

	[Fact]
	public void ConveyorObjectsShotOffTheBeltCountKillsAndTenEscapesEndTheGame()
	{
		StartLevel(GameMode.Minigame, 0, 0);
		Until(() => Live("BeltObject").Any(o => o.transform.position.x > -6), 10);
		Assert.Equal("001", Hud("Wave"));
		GameObject target = Live("BeltObject").First(o => o.transform.position.x > -6);
		ShootAt(target.transform.position + new Vector3(0.3f, 0, 0));
		Assert.Equal("TS:1", Hud("TotalShot"));
		Assert.Equal("TH:1", Hud("TotalHit"));
		Until(() => Hud("Kill") == "001", 3);
		// counted once: falling out of the game before it goes (3 s after the range that counted it) adds no kill
		target.transform.position += new Vector3(0, -10, 0);
		Engine.Frames(2);
		Assert.Equal("001", Hud("Kill"));

		// Up to 200 s for ten objects to escape. The result page comes after a delay of at most 4
		// s.
		Until(() => Hud("Escapes") == "0/10", 200);
		Assert.False(ResultShown());
		Until(ResultShown, 4);
		Assert.True(Time.timeScale == 0);
		AssertResult();
		int money = ConstInstance.getPlayerMoney();
		// The earned money was saved, so a restart keeps it.
		Restart();
		Assert.Equal(money, ConstInstance.getPlayerMoney());
	}

	[Fact]
	public void ThrownFruitsBreakWhenShotUnderLowGravityAndTenThatFallBackEndTheGame()
	{
		StartLevel(GameMode.Minigame, 1, 0);
		// Low gravity only while the fruit game runs. A restart puts back the normal -9.81.
		Assert.Equal(-3, Physics.gravity.y);
		GameObject fruit = null;
		// Below 1 m/s upward, the fruit is near the top of its throw or falling.
		Until(() => (fruit = Live("Fruit").FirstOrDefault(f => f.rigidbody.velocity.y < 1)) != null, 10);
		ShootAt(fruit.transform.position);
		Assert.True(fruit == null);
		// the pieces fly apart on their own
		Assert.Equal(2, Engine.AllObjects().Count(g => g.name.StartsWith("FruitPiece") && g.transform.parent == null));
		Assert.Equal("001", Hud("Kill"));

		Until(() => Hud("Escapes") == "0/10", 200);
		Until(ResultShown, 4);
		AssertResult();
		int money = ConstInstance.getPlayerMoney();
		Restart();
		Assert.Equal(money, ConstInstance.getPlayerMoney());
		Assert.Equal(-9.81f, Physics.gravity.y, 2);
	}

	/// Menu opens the pause page and stops the game; Option shows the options page and its Cancel comes back; Resume
	/// and the back key go on; Quit ends the game (not as dead, but a game quit at once earns no star and no coins).
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void PauseResumesShowsTheOptionsAndQuitEndsTheGame(int stage)
	{
		StartLevel(GameMode.Minigame, stage, 0);
		Engine.Wait(3);
		Host.Click("Button_Menu");
		Assert.True(Find("GamePausePage").activeSelf);
		Assert.True(Time.timeScale == 0);
		Host.Click("Pause_Option");
		Assert.False(Find("GamePausePage").activeSelf);
		Assert.True(Find("GameOptionPage").activeSelf);
		Host.Click("Option_Cancel");
		Assert.False(Find("GameOptionPage").activeSelf);
		Assert.True(Find("GamePausePage").activeSelf);
		Host.Click("Pause_Resume");
		Assert.False(Find("GamePausePage").activeSelf);
		Assert.True(Time.timeScale == 1);
		Host.Key(KeyCode.Escape);
		Assert.True(Find("GamePausePage").activeSelf);
		Host.Key(KeyCode.Escape);
		Assert.False(Find("GamePausePage").activeSelf);

		Host.Click("Button_Menu");
		Host.Click("Pause_Quit");
		Assert.False(Find("GamePausePage").activeSelf);
		// Quit comes before ten escapes.
		Assert.NotEqual("0/10", Hud("Escapes"));
		Until(ResultShown, 4);
		Assert.False(Find("Result_Star0").guiTexture.enabled);
		AssertResult();
		Host.Click("Result_Quit");
		WaitForScene("GameLevelSelect", 5);
	}

	/// The next wave comes 3 s after the last object of the wave has gone, not before; the belt's spawn point waits.
	[Fact]
	public void TheNextConveyorWaveWaitsUntilTheBeltIsEmpty()
	{
		StartLevel(GameMode.Minigame, 0, 0);
		// CEn counts objects on screen, En those still to come in the wave.
		Until(() => Hud("Current") == "CEn:3", 10);
		Assert.Equal("En:0", Hud("Left"));
		int spawned = Live("BeltObject").Length;
		Until(() => Hud("Current") == "CEn:0", 20);
		Assert.Equal("001", Hud("Wave"));
		Assert.Equal(3, spawned);
		float empty = Time.time;
		Until(() => Hud("Wave") == "002", 5);
		// The window around 3 s allows for the step the test sees it on.
		Assert.InRange(Time.time - empty, 2.95f, 3.2f);
		// the first of the five at once
		Assert.Equal("En:4", Hud("Left"));
	}

	/// The waves add up the throw points' fruits (the second point has a wave more than the first), and the next
	/// wave comes 3 s after the last fruit has gone.
	[Fact]
	public void FruitWavesAddUpEveryThrowPointAndWaitUntilTheFruitsAreGone()
	{
		StartLevel(GameMode.Minigame, 1, 0);
		// Three waves per throw point; the second point has the extra wave.
		Assert.Equal(new[] { 3, 5, 3 }, Find("Player").GetComponent<SmallGameControl2>().WaveNumbers);
		Until(() => Hud("Current") == "CEn:3", 5);
		Assert.Equal("En:0", Hud("Left"));
		Until(() => Hud("Current") == "CEn:0", 20);
		Assert.Equal("001", Hud("Wave"));
		float empty = Time.time;
		Until(() => Hud("Wave") == "002", 5);
		Assert.InRange(Time.time - empty, 2.95f, 3.2f);
		Assert.Equal(5, Find("Player").GetComponent<SmallGameControl2>().GetLeftEnemyCount());
	}

	/// A god fruit does not break: a shot at it shows a floating +100 and adds 100 to the bonus, no kill; when it
	/// falls out of the game the fruit count goes down once.
	[Fact]
	public void AShotGodFruitGivesTheBonusAndStays()
	{
		StartLevel(GameMode.Minigame, 1, 0);
		GameObject god = null;
		Until(() => (god = Live("GodFruit").FirstOrDefault(f => f.rigidbody.velocity.y < 1)) != null, 40);
		ShootAt(god.transform.position);
		Assert.True(god != null);
		Assert.Equal("000", Hud("Kill"));
		Assert.Equal(100, Find("Player").GetComponent<SmallGameControl2>().bonusScore);
		Assert.Contains(Live("HitScore"), t => t.GetComponent<TextMesh>().text == "+100");
		Until(() => god == null, 10);
		Assert.Equal("CEn:0", Hud("Current"));
	}

	/// With 31 stars, the stars a shot's hit rate earns in the conveyor game open the fruit game (32 stars): the unlock popup shows it
	/// over the result page, its close goes back, and Next plays it.
	[Fact]
	public void TheResultsStarUnlocksTheFruitGameAndNextPlaysIt()
	{
		// Ten sub-levels at 3 stars plus one at 1 make 31 stars.
		for (int sub = 0; sub < 10; sub++) ConstInstance.SubLevelData[0][0][sub][1] = 3;
		ConstInstance.SubLevelData[0][1][0][1] = 1;
		ConstInstance.MainLevelData[0][1] = ConstInstance.MainLevelData[0][2] = 1;
		StartLevel(GameMode.Minigame, 0, 0);
		Until(() => Live("BeltObject").Any(o => o.transform.position.x > -6), 10);
		// One shot that hits makes the hit rate 100%: 100 * 100 = 10000 points, enough for a star.
		ShootAt(Live("BeltObject").First(o => o.transform.position.x > -6).transform.position + new Vector3(0.3f, 0, 0));
		Host.Click("Button_Menu");
		Host.Click("Pause_Quit");
		Until(ResultShown, 4);
		// The unlock page takes the result page's place until it is closed.
		Until(() => Find("GameUnlockPage").activeSelf, 2);
		Assert.False(ResultShown());
		Assert.Equal("Fruit Shoot", Find("Unlock_StageName").guiText.text);
		Assert.Equal("GUI/btn_stage_S02", Find("Unlock_Thumb").guiTexture.texture.name);
		Host.Click("Unlock_Close");
		Assert.True(ResultShown());
		Assert.Equal(1, ConstInstance.MainLevelData[2][1]);
		Assert.Equal("2-1", Find("Result_NextText").guiText.text);
		Host.Click("Result_Next");
		WaitForScene("SmallGame02", 5);
	}
}
