/*
 * Drives the level-select screen as a player would, then checks the scene that loads and the save
 * data it leaves. Each test reaches the screen through OpenLevelSelect, which clears any first-buy
 * offer and daily gift that would cover the carousel. Stage, SubLevel and Loaded turn carousel
 * parts, grid taps and scene checks into short calls. Restart with options switches the build to
 * FENC, IAP-store or Korean behaviour, and a Restart after a change shows what was saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
    /// <summary>
    /// Screen point at the centre of the carousel. Taps here hit the centred stage, and drags along
    /// this row move the carousel.
    /// </summary>
    const float CentreX = 480, CentreY = 306;

    /// MainMenu -> Play; closes the first-buy offer of a FENC build and the daily gift a new save gets.
    static GameLevelSelect OpenLevelSelect()
    {
        // The first-buy offer and the daily gift are closed only if they show, so the same helper
        // works in every build and on every save.
        GoToMenu();
        if (Host.Visible().Any(e => e.name == "FirstBuy_Exit")) Host.Click("FirstBuy_Exit");
        Host.Click("Button_Play");
        WaitForScene("GameLevelSelect");
        Engine.Wait(1);
        if (Find("DailyGiftPage").activeSelf) Host.Click("DailyGift_Exit");
        return Find("StageCarousel").GetComponent<GameLevelSelect>();
    }

    /// <summary>
    /// Looks up a named child, such as the texture or the status bar, of main-level button i.
    /// </summary>
    static Transform Stage(GameLevelSelect select, int i, string part) { return select.mainLevelButtons[i].transform.Find(part); }

    /// Taps sub-level i of the grid (5 a row).
    static void SubLevel(int i) { Host.Tap(135 + 184 * (i % 5), 405 - 200 * (i / 5)); }

    static bool Loaded(string scene)
    {
        // Gives the load one second, so a scene that needs longer to load reads as not loaded.
        Engine.Wait(1);
        return Application.loadedLevelName == scene;
    }

    [Fact]
    public void PlayShowsTheCampaignStagesWithOnlyTheFirstUnlockedAndTheTotalStars()
    {
        GameLevelSelect select = OpenLevelSelect();
        Assert.Equal(GameMode.Campaign, ConstInstance.gameMode);
        for (int i = 0; i < 8; i++)
        {
            // Only stage 1 uses the unlocked texture. For example, i = 2 expects
            // "GUI/btn_stage_03l", and every stage after the first also shows its status bar.
            string texture = "GUI/btn_stage_0" + (i + 1) + (i == 0 ? "" : "l");
            Assert.Equal(texture, Stage(select, i, "GameStageTexture").guiTexture.texture.name);
            Assert.Equal(i > 0, Stage(select, i, "StatusBar").guiTexture.enabled);
        }
        Assert.Equal("Bomb Squad", Find("StageName").guiText.text);
        Assert.Equal("0", Find("TotalStar").guiText.text);
    }

    [Fact]
    public void DraggingCentresAStageAndOnlyTheCentredUnlockedStageOpensItsTenSubLevels()
    {
        GameLevelSelect select = OpenLevelSelect();
        // A 284 px drag to the left centres stage 2, whose texture must then sit within 1 px of x
        // = 354. Stage 2 is still locked, so tapping it leaves the sub-levels closed.
        Host.Drag(800, CentreY, 516, CentreY);
        Engine.Wait(0.5f);
        Assert.Equal("Machine Gun Nest", Find("StageName").guiText.text);
        Assert.Equal(354, Stage(select, 1, "GameStageTexture").guiTexture.pixelInset.x, 1);
        Host.Tap(CentreX, CentreY);
        Assert.False(select.SubLevelObject.activeSelf);

        // The same drag back to the right centres stage 1 again, which is unlocked and opens the
        // grid of ten sub-levels.
        Host.Drag(200, CentreY, 484, CentreY);
        Engine.Wait(0.5f);
        Assert.Equal("Bomb Squad", Find("StageName").guiText.text);
        Host.Tap(CentreX, CentreY);
        Assert.True(select.SubLevelObject.activeSelf);
        Assert.False(select.MainLevelObject.activeSelf);
        Transform[] groups = Enumerable.Range(0, 10).Select(i => Find("subLevelGroup" + i).transform).ToArray();
        Assert.All(groups, g => Assert.True(g.gameObject.activeSelf));
        Assert.Equal(new[] { false, true, true }, groups.Take(3).Select(g => g.Find("LevelLock").guiTexture.enabled));
        Assert.Equal("10", groups[9].Find("LevelName").guiText.text);

        // Sub-level 2 is locked, so the tap keeps the scene and shows no tutorial prompt.
        SubLevel(1);
        Assert.True(Loaded("GameLevelSelect"));
        Assert.False(Find("TeachingPage").activeSelf);
    }

    [Fact]
    public void TheFirstSubLevelAsksForTheTutorialAndNoSavesTheAnswerAndGoesToTheStore()
    {
        OpenLevelSelect();
        Host.Tap(CentreX, CentreY);
        SubLevel(0);
        Assert.True(Find("TeachingPage").activeSelf);
        Host.Click("Teaching_No");
        Assert.True(Loaded("StoreMenu"));

        // The Restart shows that the No answer was saved. After that, an unlocked sub-level goes
        // straight to the store and records the chosen stage and sub-level.
        Restart();
        Assert.Equal(1, ConstInstance.hasTeaching);
        ConstInstance.SubLevelData[0][0][3][0] = 1;
        OpenLevelSelect();
        Host.Tap(CentreX, CentreY);
        SubLevel(3);
        Assert.True(Loaded("StoreMenu"));
        Assert.Equal(3, ConstInstance.subLevelSelectIndex);
        Assert.Equal(0, ConstInstance.mainLevelSelectIndex[0]);
        Assert.False(ConstInstance.openStorefromGame);
    }

    [Fact]
    public void YesOnTheTutorialPromptLoadsTheTeachingLevel()
    {
        OpenLevelSelect();
        Host.Tap(CentreX, CentreY);
        SubLevel(0);
        Host.Click("Teaching_Yes");
        Assert.True(Loaded(ConstInstance.teachingLevelName));
        // Choosing Yes loads the teaching level but leaves the tutorial unmarked. The teaching
        // level itself saves the mark once it finishes.
        Assert.Equal(0, ConstInstance.hasTeaching);
    }

    [Fact]
    public void TheSurvivalStageGoesToTheStoreAndTheMinigameStageLoadsItsSmallGame()
    {
        GameLevelSelect select = OpenLevelSelect();
        Host.Click("Tab_Survival");
        Assert.Equal(GameMode.Survival, ConstInstance.gameMode);
        // In Survival the second stage shows the lock picture on its status bar. The centred first
        // stage goes to the store at sub-level 0 instead of opening a grid.
        Assert.Equal("GUI/btn_stage_lock", Stage(select, 1, "StatusBar").guiTexture.texture.name);
        Host.Tap(CentreX, CentreY);
        Assert.True(Loaded("StoreMenu"));
        Assert.Equal(0, ConstInstance.subLevelSelectIndex);

        Restart();
        select = OpenLevelSelect();
        Host.Click("Tab_Minigame");
        // The Minigame tab hides the third stage button. Its centred first stage loads its small
        // game directly.
        Assert.False(select.mainLevelButtons[2].activeSelf);
        Assert.Equal("Conveyor Belt", Find("StageName").guiText.text);
        Host.Tap(CentreX, CentreY);
        Assert.True(Loaded("SmallGame01"));
    }

    [Fact]
    public void BackLeavesTheSubLevelsThenTheScreenAndTheStoreButtonOpensTheProductStore()
    {
        GameLevelSelect select = OpenLevelSelect();
        // The store button stays hidden unless the build is restarted with useIAPStore. With it,
        // the button records index 5 and the calling scene before loading ProductStore.
        Assert.False(Find("Button_Store").activeSelf);
        Host.Tap(CentreX, CentreY);
        Host.Click("Button_Back");
        Assert.True(select.MainLevelObject.activeSelf);
        Assert.False(select.SubLevelObject.activeSelf);
        // Back first closes the sub-level grid, and Escape then leaves the screen for MainMenu.
        Host.Key(KeyCode.Escape);
        Assert.True(Loaded("MainMenu"));

        Restart("useIAPStore=true");
        OpenLevelSelect();
        Host.Click("Button_Store");
        Assert.True(Loaded("ProductStore"));
        Assert.Equal(5, ConstInstance.iapDefaultIdx);
        Assert.Equal("GameLevelSelect", ConstInstance.beforeSceneName);
    }

    [Fact]
    public void ALockedStageInAFencBuildAsksToBuyItsUnlockAndStaysLockedUnlessPaid()
    {
        Restart("operatorChannel=FENC_CM", "useFENC_CMIAP=true");
        GameLevelSelect select = OpenLevelSelect();
        Assert.False(Find("Button_Store").activeSelf);
        Host.Drag(800, CentreY, 516, CentreY);
        Engine.Wait(0.5f);
        Host.Tap(CentreX, CentreY);
        Engine.Wait(1);
        // In a FENC build, tapping a locked stage asks the carrier for that stage's unlock item.
        // While unpaid, the stage keeps its locked texture and flag.
        Assert.Contains("purchase asked: " + IAPData.ItemCode[IAPData.Stage2ItemIndex[0][1]], Engine.Events);
        Assert.Equal(0, ConstInstance.MainLevelData[0][1]);
        Assert.Equal("GUI/btn_stage_02l", Stage(select, 1, "GameStageTexture").guiTexture.texture.name);
        Assert.False(select.SubLevelObject.activeSelf);

        // Once the purchase is answered as paid, the same tap unlocks the stage, switches it to
        // the unlocked texture and hides its status bar.
        BillingAnswer.paid = true;
        Host.Tap(CentreX, CentreY);
        Engine.Wait(1);
        Assert.Equal(1, ConstInstance.MainLevelData[0][1]);
        Assert.Equal("GUI/btn_stage_02", Stage(select, 1, "GameStageTexture").guiTexture.texture.name);
        Assert.False(Stage(select, 1, "StatusBar").guiTexture.enabled);
    }

    [Fact]
    public void TheDailyGiftShowsOnceADayAndABoxCreditsCoinsThatAreSaved()
    {
        GoToMenu();
        int money = ConstInstance.getPlayerMoney();
        Host.Click("Button_Play");
        WaitForScene("GameLevelSelect");
        Engine.Wait(1);
        Assert.True(Find("DailyGift_Boxes").activeInHierarchy);
        Host.Click("DailyGift_Box2");
        int kind = Find("DailyGiftPage").GetComponent<DailyGiftPage>().giftKind;
        Assert.Equal("GUI/DailyGift_" + kind, Find("DailyGift_Prize").guiTexture.texture.name);
        // The prize is read from this table by gift kind. For example, kind 2 credits 2500 coins
        // on top of the balance taken before Play.
        int prize = new[] { 500, 1000, 2500, 5000, 10000, 20000 }[kind];
        Assert.Equal(money + prize, ConstInstance.getPlayerMoney());
        Engine.Wait(1);
        Host.Tap(100, 600);
        Assert.False(Find("DailyGiftPage").activeSelf);
        Host.Click("Button_Back");
        Assert.True(Loaded("MainMenu"));
        Engine.Wait(2);
        Host.Click("Button_Play");
        Assert.True(Loaded("GameLevelSelect"));
        // A second visit in the same run shows no gift, and after a Restart the box row stays
        // hidden.
        Assert.False(Find("DailyGiftPage").activeSelf);

        Restart();
        Assert.Equal(money + prize, ConstInstance.getPlayerMoney());
        OpenLevelSelect();
        Assert.DoesNotContain(Engine.AllObjects(), g => g.name == "DailyGift_Boxes" && g.activeInHierarchy);

        // Overwriting the saved DailyGift entry and writing the save brings the gift page back on
        // the next run. Closing it with Exit leaves the coins unchanged, and the run after that
        // shows no gift.
        PreviewLabs.PlayerPrefs.SetString("DailyGift", "20000101");
        ConstInstance.writeFile();
        Restart();
        GoToMenu();
        Host.Click("Button_Play");
        Assert.True(Loaded("GameLevelSelect"));
        Host.Click("DailyGift_Exit");
        Assert.False(Find("DailyGiftPage").activeSelf);
        Assert.Equal(money + prize, ConstInstance.getPlayerMoney());

        Restart();
        GoToMenu();
        Host.Click("Button_Play");
        Assert.True(Loaded("GameLevelSelect"));
        Assert.False(Find("DailyGiftPage").activeSelf);
    }

    [Fact]
    public void AKoreanDailyGiftCanGiveAGunThatIsEquippedAndSaved()
    {
        Restart("buildLocal=ko_KR");
        // The Korean build shows a policy page that must be accepted before the menu.
        Engine.Wait(5);
        Host.Click("Policy_OK");
        GoToMenu();
        Host.Click("Button_Play");
        WaitForScene("GameLevelSelect");
        Engine.Wait(1);
        // The seed is picked so the first draw falls in 981..994. The test then expects Box1 to
        // give kind 5, the gun gift.
        Random.InitState(SeedFor(981, 994));
        Host.Click("DailyGift_Box1");
        Assert.Equal(5, Find("DailyGiftPage").GetComponent<DailyGiftPage>().giftKind);
        int[] gun = ConstInstance.GiftIdxZombie;

        Restart("buildLocal=ko_KR");
        // After a Restart, the saved gun is equipped with its sub-item count at the limit, becomes
        // the type's equipment index, and item 0 of that type is unequipped.
        Assert.Equal((int)eEquipmentType.EQUIPED, ConstInstance.StoreItemData[gun[0]][gun[1]][1]);
        Assert.Equal(int.Parse(LevelData.ItemFullData[gun[0]][gun[1]][LevelData.ITEM_SUBITEM_LIMIT]), ConstInstance.StoreItemData[gun[0]][gun[1]][2]);
        Assert.Equal(gun[1], ConstInstance.getEquipmentIndex(gun[0]));
        Assert.Equal((int)eEquipmentType.UNEQUIPED, ConstInstance.StoreItemData[gun[0]][0][1]);
    }

    /// A seed whose first draw out of 1000 (counted from 1) falls in [low, high].
    static int SeedFor(int low, int high)
    {
        // Tries seeds 0, 1, 2, … and returns the first whose draw, shifted to 1..1000, is in
        // range. For example, the range 981..994 matches 14 of the 1000 values.
        int seed = 0;
        while (true)
        {
            int draw = new System.Random(seed).Next(0, 1000) + 1;
            if (draw >= low && draw <= high) return seed;
            seed++;
        }
    }

    [Fact]
    public void StarsNeverGoDownTheTotalAddsEveryModeAndTwelveStarsUnlockStageTwo()
    {
        for (int sub = 0; sub < 4; sub++)
        {
            ConstInstance.subLevelSelectIndex = sub;
            // A later score of 0 returns 1 star, but the stars already won stay, as the total
            // below shows.
            Assert.Equal(3, ConstInstance.updateEvaluateLevel(16000));
            Assert.Equal(1, ConstInstance.updateEvaluateLevel(0));
            ConstInstance.updateLevelProgress();
        }
        ConstInstance.gameMode = GameMode.Survival;
        ConstInstance.subLevelSelectIndex = 0;
        Assert.Equal(2, ConstInstance.updateEvaluateLevel(10));
        ConstInstance.writeFile();

        Restart();
        // Four campaign sub-levels at 3 stars each make 12, and the Survival score of 10 adds 2,
        // for 14. The 12 campaign stars unlock stage 2, while stage 3 stays locked.
        Assert.Equal(14, ConstInstance.CheckTotalStar());
        Assert.Equal(1, ConstInstance.MainLevelData[0][1]);
        Assert.Equal(0, ConstInstance.MainLevelData[0][2]);
        GameLevelSelect select = OpenLevelSelect();
        Assert.Equal("14", Find("TotalStar").guiText.text);
        Assert.Equal("GUI/btn_stage_02", Stage(select, 1, "GameStageTexture").guiTexture.texture.name);
        Host.Tap(CentreX, CentreY);
        Transform first = Find("subLevelGroup0").transform, fifth = Find("subLevelGroup4").transform;
        Assert.True(first.Find("LevelStar3").guiTexture.enabled);
        // Sub-level 5 is unlocked by clearing sub-level 4 but has earned no stars yet.
        Assert.False(fifth.Find("LevelLock").guiTexture.enabled);
        Assert.False(fifth.Find("LevelStar1").guiTexture.enabled);
    }
}
