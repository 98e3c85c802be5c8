// The level select scene: mode tabs, the stage carousel, the sub-level grid (Prefab/SubLevelGroup), back, store,
// the daily gift and the tutorial prompt.
using System.Linq;
using Paladin.Util;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The scene builder is keyed by its scene name, and the sub-level button is registered as a
    /// Resources path built on demand by SubLevelGroup.
    /// </summary>
    static partial void AddLevelSelectScenes()
    {
        builders.Add("GameLevelSelect", GameLevelSelectScene);
        Resources.Register("Prefab/SubLevelGroup", SubLevelGroup);
    }

    /// A sub-level button as laid out for the first one; GameLevelSelect moves each copy to its place in the grid
    /// (5 a row, 184 px apart, rows 200 px apart).
    static GameObject SubLevelGroup()
    {
        GameObject group = Obj("SubLevelGroup");
        // The lock (95..175) and the name (x 135) sit centred on the 150 px frame, whose centre is
        // 60 + 75 = 135.
        Tex("LevelFrame", 60, 330, 150, 150, group.transform);
        Tex("LevelLock", 95, 370, 80, 80, group.transform);
        for (int i = 1; i <= 3; i++)
            Tex("LevelStar" + i, 25 + 45 * i, 340, 40, 40, group.transform);
        Text("LevelName", 135, 430, "", group.transform);
        return group;
    }

    static void GameLevelSelectScene()
    {
        GameObject camera = Obj("Main Camera");
        // The tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Tex("LevelSelect_Background", 0, 0, 960, 640);

        // The carousel's touch area.
        GUITexture carousel = Tex("StageCarousel", 0, 170, 960, 272);
        // Disabled so it draws nothing; its rect and its object serve only as the carousel's area,
        // which carries the sounds and GameLevelSelect.
        carousel.enabled = false;
        GameObject root = carousel.gameObject;
        Sounds(root, "Button", "Back");
        GameLevelSelect select = root.AddComponent<GameLevelSelect>();

        select.MainLevelObject = Obj("MainLevel");
        Transform main = select.MainLevelObject.transform;
        select.tabTextures = new[] { Tex("Tab_Campaign", 190, 560, 180, 60, main), Tex("Tab_Survival", 390, 560, 180, 60, main), Tex("Tab_Minigame", 590, 560, 180, 60, main) };
        // One on/off pair per tab in tab order: Campaign on 0, off 1, Survival on 2, off 3,
        // Minigame on 4, off 5.
        select.tabImages = new[] { "Campaign", "Survival", "Minigame" }
            .SelectMany(t => new[] { Art<Texture2D>("GUI/tab_" + t + "_on"), Art<Texture2D>("GUI/tab_" + t + "_off") }).ToArray();

        // Every stage is laid out in the centre; GameLevelSelect spreads them 284 px apart.
        select.mainLevelButtons = Enumerable.Range(1, 8).Select(i =>
        {
            GameObject stage = Obj("Stage" + i, main);
            // Centred like the carousel: 354 + 252 / 2 = 480, half of the 960 px screen; StarNum's
            // 400..560 shares that centre.
            Tex("GameStageTexture", 354, 180, 252, 252, stage.transform).gameObject.AddComponent<AdjustGUIOnScreenScript>();
            Tex("StatusBar", 354, 180, 252, 50, stage.transform).gameObject.AddComponent<AdjustGUIOnScreenScript>();
            Tex("StarNum", 400, 190, 160, 30, stage.transform).gameObject.AddComponent<AdjustGUIOnScreenScript>();
            return stage;
        }).ToArray();

        select.stageName = Text("StageName", 480, 480, "", main);
        // Each shadow sits 2 px right of and 2 px below its text.
        select.stageNameShadow = Text("StageNameShadow", 482, 478, "", main);
        select.stageNameTexture = Tex("StageNameTexture", 330, 460, 300, 40, main);
        select.stageDescription = Text("StageDescription", 480, 130, "", main);
        select.stageDescriptionShadow = Text("StageDescriptionShadow", 482, 128, "", main);
        select.stageDescriptionTexture = Tex("StageDescriptionTexture", 180, 100, 600, 60, main);

        select.SubLevelObject = Obj("SubLevel");
        select.totalStar = Text("TotalStar", 900, 600, "");
        select.backTexture = Tex("Button_Back", 20, 20, 120, 70);
        select.storeTexture = Tex("Button_Store", 820, 20, 120, 70);
        select.storeBannerTexture = Tex("Button_StoreBanner", 300, 20, 360, 70);

        // The field gets the DailyGiftPage that the callback added, read back from the object Page
        // returns.
        select.dailyGiftPage = Page("DailyGiftPage", page =>
        {
            DailyGiftPage gift = page.AddComponent<DailyGiftPage>();
            gift.mainScript = select;
            Tex("DailyGift_Background", 180, 120, 600, 400, page.transform);
            gift.exitTexture = Tex("DailyGift_Exit", 700, 440, 60, 60, page.transform);
            gift.startGameObject = Obj("DailyGift_Boxes", page.transform);
            // The three boxes sit 180 px apart, at x 230, 410 and 590.
            gift.gift1Texture = Tex("DailyGift_Box1", 230, 200, 140, 140, gift.startGameObject.transform);
            gift.gift2Texture = Tex("DailyGift_Box2", 410, 200, 140, 140, gift.startGameObject.transform);
            gift.gift3Texture = Tex("DailyGift_Box3", 590, 200, 140, 140, gift.startGameObject.transform);
            gift.openGameObject = Obj("DailyGift_Opened", page.transform);
            gift.getGiftWordTexture = Tex("DailyGift_Prize", 330, 220, 300, 100, gift.openGameObject.transform);
            // Eight prize images, GUI/DailyGift_0 to GUI/DailyGift_7, in index order.
            gift.dailyGiftTexture = Enumerable.Range(0, 8).Select(i => Art<Texture2D>("GUI/DailyGift_" + i)).ToArray();
        }).GetComponent<DailyGiftPage>();

        select.teachingPage = Page("TeachingPage", page =>
        {
            TeachingPage teaching = page.AddComponent<TeachingPage>();
            Tex("Teaching_Background", 230, 170, 500, 300, page.transform);
            // Index 0 is No and index 1 is Yes.
            teaching.buttonTextures = new[] { Tex("Teaching_No", 280, 190, 180, 70, page.transform), Tex("Teaching_Yes", 500, 190, 180, 70, page.transform) };
        }).GetComponent<TeachingPage>();
    }
}
