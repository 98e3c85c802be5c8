/*
 * Drives the store scene end to end and checks its labels, stored item rows and coin total after
 * each swipe, tab click or buy. Each test sets player state on ConstInstance, opens the store
 * through OpenStore and then acts through Host clicks, drags and keys, with Engine.Wait letting
 * the scene settle. Restart reloads the game, optionally with a build flag, so tests can check
 * what survives a restart and how flagged builds differ. Item rows are read as in the asserts:
 * index 1 is 0 unowned, 1 owned, 2 equipped, and index 2 is the ammo or durability count.
 */
using UnityEngine;
using Xunit;

public class StoreMenuTests : GameTest
{
    /// As level select (or a level's result page) leaves it: the mode and level chosen, the coins earned so far.
    static void OpenStore(int money, GameMode mode = GameMode.Campaign, int level = 0, bool fromGame = false)
    {
        GoToMenu();
        ConstInstance.playerInfo.money = money;
        ConstInstance.gameMode = mode;
        ConstInstance.mainLevelSelectIndex[(int)mode] = level;
        ConstInstance.subLevelSelectIndex = 0;
        ConstInstance.openStorefromGame = fromGame;
        LevelLoadFade.FadeAndLoadLevel("StoreMenu", 0.5f);
        WaitForScene("StoreMenu");
        Engine.Wait(1);
    }

    static string Text(string name) { return Find(name).guiText.text; }
    static bool Shown(string name) { return Find(name).guiTexture.enabled; }
    /// <summary>
    /// Row of the item at `index` in store tab `type`, with tabs numbered as in the tests: 0
    /// primary, 2 grenade, 3 armour.
    /// </summary>
    static int[] Item(int type, int index) { return ConstInstance.StoreItemData[type][index]; }
    static StoreItemSelect Cards() { return Find("Sheet_Right").GetComponent<StoreItemSelect>(); }

    /// Drags the cards up by `items` cards (down when negative) and lets them settle.
    static void Swipe(float items)
    {
        Host.Drag(570, 350 - 60 * items, 570, 350 + 60 * items);
        Engine.Wait(1);
    }

    [Fact]
    public void StoreOpensOnThePrimaryTabWithTheEquippedGun()
    {
        OpenStore(0);
        Assert.Equal(0, Cards().getTabIndex());
        Assert.Equal("M4A1", Text("Item_Name"));
        Assert.True(Shown("Item_Equipped"));
        Assert.False(Shown("Item_Buy"));
        Assert.Equal("180", Text("Sub_Count"));
        Assert.Equal("0", Text("Store_Money"));
        // Level index 0 and sub-level 0 are shown one-based as "1-1".
        Assert.Equal("1-1", Text("Store_PlayLevel"));
    }

    [Fact]
    public void SwipesAndTabsMoveTheSelectionAndShowItsNameAndPrice()
    {
        OpenStore(0);
        Swipe(1);
        Assert.Equal(1, Cards().getItemSelectIndex());
        Assert.Equal("MP5", Text("Item_Name"));
        Assert.Equal("3000", Text("Item_Price"));
        Assert.True(Shown("Item_Buy"));
        // From MP5 at index 1, two cards on reaches index 3; one back lands on index 2.
        Swipe(2);
        Assert.Equal("UMP45", Text("Item_Name"));
        Swipe(-1);
        Assert.Equal("AK47", Text("Item_Name"));

        Host.Click("Tab_Secondary");
        Assert.Equal(1, Cards().getTabIndex());
        Assert.Equal("M1911", Text("Item_Name"));
        Assert.Equal("GUI/" + LevelData.ItemFullData[1][0][LevelData.ITEM_LARGE_TEXTURE], Cards().getItemTexture().name);
        Assert.Equal("GUI/" + LevelData.ItemFullData[1][0][LevelData.ITEM_SUBITEM_TEXTURE], Cards().getSubItemTexture().name);
        // Returning to a tab restores the card it was left on, so AK47 shows again rather than the
        // first gun.
        Host.Click("Tab_Primary");
        Assert.Equal("AK47", Text("Item_Name"));
    }

    [Fact]
    public void SelectionStopsAtTheFirstAndLastItemOfEachTab()
    {
        OpenStore(0);
        // Swiping past either end clamps the index rather than wrapping: three back from index 0
        // stays at 0, and six forward on armour stops at 3.
        Swipe(-3);
        Assert.Equal(0, Cards().getItemSelectIndex());
        Assert.Equal("M4A1", Text("Item_Name"));

        Host.Click("Tab_Armor");
        Assert.Equal("Kevlar Vest", Text("Item_Name"));
        Swipe(3);
        Swipe(3);
        Assert.Equal(3, Cards().getItemSelectIndex());
        Assert.Equal("EOD Suit", Text("Item_Name"));
        // The armour tab hides its count label altogether.
        Assert.False(Find("Sub_Count").guiText.enabled);
    }

    [Fact]
    public void BuyingAGunTakesItsPriceEquipsItAndKeepsItAfterARestart()
    {
        // 5000 coins minus the MP5's 3000 price leaves 2000. Buying also equips the gun, so the
        // previously equipped M4A1 drops to owned (1) and the MP5 starts with 180 rounds.
        OpenStore(5000);
        Swipe(1);
        Host.Click("Item_Buy");
        Assert.Equal(2000, ConstInstance.getPlayerMoney());
        Assert.Equal("2000", Text("Store_Money"));
        Assert.Equal(2, Item(0, 1)[1]);
        Assert.Equal(1, Item(0, 0)[1]);
        Assert.Equal(180, Item(0, 1)[2]);
        Assert.True(Shown("Item_Equipped"));
        Assert.Equal("180", Text("Sub_Count"));
        Host.Click("Store_Back");
        WaitForScene("GameLevelSelect");

        Restart();
        Assert.Equal(1, ConstInstance.getEquipmentIndex(0));
        OpenStore(ConstInstance.getPlayerMoney());
        Assert.Equal("2000", Text("Store_Money"));
        Assert.Equal("MP5", Text("Item_Name"));
        Assert.True(Shown("Item_Equipped"));

        // An owned gun still shows Item_Buy, but pressing it only re-equips, so no coins are
        // taken.
        Swipe(-1);
        Assert.True(Shown("Item_Buy"));
        Host.Click("Item_Buy");
        Assert.Equal(0, ConstInstance.getEquipmentIndex(0));
        Assert.Equal(1, Item(0, 1)[1]);
        Assert.Equal(2000, ConstInstance.getPlayerMoney());
    }

    [Fact]
    public void WithTooFewCoinsNothingIsTakenAndTheLastCoinCanBeSpent()
    {
        // One coin below the 3000 price buys nothing. This build also opens no purchase-offer
        // page.
        OpenStore(2999);
        Swipe(1);
        Host.Click("Item_Buy");
        Assert.Equal(2999, ConstInstance.getPlayerMoney());
        Assert.Equal(0, Item(0, 1)[1]);
        Assert.Equal(0, ConstInstance.getEquipmentIndex(0));
        Assert.Null(Find("IapAskPage"));

        // Exactly the price is enough, and it leaves 0 coins, shown in red. Ammo then cannot be
        // bought with nothing left.
        ConstInstance.playerInfo.money = 3000;
        Host.Click("Item_Buy");
        Assert.Equal(0, ConstInstance.getPlayerMoney());
        Assert.Equal(2, Item(0, 1)[1]);
        Assert.Equal(Color.red, Find("Store_Money").guiText.material.color);
        Host.Click("Sub_Buy");
        Assert.Equal(0, ConstInstance.getPlayerMoney());
        Assert.Equal(180, Item(0, 1)[2]);
    }

    [Fact]
    public void KoreanBuildOffersAGoldPackWhenCoinsAreShortAndItAnswersUnpaid()
    {
        // The Korean build first shows a policy page that must be accepted before the menus
        // respond.
        Restart("buildLocal=ko_KR");
        Engine.Wait(5);
        Host.Click("Policy_OK");
        OpenStore(1000);
        GameObject page = Find("IapAskPage");
        Assert.False(page.activeSelf);
        Swipe(1);
        Host.Click("Item_Buy");
        Assert.True(page.activeSelf);
        // 2000 is the shortfall, 3000 minus the 1000 held.
        Assert.Contains("2000", Text("IapAsk_Text"));
        Assert.Contains("10000", Text("IapAsk_Text"));
        // While the offer page is open, tab clicks are ignored and the tab stays 0. Once it
        // closes, the same click reaches armour (3).
        Host.Click("Tab_Armor");
        Assert.Equal(0, Cards().getTabIndex());

        // Answering yes makes a purchase that is never paid here, so the gold item stays unbought
        // and neither coins nor items change.
        Host.Click("IapAsk_Yes");
        Engine.Wait(1);
        Assert.False(page.activeSelf);
        Assert.Equal(1000, ConstInstance.getPlayerMoney());
        Assert.Equal(0, Item(0, 1)[1]);
        Assert.False(IAPData.instance.getItemStatus(IAPData.Item_Idx_Gold1));
        Host.Click("Tab_Armor");
        Assert.Equal(3, Cards().getTabIndex());

        Host.Click("Tab_Primary");
        Swipe(-1);
        // M4A1 ammo costs 200 per box, as the ammo test shows, so 150 coins is 50 short. That
        // shortfall of 50 is the number the offer text opens with.
        ConstInstance.playerInfo.money = 150;
        Host.Click("Sub_Buy");
        Assert.True(page.activeSelf);
        Assert.StartsWith("코인이 50 ", Text("IapAsk_Text"));
        // Escape closes only the offer page, staying in the store without buying ammo.
        Host.Key(KeyCode.Escape);
        Engine.Wait(1);
        Assert.False(page.activeSelf);
        Assert.Equal("StoreMenu", Application.loadedLevelName);
        Assert.Equal(180, Item(0, 0)[2]);
    }

    [Fact]
    public void AmmoAddsABoxForItsCostUpToTheLimit()
    {
        // Each box adds 60 rounds for 200 coins: 180 → 240 → 300 and 1000 → 800 → 600. At the 300
        // cap a further press charges nothing.
        OpenStore(1000);
        Host.Click("Sub_Buy");
        Assert.Equal(240, Item(0, 0)[2]);
        Assert.Equal(800, ConstInstance.getPlayerMoney());
        Assert.Equal("240", Text("Sub_Count"));
        Host.Click("Sub_Buy");
        Assert.Equal(300, Item(0, 0)[2]);
        Assert.Equal(600, ConstInstance.getPlayerMoney());
        Host.Click("Sub_Buy");
        Assert.Equal(300, Item(0, 0)[2]);
        Assert.Equal(600, ConstInstance.getPlayerMoney());

        Host.Click("Tab_Grenade");
        // With 499 coins no grenade box is bought, and the count stays at 5.
        ConstInstance.playerInfo.money = 499;
        Host.Click("Sub_Buy");
        Assert.Equal(5, Item(2, 0)[2]);
        Assert.Equal(499, ConstInstance.getPlayerMoney());
    }

    [Fact]
    public void ArmourRepairCostsWhatIsMissingAndStopsWhenWhole()
    {
        // The Kevlar vest is set to equipped with durability 40 before the store opens, so the
        // store shows a damaged vest.
        ConstInstance.StoreItemData[3][0] = new[] { 0, 2, 40 };
        ConstInstance.setEquipmentIndex(3, 0);
        OpenStore(5000);
        Host.Click("Tab_Armor");
        Assert.Equal("Kevlar Vest", Text("Item_Name"));
        // Repair is priced on the missing 60 points, 1200 coins, i.e. 20 per point. After repair
        // the price reads 0 and pressing again takes nothing.
        Assert.Equal("1200", Text("Sub_Price"));
        Host.Click("Sub_Buy");
        Assert.Equal(100, Item(3, 0)[2]);
        Assert.Equal(3800, ConstInstance.getPlayerMoney());
        Assert.Equal("0", Text("Sub_Price"));
        Host.Click("Sub_Buy");
        Assert.Equal(3800, ConstInstance.getPlayerMoney());
    }

    [Fact]
    public void PlayLoadsTheChosenLevelAndBackReturnsToLevelSelect()
    {
        // Survival is mode index 1, so level 2 loads the scene named at mainLevelName[1][2].
        OpenStore(0, GameMode.Survival, 2);
        Host.Click("Store_Play");
        WaitForScene(ConstInstance.mainLevelName[1][2]);

        Restart();
        // Setting this flag on level 0's second sub-level, together with fromGame, moves the play
        // target to 1-2. Play then stores sub-level index 1.
        ConstInstance.SubLevelData[0][0][1][0] = 1;
        OpenStore(0, fromGame: true);
        Assert.Equal("1-2", Text("Store_PlayLevel"));
        Host.Click("Store_Play");
        WaitForScene("Stage01");
        Assert.Equal(1, ConstInstance.subLevelSelectIndex);

        Restart();
        OpenStore(0);
        Host.Key(KeyCode.Escape);
        WaitForScene("GameLevelSelect");
    }

    [Fact]
    public void FencBuildSuggestsGunsBeforeTheLevelAndNextPlaysIt()
    {
        // With this flag, Play first opens a page suggesting guns for the next level before
        // loading it.
        Restart("useFENC_CTIAP=true");
        OpenStore(30000, GameMode.Campaign, 7);
        Host.Click("Store_Play");
        WaitForScene("SuggestPage");
        Engine.Wait(1);
        Assert.Equal("30000", Text("Suggest_Money"));
        // Campaign level index 7 is shown as "8-1".
        Assert.Equal("8-1", Text("Suggest_NextLevel"));
        Assert.Equal("MP7", Text("Suggest_Name1"));
        // Buying MP7 takes 25000 of 30000, leaving 5000, and equips it in slot 1.
        Host.Click("Suggest_Buy1");
        Assert.Equal(5000, ConstInstance.getPlayerMoney());
        Assert.Equal(4, ConstInstance.getEquipmentIndex(1));
        Assert.True(Shown("Suggest_Equipped1"));
        Assert.Equal("5000", Text("Suggest_Money"));

        SuggestItemInfo gun = Find("SuggestItem0").GetComponent<SuggestItemInfo>();
        // A suggested item with id 12 or more raises a purchase request instead of spending coins.
        // Unpaid, it leaves coins, ownership and its buy button as they were.
        Assert.True(gun.mainItemID >= 12);
        Host.Click("Suggest_Buy0");
        Engine.Wait(1);
        Assert.Contains(Engine.Events, e => e.StartsWith("purchase asked: "));
        Assert.Equal(5000, ConstInstance.getPlayerMoney());
        Assert.Equal(0, Item(0, gun.mainItemID)[1]);
        Assert.True(Shown("Suggest_Buy0"));

        // Next loads the suggested level, and the MP7 purchase and coin total are still there
        // after a restart.
        Host.Click("Suggest_Next");
        WaitForScene("Stage08");
        Restart();
        Assert.Equal(4, ConstInstance.getEquipmentIndex(1));
        Assert.Equal(5000, ConstInstance.getPlayerMoney());
    }

    [Fact]
    public void StoreButtonShowsOnlyWithAShopAndOpensTheGoldPacks()
    {
        OpenStore(0);
        Assert.False(Find("Store_Store").activeSelf);

        // The store button is hidden unless the build enables the product store.
        Restart("useIAPStore=true");
        OpenStore(0);
        // A different pack index is set beforehand to show that the button resets it to the first
        // gold pack.
        ConstInstance.iapDefaultIdx = IAPData.Item_Idx_Gold4;
        Host.Click("Store_Store");
        WaitForScene("ProductStore");
        Assert.Equal(IAPData.Item_Idx_Gold1, ConstInstance.iapDefaultIdx);
    }
}
