using System.Linq;
using UnityEngine;
using Xunit;

/// The pages of a level: pause (with the options), revive, the result and its popups, the in-game store, the
/// all-pass page and the teaching level.
public class LevelPageTests : LevelTest
{
	static bool Shown(string page) { return Find(page).activeSelf; }

	/// Runs until the named picture or text shows (at most `seconds`).
	static void WaitFor(string name, float seconds = 20)
	{
		// Counts 30 steps per simulated second, so the default 20 s allows at most 600 steps. The
		// assert after the loop is what fails on a timeout, and it names the missing element.
		for (int i = 0; i < seconds * 30 && !Visible(name); i++) Engine.Step();
		Assert.True(Visible(name), name);
	}

	/// Leaves the level as a player does: its menu button, then Quit on the pause page.
	static void QuitToResult()
	{
		Host.Click("Button_Menu");
		Host.Click("Pause_Quit");
		WaitForResult(10, "Fail");
	}

	[Fact]
	public void PauseStopsTheLevelItsOptionsComeBackToItResumeGoesOnAndQuitEndsInTheResult()
	{
		StartLevel(GameMode.Campaign, 0, 0);
		Engine.Wait(6);
		Host.Click("Button_Menu");
		Assert.True(Shown("GamePausePage"));
		Assert.Equal(0, Time.timeScale);
		EnemyAI_Base[] enemies = Engine.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<EnemyAI_Base>()).Where(e => e != null).ToArray();
		Assert.NotEmpty(enemies);
		// Reads the private isPaused field by reflection. Renaming that field breaks this test
		// when it runs, not when it compiles.
		Assert.All(enemies, e => Assert.True((bool)typeof(EnemyAI_Base).GetField("isPaused", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(e)));

		Host.Click("Pause_Option");
		Assert.False(Shown("GamePausePage"));
		Assert.True(Shown("GameOptionPage"));
		Host.Click("Option_Cancel");
		Assert.False(Shown("GameOptionPage"));
		Assert.True(Shown("GamePausePage"));
		// the options' Accept comes back to the pause page too, and the level takes the new control mode on Resume
		Host.Click("Pause_Option");
		Host.Click("Option_Relative");
		Host.Click("Option_Accept");
		Assert.True(Shown("GamePausePage"));
		Host.Click("Pause_Resume");
		Assert.False(Shown("GamePausePage"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(Game_Control.Relative, Find("Player").GetComponent<InputControl>().controlMode);

		Host.Key(KeyCode.Escape);
		Assert.True(Shown("GamePausePage"));
		Host.Key(KeyCode.Escape);
		Assert.False(Shown("GamePausePage"));
		Engine.SendToAll("OnApplicationPause", true);
		Assert.True(Shown("GamePausePage"));
		Assert.Equal(0, Time.timeScale);

		Host.Click("Pause_Quit");
		WaitForResult(10, "Fail");
		Assert.Contains("Result_Fail", Find("Result_Title").guiTexture.texture.name);
	}

	/// The cost is 10000 coins on stage 1, 20000 on stages 2 and 3, 30000 on 4 and 5...; a death offers revive only
	/// when the player holds the whole cost, else the level fails.
	[Theory]
	[InlineData(0, 10000)]
	[InlineData(2, 20000)]
	public void ReviveCostsTenThousandCoinsPerTwoStagesAndIsOfferedOnlyWithThemAll(int stage, int cost)
	{
		// One coin short of the cost must fail the level with no revive offered. The second run,
		// with exactly the cost, must offer it.
		ConstInstance.playerInfo.money = cost - 1;
		GameControl control = StartLevel(GameMode.Campaign, stage, 0);
		control.applyDamage(1000);
		Assert.False(Shown("GameRevivePage"));
		WaitForResult(10, "Fail");

		// The second attempt needs a fresh start because the first one ended in a failed level.
		Restart();
		ConstInstance.playerInfo.money = cost;
		control = StartLevel(GameMode.Campaign, stage, 0);
		control.applyDamage(1000);
		Assert.True(Shown("GameRevivePage"));
		Assert.Equal(cost.ToString(), Find("Revive_Cost").guiText.text);
		Assert.Equal(cost.ToString(), Find("Revive_Coins").guiText.text);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void WithTheCoinsADeathOffersReviveAndReviveTakesThemRefillsAndGoesOn()
	{
		// Stage index 7 is stage 8, so revive costs 50000 there. Of the 60000 coins, 10000 should
		// remain after paying.
		ConstInstance.playerInfo.money = 60000;
		StartLevel(GameMode.Campaign, 7, 0);
		Host.Click("Button_Fire");
		// Waits up to 200 s at 30 steps per second for the level to kill the player.
		for (int i = 0; i < 200 * 30 && !Shown("GameRevivePage"); i++) Engine.Step();
		Assert.True(Shown("GameRevivePage"));
		Assert.Equal("000", Hud("HP"));
		Assert.Equal("50000", Find("Revive_Cost").guiText.text);
		Host.Click("Revive_OK");
		Assert.False(Shown("GameRevivePage"));
		Assert.Equal(10000, ConstInstance.getPlayerMoney());
		Assert.Equal("100", Hud("HP"));
		Assert.StartsWith("30/", Find("Bullet_WeaponA").guiText.text);
		Assert.Equal(1, Time.timeScale);
		Engine.Wait(2);
		Assert.Equal("100", Hud("HP"));
		Assert.False(Shown("GameResultPage"));
		// Reloading the save shows that the 50000 coins taken stay taken.
		Restart();
		Assert.Equal(10000, ConstInstance.getPlayerMoney());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CancelOrLettingTheReviveTimeRunOutFailsTheLevelWithTheCoinsKept(bool cancel)
	{
		ConstInstance.playerInfo.money = 10000;
		GameControl control = StartLevel(GameMode.Campaign, 0, 0);
		control.applyDamage(1000);
		// 4.5 s is not yet the end of the revive time: the page is still shown, and the fail only
		// arrives within the next 10 s.
		if (cancel) Host.Click("Revive_Cancel"); else Engine.Wait(4.5f);
		Assert.Equal(!cancel, Shown("GameRevivePage"));
		WaitForResult(10, "Fail");
		Assert.False(Shown("GameRevivePage"));
		// Neither cancelling nor timing out touches the 10000 coins.
		Assert.Equal(10000, ConstInstance.getPlayerMoney());
	}

	/// In a carrier build a death offers revive with no coins, bought through the carrier: unpaid, the level fails
	/// and offers armour before the result.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void InACarrierBuildReviveIsBoughtThroughTheCarrier(bool paid)
	{
		// These two settings make a carrier build, where revive is paid through billing rather
		// than with coins.
		Restart("operatorChannel=FENC_CM", "useFENC_CMIAP=true");
		GameControl control = StartLevel(GameMode.Campaign, 0, 0);
		control.applyDamage(1000);
		Assert.True(Shown("GameRevivePage"));
		// No coin cost is shown because the carrier purchase replaces it.
		Assert.False(Visible("Revive_Cost"));
		BillingAnswer.paid = paid;
		Host.Click("Revive_OK");
		Engine.Wait(1);
		Assert.Contains(Engine.Events, e => e.StartsWith("purchase asked"));
		if (paid)
		{
			Assert.False(Shown("GameRevivePage"));
			Assert.Equal("100", Hud("HP"));
			Engine.Wait(2);
			Assert.False(Shown("GameResultPage"));
		}
		else
		{
			// the failed level offers the armour the player lacks, then its Next shows the result
			WaitFor("SuggestArmor_Buy", 10);
			Assert.False(Shown("GameResultPage"));
			Host.Click("SuggestArmor_Next");
			Engine.Frames(2);
			Assert.True(Shown("GameResultPage"));
			Assert.False(Visible("SuggestArmor_Buy"));
		}
		// Paid or not, the carrier path never moves coins: they stay at 0.
		Assert.Equal(0, ConstInstance.getPlayerMoney());
	}

	/// In a carrier build the result offers free bullets and free grenades once a level when they ran out.
	[Fact]
	public void InACarrierBuildTheResultOffersFreeAmmoOnceWhenItRanOut()
	{
		Restart("operatorChannel=FENC_CM", "useFENC_CMIAP=true");
		StartLevel(GameMode.Campaign, 1, 0);
		for (int round = 0; round < 2; round++)
		{
			if (round == 1)
			{
				// a carrier build's Try again first offers the guns the player lacks
				Host.Click("Result_TryAgain");
				WaitForScene("SuggestPage");
				Engine.Wait(1);
				Host.Click("Suggest_Next");
				WaitForScene("Stage02");
				Engine.Wait(1);
			}
			// Empties both the loaded and the spare count of weapons 0 and 2, so the result sees
			// them as run out.
			foreach (int weapon in new[] { 0, 2 })
				ConstInstance.playerInfo.bulletCurrentCount[weapon] = ConstInstance.playerInfo.bulletCurrentTotal[weapon] = 0;
			// Clears earlier events so that only purchases asked by this quit are counted.
			Engine.Events.Clear();
			QuitToResult();
			Engine.Wait(2);
			string[] asked = Engine.Events.Where(e => e.StartsWith("purchase asked")).ToArray();
			// The second round replays the same level with ammo emptied again, yet nothing is
			// asked.
			Assert.Equal(round == 0 ? new[] { "purchase asked: item_freebullets", "purchase asked: item_freegrenades" } : new string[0], asked);
			Assert.True(Shown("GameResultPage"));
		}
	}

	/// Each result button does its job, and a tap on the page does not press the level's buttons under it.
	[Theory]
	[InlineData("Result_TryAgain", "Stage01")]
	[InlineData("Result_Store", "StoreMenu")]
	[InlineData("Result_Quit", "GameLevelSelect")]
	[InlineData("Escape", "GameLevelSelect")]
	public void EachResultButtonReachesItsScene(string button, string scene)
	{
		StartLevel(GameMode.Campaign, 0, 0);
		Engine.Wait(1);
		QuitToResult();
		string bullets = Find("Bullet_WeaponA").guiText.text;
		// Presses the HUD buttons while the result is up. The shot count, the bullets and the
		// pause page must not react to them.
		foreach (string hud in new[] { "Button_Fire", "Button_Reload", "Button_Menu", "Button_Grenade" }) Host.Click(hud);
		Assert.Equal("TS:0", Hud("TotalShot"));
		Assert.Equal(bullets, Find("Bullet_WeaponA").guiText.text);
		Assert.False(Shown("GamePausePage"));
		Assert.True(Shown("GameResultPage"));

		Engine.Events.Clear();
		if (button == "Escape") Host.Key(KeyCode.Escape); else Host.Click(button);
		// Gives the scene change up to 5 s.
		for (int i = 0; i < 5 * 30 && !Engine.Events.Any(e => e.StartsWith("level loaded")); i++) Engine.Step();
		Assert.Equal("level loaded: " + scene, Engine.Events.First(e => e.StartsWith("level loaded")));
		// Only the store button marks the store as opened from a game.
		Assert.Equal(button == "Result_Store", ConstInstance.openStorefromGame);
	}

	/// Next shows the next sub-level or stage only when it is open, and in a beta build only within its first stage.
	[Theory]
	[InlineData(0, false, false, "")]
	[InlineData(0, true, false, "1-2")]
	[InlineData(9, true, false, "2-1")]
	[InlineData(9, true, true, "")]
	public void NextIsOfferedOnlyForAnOpenLevelWithinTheVersionAndLoadsIt(int sub, bool open, bool beta, string next)
	{
		// Sub-level 9 is the last of stage 1, so its Next is stage 2's first sub-level. That needs
		// both the stage and that sub-level open.
		if (open && sub == 9)
		{
			ConstInstance.MainLevelData[0][1] = 1;
			ConstInstance.SubLevelData[0][1][0][0] = 1;
		}
		else if (open) ConstInstance.SubLevelData[0][0][1][0] = 1;
		// Element 0 opens a sub-level; the one being played is opened too.
		ConstInstance.SubLevelData[0][0][sub][0] = 1;
		ConstInstance.isBetaVersion = beta;
		StartLevel(GameMode.Campaign, 0, sub);
		QuitToResult();
		Assert.Equal(next != "", Visible("Result_Next"));
		Assert.Equal(next, Find("Result_NextText").guiText.text);
		if (next == "") return;
		Host.Click("Result_Next");
		WaitForScene(next == "1-2" ? "Stage01" : "Stage02");
		Engine.Wait(1);
		Assert.Equal("Lv:" + next, Hud("Level"));
	}

	[Fact]
	public void ClearingASubLevelThatUnlocksAStageShowsTheUnlockPopupThenTheRatingPopup()
	{
		// 11 stars earned: the first clear brings the 12 that open stage 2
		for (int sub = 1; sub <= 6; sub++) ConstInstance.SubLevelData[0][0][sub][1] = sub < 6 ? 2 : 1;
		ConstInstance.currentPassingCount = 1;
		StartLevel(GameMode.Campaign, 0, 0);
		WaitForResult(200, "Clear");
		WaitFor("Unlock_Close", 2);
		Assert.False(Shown("GameResultPage"));
		Assert.Equal(LevelData.GameMode_Name[0], Find("Unlock_GameMode").guiText.text);
		Assert.Equal(LevelData.Stage_Name[0][1], Find("Unlock_StageName").guiText.text);
		Assert.EndsWith(GameLevelSelect.MainLevelEnableTexture[0][1], Find("Unlock_Thumb").guiTexture.texture.name);
		Assert.Equal(1, ConstInstance.MainLevelData[0][1]);
		Host.Click("Unlock_Close");
		Assert.False(Shown("GameUnlockPage"));
		// this clear was the one that earns the rating request: it follows the unlock popup
		WaitFor("GameRating_Cancel", 2);
		Assert.False(Shown("GameResultPage"));
		Host.Click("GameRating_Cancel");
		Engine.Frames(2);
		Assert.True(Shown("GameResultPage"));
		// Cancel on the rating popup still sets the rating bonus.
		Assert.Equal(1, ConstInstance.hasRatingBonus);
	}

	[Fact]
	public void TheInGameStoreBuysAmmoWithCoinsRefusesWithoutThemAndGoesBackToTheResult()
	{
		// 700 coins pay for two 60-bullet packs at 200 each, from 180 to 300 bullets, and leave
		// 300 coins.
		ConstInstance.playerInfo.money = 700;
		StartLevel(GameMode.Campaign, 0, 0);
		QuitToResult();
		Host.Click("Result_BuyBullets");
		Assert.True(Shown("GameStorePage"));
		Assert.False(Shown("GameResultPage"));
		Assert.Equal("180", Find("GameStore_Item0_Count").guiText.text);
		Host.Click("GameStore_Item0_Buy");
		Engine.Frames(2);
		Assert.Equal("240", Find("GameStore_Item0_Count").guiText.text);
		Assert.Equal("500", Find("GameStore_Money").guiText.text);
		Host.Click("GameStore_Item0_Buy");
		Host.Click("GameStore_Item0_Buy");
		Engine.Frames(2);
		// the second buy fills the 300 limit, the third is refused; 300 coins buy no grenades at 500
		Assert.Equal("300", Find("GameStore_Item0_Count").guiText.text);
		Assert.Equal("300", Find("GameStore_Money").guiText.text);
		Host.Click("GameStore_Item1_Buy");
		Engine.Frames(2);
		Assert.Equal("5", Find("GameStore_Item1_Count").guiText.text);
		Assert.Equal(300, ConstInstance.getPlayerMoney());
		Host.Click("GameStore_Menu");
		Assert.False(Shown("GameStorePage"));
		Assert.True(Shown("GameResultPage"));
		// Reloading the save shows that both the coins left and the 300 bullets were written.
		Restart();
		Assert.Equal(300, ConstInstance.getPlayerMoney());
		Assert.Equal(300, ConstInstance.StoreItemData[0][0][2]);
	}

	/// On an Xperia PLAY the pad's X buys for the row in focus: with no grenade worn the second row is the armour's.
	[Fact]
	public void OnAnXperiaPlayXBuysForTheInGameStoreRowInFocus()
	{
		// This device model turns on the Xperia PLAY pad handling. The finally block clears it so
		// later tests run as a normal device.
		System.Environment.SetEnvironmentVariable("DEVICE_MODEL", "R800i");
		try
		{
			ConstInstance.playerInfo.money = 5000;
			Equip(3, 0, 50);
			// -1 leaves slot 2 empty, so the armour's row moves up to the second place.
			ConstInstance.playerInfo.EquipmentIndex[2] = -1;
			StartLevel(GameMode.Campaign, 0, 0);
			QuitToResult();
			Host.Click("Result_BuyBullets");
			Assert.Equal("50", Find("GameStore_Item1_Count").guiText.text);
			ConstInstance.GetXPlayUIObject().SetShowEffectObject(0, 1); // the pad's focus on the second row
			Host.Key(KeyCode.JoystickButton0);
			Engine.Frames(2);
			// One X press adds 50, from 50 to 100.
			Assert.Equal("100", Find("GameStore_Item1_Count").guiText.text);
		}
		finally
		{
			System.Environment.SetEnvironmentVariable("DEVICE_MODEL", null);
		}
	}

	[Fact]
	public void ClearingTheLastSubLevelOfTheLastStageShowsTheAllPassPageBeforeTheResult()
	{
		// The last stage and its last sub-level are the only place the all-pass page appears.
		GameControl control = StartLevel(GameMode.Campaign, ConstInstance.MAX_LEVEL - 1, ConstInstance.MAX_SUBLEVEL - 1);
		Engine.Wait(1);
		control.StartCoroutine(control.setGameOver(false));
		WaitFor("AllPass_Info", 10);
		Assert.Null(Find("StageHelp(Clone)"));
		Assert.False(Shown("GameResultPage"));
		Engine.Wait(1);
		Host.Tap(480, 300);
		Engine.Wait(0.4f);
		// 0.4 s after the tap the page is almost fully faded.
		Assert.True(Find("AllPass_Info").guiTexture.color.a < 0.1f);
		WaitForResult(5);
		Assert.Null(Find("StageAllPass(Clone)"));
	}

	/// A tap on the level's help page fades it once (0.5 s), then the Ready word shows, also with no tip word.
	[Fact]
	public void ATapFadesTheLevelsHelpPageOnceThenTheReadyWordShows()
	{
		GoToMenu();
		ConstInstance.gameMode = GameMode.Campaign;
		Application.LoadLevel(ConstInstance.mainLevelName[0][0]);
		WaitForScene(ConstInstance.mainLevelName[0][0]);
		Engine.Frames(2);
		ShowHelpInfo help = Find("StageHelp(Clone)").GetComponent<ShowHelpInfo>();
		// Clears the tip word to cover a help page that has none.
		help.tipWord = null;
		Engine.Wait(1);
		Host.Tap(480, 600);
		Engine.Wait(0.4f);
		Assert.True(help.helpInfoBG.color.a < 0.1f);
		// 0.7 s after the tap is past the 0.5 s fade, so Ready must be up.
		Engine.Wait(0.3f);
		Assert.NotNull(Find("StageWord_Ready(Clone)"));
	}

	[Fact]
	public void TheTeachingLevelStepsThroughAimFireReloadSwitchAndGrenadeThenSavesItAndPlaysTheLevel()
	{
		GoToMenu();
		// A fixed seed keeps the teaching level's random draws the same on every run.
		Random.InitState(1);
		ConstInstance.gameMode = GameMode.Campaign;
		ConstInstance.mainLevelSelectIndex[0] = 0;
		ConstInstance.subLevelSelectIndex = 0;
		Application.LoadLevel(ConstInstance.teachingLevelName);
		WaitForScene(ConstInstance.teachingLevelName);
		Engine.Wait(1);
		Host.Tap(480, 600);
		WaitFor("Teaching_StepBackground");
		Engine.Wait(1.2f);
		Host.Tap(480, 300);
		WaitFor("Teaching_Aim", 1);
		Host.Drag(300, 300, 600, 400);
		WaitFor("Teaching_Enemy");
		// the marker stands 100 px left of and above the enemy; the aim follows the touch scaled to the panel
		Rect enemy = Find("Teaching_Enemy").guiTexture.pixelInset;
		// Converts panel pixels to tap coordinates. With a 480-wide panel the scale is 2, so an
		// enemy at x 300 is tapped at x 200.
		float scale = 960 / Find("Touch_Panel").guiTexture.pixelInset.width;
		Host.Tap((enemy.x + 100) / scale, (enemy.y - 100) / scale);
		// At most 10 shots are fired, stopping once the fire step is passed.
		for (int i = 0; i < 10 && Visible("Teaching_Fire"); i++) Host.Click("Button_Fire");
		WaitFor("Teaching_StepBackground", 3);
		Engine.Wait(1.2f);
		Host.Tap(480, 300);
		WaitFor("Teaching_Reload", 1);
		Host.Click("Button_Reload");
		WaitFor("Teaching_Switch", 3);
		Host.Click("Button_WeaponA");
		WaitFor("Teaching_Grenade", 1);
		Host.Click("Button_Grenade");
		WaitFor("Teaching_StepBackground", 4);
		// The teaching flag is still unset while the teaching level is running.
		Assert.Equal(0, ConstInstance.hasTeaching);
		Engine.Wait(2.2f);
		Host.Tap(480, 300);
		WaitForScene("Stage01", 3);
		Restart();
		// After a reload the teaching is saved as done, and the help count starts again at 0.
		Assert.Equal(1, ConstInstance.hasTeaching);
		Assert.Equal(0, ConstInstance.playerInfo.showHelpCnt);
	}
}
