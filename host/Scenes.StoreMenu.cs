// The store menu (StoreMain with its three sheets: the item cards, the selected item, its ammo or repair) and the
// suggest page that FENC builds show before a level.
using System.Linq;
using Paladin.Util;
using UnityEngine;

public static partial class Scenes
{
    static partial void AddStoreMenuScenes()
    {
        // Two scenes are registered: the store itself and the suggest page.
        builders.Add("StoreMenu", StoreMenuScene);
        builders.Add("SuggestPage", SuggestPageScene);
    }

    /// Left: the tabs, the selected item and its buy/equip button. Middle: the card carousel (drag up or down).
    /// Right: coins, the store button, the ammo or repair panel and Play; Back at the bottom left.
    static void StoreMenuScene()
    {
        Tex("Store_Background", 0, 0, 960, 640);
        GameObject main = Obj("StoreMain");
        Sounds(main, "Button", "Error", "BuyBullet", "Back", "Buy", "Armor");
        StoreMain store = main.AddComponent<StoreMain>();
        // Back loads the level select scene by name.
        store.backlevelName = "GameLevelSelect";
        store.backTexture = Tex("Store_Back", 20, 20, 100, 60);
        store.nextTexture = Tex("Store_Play", 770, 40, 170, 70);
        store.nextButtonText = Text("Store_PlayLevel", 855, 75, "");
        store.storeTexture = Tex("Store_Store", 770, 520, 160, 60);

        GUITexture right = Tex("Sheet_Right", 460, 130, 220, 440);
        // With no texture the sheet is invisible, and its 220 x 440 rect marks where the cards
        // are.
        right.texture = null;
        GameObject left = Obj("Sheet_Left");
        GameObject bottom = Obj("Sheet_Buttom");

        // The card scroller is given both other sheets and the main object, so it can reach the
        // panels that show what it selects.
        StoreItemSelect cards = right.gameObject.AddComponent<StoreItemSelect>();
        cards.Sheet_Left = left.transform;
        cards.Sheet_Buttom = bottom.transform;
        cards.mainGameObject = main;
        cards.board_money = Text("Store_Money", 850, 610, "");
        // Built once; Item and ItemLock share one rect, so the lock lies exactly over the card.
        cards.storeItemPrefab = Engine.BuildAsset(() =>
        {
            GameObject card = Obj("StoreItem");
            Tex("Item", 480, 300, 180, 110, card.transform).gameObject.AddComponent<AdjustGUIOnScreenScript>();
            Tex("ItemLock", 480, 300, 180, 110, card.transform).gameObject.AddComponent<AdjustGUIOnScreenScript>();
            return card;
        });

        MainItemInfo info = left.AddComponent<MainItemInfo>();
        Transform l = left.transform;
        info.Sheet_Right = right.transform;
        string[] tabs = { "Primary", "Secondary", "Grenade", "Armor" };
        // The four tabs start at x 20, 120, 220 and 320, 95 px wide, in the order Primary,
        // Secondary, Grenade, Armor.
        info.TapTextures = tabs.Select((t, i) => Tex("Tab_" + t, 20 + 100 * i, 540, 95, 60, l)).ToArray();
        // Each new badge sits at the tab's top right: 85 + 30 = 115 ends where the tab ends, at y
        // 605 just above the tab's 540..600.
        info.NewTextures = tabs.Select((t, i) => Tex("TabNew_" + t, 85 + 100 * i, 605, 30, 30, l)).ToArray();
        info.ArrowTextures = new[] { Tex("Arrow_Up", 690, 540, 40, 40, l), Tex("Arrow_Down", 690, 140, 40, 40, l) };
        info.mainItemTexture = Tex("Item_Picture", 40, 330, 360, 190, l);
        info.itemName = Text("Item_Name", 220, 310, "", l);
        // Four stat lines, 25 px apart, at y 280, 255, 230 and 205.
        info.itemArgs = Enumerable.Range(0, 4).Select(i => Text("Item_Arg" + i, 220, 280 - 25 * i, "", l)).ToArray();
        info.itemPrice = Text("Item_Price", 260, 170, "", l);
        info.iconPrice = Tex("Item_PriceIcon", 150, 155, 30, 30, l);
        info.BuyTexture = Tex("Item_Buy", 140, 90, 160, 60, l);
        // Index 0 is the Buy image and index 1 is the Equip image.
        info.buyButtonTextures = new[] { Art<Texture2D>("GUI/Item_Buy"), Art<Texture2D>("GUI/Item_Equip") };
        // It shares Item_Buy's rect, so either one stands in the place of the other.
        info.equippedTexture = Tex("Item_Equipped", 140, 90, 160, 60, l);

        SubItemInfo sub = bottom.AddComponent<SubItemInfo>();
        Transform b = bottom.transform;
        sub.Sheet_Right = right.transform;
        sub.subItemTexture = Tex("Sub_Picture", 780, 400, 140, 80, b);
        sub.subItemText1 = Text("Sub_Text1", 850, 380, "", b);
        sub.subItemText2 = Text("Sub_Text2", 850, 355, "", b);
        sub.subItemTexture2 = Tex("Sub_Label", 780, 345, 140, 40, b);
        // Only the count carries an x offset, 790; the limit and price lines are given 0.
        sub.subItemArg1 = LeftText("Sub_Count", 790, 310, b);
        sub.subItemText3 = LeftText("Sub_Limit", 0, 310, b);
        sub.subItemArg2 = LeftText("Sub_Price", 0, 260, b);
        sub.subButtonTexture = Tex("Sub_Buy", 780, 150, 140, 60, b);

        // The carousel and the ammo panel stay live under the page: its buttons keep clear of them.
        if (ConstInstance.buildLocal == Local.ko_KR)
        {
            GameObject ask = Obj("IapAskPage");
            // The page and the store are linked both ways: the page through mainScript, the store
            // through iapAskPageScript.
            IapAskPage page = ask.AddComponent<IapAskPage>();
            page.mainScript = store;
            Tex("IapAsk_Background", 230, 170, 500, 300, ask.transform);
            page.askText = Text("IapAsk_Text", 480, 410, "", ask.transform);
            page.yesTexture = Tex("IapAsk_Yes", 250, 280, 190, 70, ask.transform);
            page.noTexture = Tex("IapAsk_No", 250, 190, 190, 70, ask.transform);
            store.iapAskPageScript = page;
        }
    }

    /// A left-anchored GUIText placed by its pixelOffset (SubItemInfo lines its texts up that way).
    static GUIText LeftText(string name, float x, float y, Transform parent)
    {
        // The text gets x 0 and its x moves into the pixel offset, so with the left anchor a line
        // starts at the given x whatever its length.
        GUIText t = Text(name, 0, y, "", parent);
        t.anchor = TextAnchor.MiddleLeft;
        t.pixelOffset = new Vector2(x, 0);
        return t;
    }

    /// Up to two guns the player has not bought (primary, secondary), each with its buy button; Next plays the level.
    static void SuggestPageScene()
    {
        GameObject page = Obj("SuggestPage");
        // One sound object serves the handler and both item rows.
        AudioDynamicObject sounds = Sounds(page, "Button", "Error", "Back", "Buy", "Armor");
        SuggestItemHandler handler = page.AddComponent<SuggestItemHandler>();
        handler.viewObject = page;
        handler.playSoundScript = sounds;
        Tex("Suggest_Background", 0, 0, 960, 640, page.transform);
        handler.board_money = Text("Suggest_Money", 850, 610, "", page.transform);
        handler.storeTuxture = Tex("Suggest_Store", 770, 520, 160, 60, page.transform);
        handler.nextTexture = Tex("Suggest_Next", 770, 40, 170, 70, page.transform);
        handler.nextButtonText = Text("Suggest_NextLevel", 855, 75, "", page.transform);
        // Two rows with x 60 and 410, each 300 px wide; names and buttons are placed from x, e.g.
        // the name at x + 150, the picture's centre.
        handler.ItemGroups = Enumerable.Range(0, 2).Select(i =>
        {
            GameObject row = Obj("SuggestItem" + i, page.transform);
            Transform r = row.transform;
            float x = 60 + 350 * i;
            SuggestItemInfo item = row.AddComponent<SuggestItemInfo>();
            // Both rows are set up as weapon rows.
            item.isWeaponPage = true;
            item.playSoundScript = sounds;
            item.mainItemTexture = Tex("Suggest_Picture" + i, x, 300, 300, 160, r);
            item.itemName = Text("Suggest_Name" + i, x + 150, 270, "", r);
            item.armorTexture = Tex("Suggest_Armor" + i, x, 250, 300, 40, r);
            item.itemPrice = Text("Suggest_Price" + i, x + 170, 220, "", r);
            item.iconPrice = Tex("Suggest_PriceIcon" + i, x + 80, 205, 30, 30, r);
            item.buyButtonTexture = Tex("Suggest_Buy" + i, x + 70, 130, 160, 60, r);
            // It shares the buy button's rect, so either one stands in the place of the other.
            item.equippedTexture = Tex("Suggest_Equipped" + i, x + 70, 130, 160, 60, r);
            return row;
        }).ToArray();
    }
}
