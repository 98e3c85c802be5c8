/*
 * Exercises in-app buying against fake billing answers. BillingAnswer.paid makes a request
 * succeed, BillingAnswer.silent leaves it unanswered, and each request logs a "purchase asked"
 * event. Tests restart with store and carrier flags and open the product store, the remove-ads
 * dialog or the carrier first-buy pack. They check coins, item status, button states and menu
 * pause, then restart to see that paid results were saved. OpenProductStore and Buy hold the
 * shared steps: the scene change plus a frame, and a click plus half a second for the answer.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
    static void OpenProductStore()
    {
        GoToMenu();
        Host.Click("Button_MoreCash");
        WaitForScene("ProductStore");
        Engine.Frames(1);
    }

    static void Buy(string item)
    {
        Host.Click(item);
        Engine.Wait(0.5f);
    }

    [Fact]
    public void MoreCashOpensTheStoreOnGold1AndAnUnpaidPurchaseAddsNothing()
    {
        Restart("useIAPStore=true", "useAndroidIAB=true");
        int money = ConstInstance.getPlayerMoney();
        OpenProductStore();
        // Gold1 is the highlighted product on arrival: its colour-cycling component is on and
        // gold2's is off.
        Assert.True(Find("item_gold1").GetComponent<ColorAutoChange>().enabled);
        Assert.False(Find("item_gold2").GetComponent<ColorAutoChange>().enabled);
        Buy("item_gold1");
        Assert.Contains("purchase asked: item_gold1", Engine.Events);
        // With no paid answer the request is logged, but coins and the item status stay unchanged.
        Assert.Equal(money, ConstInstance.getPlayerMoney());
        Assert.Equal(0, ConstInstance.itemStatus[IAPData.Item_Idx_Gold1]);
        Host.Click("ProductStore_Back");
        WaitForScene("MainMenu");
        // Leaving the store must not leave a "Purchase" GUI label drawn.
        Assert.DoesNotContain(GUI.Drawn, d => d.text == "Purchase");
    }

    [Fact]
    public void PaidPurchasesGiveTheirCoinsAndItemsForGoodAndAnOwnedItemIsNotSoldAgain()
    {
        Restart("useIAPStore=true", "useAndroidIAB=true");
        int money = ConstInstance.getPlayerMoney();
        OpenProductStore();
        BillingAnswer.paid = true;
        Buy("item_gold1");
        // A paid gold1 adds iapAddMoneyList[0] coins, and the store's money label shows the new
        // total at once.
        Assert.Equal(money + IAPData.iapAddMoneyList[0], ConstInstance.getPlayerMoney());
        Assert.Equal("" + (money + IAPData.iapAddMoneyList[0]), Find("ProductStore_Money").guiText.text);
        Buy("item_freebullets");
        Assert.True(Find("item_freebullets_Have").guiTexture.enabled);
        // Buying the owned free-bullets item again logs no event, so billing is not asked a second
        // time.
        int asked = Engine.Events.Count;
        Buy("item_freebullets");
        Assert.Equal(asked, Engine.Events.Count);

        // Coins and the free-bullet flag survive the restart, and the owned mark is back when the
        // store reopens.
        Restart("useIAPStore=true", "useAndroidIAB=true");
        Assert.Equal(money + IAPData.iapAddMoneyList[0], ConstInstance.getPlayerMoney());
        Assert.True(ConstInstance.playerInfo.freeBullet);
        OpenProductStore();
        Assert.True(Find("item_freebullets_Have").guiTexture.enabled);
    }

    [Fact]
    public void RemoveAdsDialogWaitsWhenUnpaidAndOncePaidRemovesTheButtonForGood()
    {
        Restart("useAndroidIAB=true");
        GoToMenu();
        MainMenuHandler menu = Find("MainMenuButton").GetComponent<MainMenuHandler>();
        Host.Click("Button_RemoveAD");
        // Unpaid, the dialog stays with its buy button and the menu stays paused. Once paid, the
        // dialog object is gone, the menu button is hidden and the pause is lifted. The button
        // stays hidden after a restart.
        Host.Click("RemoveAds_Buy");
        Assert.Contains("purchase asked: item_removeads", Engine.Events);
        Engine.Wait(1);
        Assert.True(Find("RemoveAds_Buy").guiTexture.enabled);
        Assert.True(menu.getPause());
        Assert.Equal(0, ConstInstance.itemStatus[IAPData.Item_Idx_RemoveAds]);

        BillingAnswer.paid = true;
        Host.Click("RemoveAds_Buy");
        Engine.Wait(1);
        Assert.Null(Find("RemoveAds_Buy"));
        Assert.False(Find("Button_RemoveAD").activeSelf);
        Assert.False(menu.getPause());

        Restart("useAndroidIAB=true");
        GoToMenu();
        Assert.False(Find("Button_RemoveAD").activeSelf);
    }

    [Theory]
    [InlineData("FENC_CM", "CMBillingAndroidManager")]
    [InlineData("FENC_MM", "MMBillingAndroidManager")]
    [InlineData("FENC_CT", "CTBillingAndroidManager")]
    public void CarrierBuildShowsTheFirstBuyPackWhichBuysThroughItsOwnManager(string channel, string manager)
    {
        Restart("operatorChannel=" + channel, "use" + channel + "IAP=true");
        GoToMenu();
        MainMenuHandler menu = Find("MainMenuButton").GetComponent<MainMenuHandler>();
        // The carrier build opens the first-buy pack over the menu and pauses it. Its Get button
        // asks for gold4, worth iapAddMoneyList[3] coins.
        Assert.True(Find("FirstBuyView").activeSelf);
        Assert.True(menu.getPause());
        int money = ConstInstance.getPlayerMoney();
        Host.Click("FirstBuy_Get");
        Engine.Wait(1);
        Assert.Contains("purchase asked: item_gold4", Engine.Events);
        Assert.Equal(money, ConstInstance.getPlayerMoney());
        Assert.True(Find("FirstBuyView").activeSelf);

        BillingAnswer.paid = true;
        Host.Click("FirstBuy_Get");
        Engine.Wait(1);
        Assert.Equal(money + IAPData.iapAddMoneyList[3], ConstInstance.getPlayerMoney());
        Assert.False(Find("FirstBuyView").activeSelf);
        Assert.False(menu.getPause());
        // Of these seven billing objects, only the channel's own manager may exist in the scene.
        string[] plugins = { "CMBillingAndroidManager", "MMBillingAndroidManager", "CTBillingAndroidManager", "MyGoogleIABEventListener", "TStoreIAP", "LGIAP", "KTIAP" };
        Assert.Equal(new[] { manager }, plugins.Where(p => Find(p) != null));
    }

    [Fact]
    public void KoreanStoreTestPageButtonsCallTheTStore()
    {
        Restart("operatorChannel=TStore", "useTStoreIAP=true");
        GoToMenu();
        // Taps at these two points on the store test page first ask for the product code, then
        // draw its auth label reading not bought.
        Host.Tap(110, 570);
        Assert.Contains("purchase asked: 0901205100", Engine.Events);
        Host.Tap(110, 520);
        Assert.Contains(GUI.Drawn, d => d.kind == "label" && d.text == "Item Auth 0901205100: not bought");
    }

    [Fact]
    public void APurchaseThatTimesOutIsNotPaidEvenAfterAPaidOne()
    {
        Restart("operatorChannel=FENC_CT", "useFENC_CTIAP=true", "useIAPStore=true");
        GoToMenu();
        // The first-buy pack is closed first, so the menu can take the MoreCash click.
        Host.Click("FirstBuy_Exit");
        int money = ConstInstance.getPlayerMoney();
        Host.Click("Button_MoreCash");
        WaitForScene("ProductStore");
        Engine.Frames(1);
        BillingAnswer.paid = true;
        Buy("item_gold1");
        Assert.Equal(money + IAPData.iapAddMoneyList[0], ConstInstance.getPlayerMoney());

        // Silent leaves the request unanswered even though paid is still set. After 310 s with no
        // answer, the coins are unchanged and the gold1 button is enabled.
        BillingAnswer.silent = true;
        Buy("item_gold1");
        Engine.Wait(310);
        Assert.Equal(money + IAPData.iapAddMoneyList[0], ConstInstance.getPlayerMoney());
        Assert.True(Find("item_gold1").guiTexture.enabled);
    }
}
