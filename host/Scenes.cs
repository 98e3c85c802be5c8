// What each scene holds: the objects, names, tags and components that the game's scripts look up, and the
// fields a scene file would set. Art is a blank placeholder named by its path.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// One builder per scene; the Scenes.*.cs files add the scenes and prefabs of their parts of the game.
public static partial class Scenes
{
    /// <summary>
    /// Keys are the scene names that Install publishes, and a name not found here makes
    /// SceneBuilder return false. Because this is a collection initializer, a duplicate key would
    /// throw the first time the class is used.
    /// </summary>
    static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
    {
        { "Logo", LogoScene },
        { "Main", MainScene },
        { "MainMenu", MainMenuScene },
        { "MainMenuButton", MainMenuButtonScene },
        { "MainMenuHelp", MainMenuHelpScene },
    };

    /// <summary>
    /// A partial method with no implementing declaration is removed together with every call to it,
    /// so each of these calls does nothing unless another part of the class declares a body for it.
    /// </summary>
    static partial void AddPurchaseScenes();
    static partial void AddLevelSelectScenes();
    static partial void AddStoreMenuScenes();
    static partial void AddLevelScenes();
    static partial void AddSmallGameScenes();
    static partial void AddServerScenes();
    /// The Main scene's kept objects of the other parts: billing plugins, the game server client.
    static partial void AddMainScenePurchaseObjects();
    static partial void AddMainSceneServerObjects();
    static partial void AddMainScenePlatformObjects();
    static partial void AddMainMenuPlatformObjects();
    /// The main menu's pages of the other parts.
    static partial void AddMainMenuPages(MainMenuHandler handler);

    /// <summary>
    /// Guards against running the parts' Add*Scenes methods twice when Install is called again;
    /// SceneNames and SceneBuilder are still reassigned on every call.
    /// </summary>
    static bool partsAdded;

    public static void Install()
    {
        if (!partsAdded)
        {
            partsAdded = true;
            AddPurchaseScenes();
            AddLevelSelectScenes();
            AddStoreMenuScenes();
            AddLevelScenes();
            AddSmallGameScenes();
            AddServerScenes();
        }
        // ToList copies the keys as they are now, so a scene added to builders later is missing
        // from SceneNames until Install runs again.
        Engine.SceneNames = builders.Keys.ToList();
        // Returns false for an unknown name without building anything. For a known name it runs
        // the builder, which creates that scene's objects.
        Engine.SceneBuilder = name =>
        {
            if (!builders.TryGetValue(name, out Action build)) return false;
            build();
            return true;
        };
    }

    // ---- helpers ----
    static GameObject Obj(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        // Left without a parent, the object stays at the scene root.
        if (parent != null) g.transform.parent = parent;
        return g;
    }

    static T Art<T>(string path) where T : UnityEngine.Object
    {
        // Resources.Load returns null when there is no asset at the path, so a missing picture
        // leaves a null texture or clip rather than throwing.
        return Resources.Load<T>(path);
    }

    /// A GUITexture at a screen rect in pixels (origin bottom-left); its scale is (0, 0, 1), so the rect alone sizes it.
    static GUITexture Tex(string name, float x, float y, float w, float h, Transform parent = null)
    {
        GUITexture t = Obj(name, parent).AddComponent<GUITexture>();
        t.transform.position = Vector3.zero;
        t.transform.localScale = new Vector3(0, 0, 1);
        // For example, Tex("Logo", 0, 0, 960, 640) covers the 960x640 screen from its bottom-left
        // corner. The object's name is also its art path, GUI/Logo.
        t.pixelInset = new Rect(x, y, w, h);
        t.texture = Art<Texture2D>("GUI/" + name);
        return t;
    }

    /// A button sound source with the given clips (Resources "Sound/<name>").
    static AudioDynamicObject Sounds(GameObject g, params string[] clips)
    {
        AudioDynamicObject sounds = g.AddComponent<AudioDynamicObject>();
        // Clips keep the order of the arguments: Sounds(menu, "Button", "Back") gives Clips[0]
        // from Sound/Button and Clips[1] from Sound/Back.
        sounds.Clips = clips.Select(c => Art<AudioClip>("Sound/" + c)).ToArray();
        return sounds;
    }

    /// A page object, built hidden (its scripts wake when it is first shown).
    static GameObject Page(string name, Action<GameObject> build)
    {
        GameObject page = Obj(name);
        // build runs while the page is still active. Every child it parents under page is then
        // hidden along with it by SetActiveRecursively(false).
        build(page);
        page.SetActiveRecursively(false);
        return page;
    }

    /// A GUIText anchored at a screen point in pixels.
    static GUIText Text(string name, float x, float y, string text, Transform parent = null)
    {
        GUIText t = Obj(name, parent).AddComponent<GUIText>();
        // GUIText positions are fractions of the screen, so the pixel point is divided by 960x640:
        // (480, 120) becomes (0.5, 0.1875).
        t.transform.position = new Vector3(x / 960f, y / 640f, 0);
        t.anchor = TextAnchor.MiddleCenter;
        t.text = text;
        return t;
    }

    // ---- scenes ----
    static void LogoScene()
    {
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The ko_KR build gets the logo-and-policy screen, with two logo pictures, and returns
        // early. Every other build gets DisplayLogo with three pictures. Both branches name the
        // full-screen texture "Logo".
        if (ConstInstance.buildLocal == Local.ko_KR)
        {
            DisplayLogoAndPolicy policy = Tex("Logo", 0, 0, 960, 640).gameObject.AddComponent<DisplayLogoAndPolicy>();
            // Range(0, 2) loads Logo/logo_0 and Logo/logo_1.
            policy.ImageGroup_3rdParty = Enumerable.Range(0, 2).Select(i => Art<Texture2D>("Logo/logo_" + i)).ToArray();
            policy.Image_Paladin = Tex("Logo_Paladin", 0, 0, 960, 640);
            policy.BG_Policy = Tex("Policy_Background", 0, 0, 960, 640);
            policy.policyGUISkin = Art<GUISkin>("GUISkin/skin_gamepolicy");
            policy.gui_policy_bg = Tex("Policy_Frame", 60, 40, 840, 560);
            policy.gui_policy_textfield = Tex("Policy_Text", 100, 160, 760, 400);
            policy.gui_policy_ok = Tex("Policy_OK", 200, 60, 240, 80);
            policy.gui_policy_cancel = Tex("Policy_Cancel", 520, 60, 240, 80);
            return;
        }
        DisplayLogo logo = Tex("Logo", 0, 0, 960, 640).gameObject.AddComponent<DisplayLogo>();
        logo.ImageGroup = Enumerable.Range(0, 3).Select(i => Art<Texture2D>("Logo/logo_" + i)).ToArray();
    }

    static void MainScene()
    {
        GameObject loading = Obj("LoadingObject");
        loading.AddComponent<KeepGameObject>();
        LoadingHandler handler = loading.AddComponent<LoadingHandler>();
        loading.AddComponent<LevelLoadFade>();
        // The loading textures and tip text are children of LoadingObject, so they share that
        // object's life.
        handler.gui_loading = Tex("Loading_Background", 0, 0, 960, 640, loading.transform);
        handler.gui_loading.gameObject.AddComponent<Paladin.Util.AdjustGUIOnScreenScript>();
        handler.gui_loading2 = Tex("Loading_Icon", 780, 20, 160, 60, loading.transform);
        handler.gui_tip = Text("Loading_Tip", 480, 120, "", loading.transform);
        handler.gui_tip2 = Tex("Loading_TipTexture", 180, 90, 600, 60, loading.transform);

        // ConstInstance receives the loading object built above. LoadMainMenu is added last, after
        // every kept object of the other parts has been created.
        Obj("ConstInstance").AddComponent<ConstInstance>().loadingObject = loading;
        AddMainScenePurchaseObjects();
        AddMainSceneServerObjects();
        AddMainScenePlatformObjects();
        Obj("LoadMainMenu").AddComponent<LoadMainMenu>();
    }

    static void MainMenuScene()
    {
        Tex("MainMenu_Background", 0, 0, 960, 640);
        Tex("MainMenu_Title", 180, 400, 600, 200);

        MusicObject music = Obj("MainMenu_Music").AddComponent<MusicObject>();
        music.Clips = new[] { Art<AudioClip>("Sound/MainMenu") };
        music.Loop = true;
        // The loop clip does not start by itself. LoadMainButtonScene gets a reference to this
        // script below.
        music.playOnAwake = false;

        Obj("LoadMainButtonScene").AddComponent<LoadMainButtonScene>().musicScript = music;

        Tex("GameRatings_KR", 0, 0, 960, 640).gameObject.AddComponent<GameRatings_KR>();
        AddMainMenuPlatformObjects();
    }

    static void MainMenuButtonScene()
    {
        GameObject menu = Obj("MainMenuButton");
        Sounds(menu, "Button", "Back");
        MainMenuHandler handler = menu.AddComponent<MainMenuHandler>();
        // Each button is stored at its MMH_UI index. Any MMH_UI member not assigned here stays
        // null in buttonTextures. About is kept in its own field instead.
        handler.buttonTextures[(int)MMH_UI.Play] = Tex("Button_Play", 380, 340, 200, 80);
        handler.buttonTextures[(int)MMH_UI.Option] = Tex("Button_Option", 380, 250, 200, 80);
        handler.buttonTextures[(int)MMH_UI.HelpPage] = Tex("Button_Help", 380, 160, 200, 80);
        handler.buttonTextures[(int)MMH_UI.Link] = Tex("Button_Link", 380, 70, 200, 80);
        handler.buttonTextures[(int)MMH_UI.GameCenter] = Tex("Button_GameCenter", 40, 40, 100, 100);
        handler.aboutButtonTexture = Tex("Button_About", 160, 40, 100, 100);
        handler.buttonTextures[(int)MMH_UI.RemoveAD] = Tex("Button_RemoveAD", 660, 40, 100, 100);
        handler.buttonTextures[(int)MMH_UI.MoreCash] = Tex("Button_MoreCash", 780, 500, 140, 100);
        handler.buttonTextures[(int)MMH_UI.Quit] = Tex("Button_Quit", 820, 40, 100, 100);

        LoadingEffect effect = Tex("MainMenu_TouchToStart", 330, 60, 300, 50).gameObject.AddComponent<LoadingEffect>();
        effect.pMainScript = handler;
        // Where drops the null slots left by unassigned MMH_UI members, and Append puts the About
        // button last.
        effect.buttonObject = handler.buttonTextures.Where(t => t != null).Append(handler.aboutButtonTexture).ToArray();

        // The lambda adds the handler to the page, and GetComponent fetches it back from the page
        // once Page has hidden it.
        handler.aboutPage = Page("AboutPage", page =>
        {
            GameAboutHandler about = page.AddComponent<GameAboutHandler>();
            about.gameBG = Tex("About_Background", 180, 120, 600, 400, page.transform);
            about.buttonTextures = new[] { Tex("About_Close", 700, 440, 60, 60, page.transform) };
        }).GetComponent<GameAboutHandler>();

        handler.gameCenterPage = Page("GameCenterPage", page =>
        {
            GameCenterHandler center = page.AddComponent<GameCenterHandler>();
            center.gameCenterBG = Tex("GameCenter_Background", 180, 120, 600, 400, page.transform);
            center.buttonTextures = new[]
            {
                Tex("GameCenter_Close", 700, 440, 60, 60, page.transform),
                Tex("GameCenter_Leaderboards", 280, 240, 180, 80, page.transform),
                Tex("GameCenter_Achievements", 500, 240, 180, 80, page.transform),
            };
        }).GetComponent<GameCenterHandler>();

        // The rating page is not stored on the main menu handler. It is built before LinkPage so
        // that the links handler can be given it.
        GameObject rating = Page("RatingPage", page =>
        {
            GameRatingHandler popup = page.AddComponent<GameRatingHandler>();
            popup.bgGUI = Tex("Rating_Background", 230, 170, 500, 300, page.transform);
            popup.ratingRewardBG = Art<Texture2D>("GUI/Rating_RewardBackground");
            popup.buttonTextures = new[] { Tex("Rating_Cancel", 280, 190, 180, 70, page.transform), Tex("Rating_OK", 500, 190, 180, 70, page.transform) };
        });

        // GameWebHandler reads a child named "<x>_<n>" as the link webURL[n-1]; its other children have no "_".
        handler.webPage = Page("LinkPage", page =>
        {
            GameWebHandler links = page.AddComponent<GameWebHandler>();
            links.gameRatingObject = rating;
            links.gameBG = Tex("LinkBackground", 180, 120, 600, 400, page.transform);
            // Close is element 0, followed by Link_1 to Link_4 at x = 100 + 150·i, which gives
            // 250, 400, 550 and 700. By the comment above, Link_1 maps to webURL[0].
            links.buttonTextures = new[] { Tex("LinkClose", 700, 440, 60, 60, page.transform) }
                .Concat(Enumerable.Range(1, 4).Select(i => Tex("Link_" + i, 100 + 150 * i, 250, 130, 80, page.transform))).ToArray();
        }).GetComponent<GameWebHandler>();

        handler.optionPage = Page("OptionPage", OptionPage).GetComponent<GameOptionHandler>();

        // This page is not built with Page and is not deactivated here. The lambda returns its
        // root to Engine.BuildAsset, and the result is kept as a prefab.
        handler.removeAdsPagePrefab = Engine.BuildAsset(() =>
        {
            GameObject page = Obj("RemoveAdsPage");
            IAPHandler dialog = page.AddComponent<IAPHandler>();
            // The background is only a child of the page. No field holds it.
            Tex("RemoveAds_Background", 230, 170, 500, 300, page.transform);
            dialog.buttonTextures = new[] { Tex("RemoveAds_Cancel", 280, 190, 180, 70, page.transform), Tex("RemoveAds_Buy", 500, 190, 180, 70, page.transform) };
            dialog.loadingTexture = Tex("RemoveAds_Loading", 430, 300, 100, 100, page.transform);
            // The loading picture starts out hidden, while the Cancel and Buy buttons show.
            dialog.loadingTexture.enabled = false;
            return page;
        });

        GameObject firstBuy = Obj("FirstBuy");
        FirstBuyHandler firstBuyPage = firstBuy.AddComponent<FirstBuyHandler>();
        // The view is built hidden by Page and then moved under FirstBuy, which stays active. The
        // lambda fills the exit and get textures on the handler captured from outside.
        firstBuyPage.viewObject = Page("FirstBuyView", view =>
        {
            Tex("FirstBuy_Background", 230, 170, 500, 300, view.transform);
            firstBuyPage.exitTexture = Tex("FirstBuy_Exit", 670, 410, 60, 60, view.transform);
            firstBuyPage.getTexture = Tex("FirstBuy_Get", 390, 190, 180, 70, view.transform);
        });
        // Setting transform.parent keeps the view's world position, which Page left at the origin.
        firstBuyPage.viewObject.transform.parent = firstBuy.transform;
        handler.firstBuyPage = firstBuyPage;

        AddMainMenuPages(handler);
    }

    /// The options page as the main menu shows it: tabs (Control, Effect), Cancel and Accept; page 1 holds the
    /// control mode, the sensitivity slider and the shake buttons, page 2 the effect level and the volume sliders.
    static void OptionPage(GameObject page)
    {
        GameOptionHandler options = page.AddComponent<GameOptionHandler>();
        options.pageBGTextures = Tex("Option_Background", 180, 60, 680, 520, page.transform);
        // These are plain textures, one for each tab page, not screen objects.
        options.bgTextures = new Texture[] { Art<Texture2D>("GUI/Option_Page1"), Art<Texture2D>("GUI/Option_Page2") };
        options.optionTextures = new[]
        {
            Tex("Option_TabControl", 200, 460, 160, 50, page.transform),
            Tex("Option_TabEffect", 370, 460, 160, 50, page.transform),
            Tex("Option_Cancel", 540, 80, 140, 60, page.transform),
            Tex("Option_Accept", 700, 80, 140, 60, page.transform),
        };
        // A full-screen backdrop with its own font. It is a child of the page like the rest.
        options.testBG = Tex("Option_DebugBackground", 0, 0, 960, 640, page.transform);
        options.testFont = Art<Font>("Font/Debug");

        // Both page containers are children of the options page, so hiding the page hides both tab
        // pages with it.
        options.page1Object = Obj("Option_Page1", page.transform);
        Transform p1 = options.page1Object.transform;
        options.page1Textures = new[]
        {
            Tex("Option_Relative", 460, 460, 140, 50, p1), Tex("Option_Touch", 620, 460, 140, 50, p1),
            Tex("Option_ShakeNone", 460, 170, 70, 50, p1), Tex("Option_ShakeLight", 540, 170, 70, 50, p1),
            Tex("Option_ShakeMedium", 620, 170, 70, 50, p1), Tex("Option_ShakeHard", 700, 170, 70, 50, p1),
        };
        // The accuracy and shake labels share the same rect at (460, 240).
        options.page1Textures_Accuracy = Tex("Option_AccuracyLabel", 460, 240, 300, 30, p1);
        options.page1Textures_Shake = Tex("Option_ShakeLabel", 460, 240, 300, 30, p1);
        options.slide1Textures = new[] { Tex("Option_SensitivitySlider", 460, 320, 320, 40, p1) };
        // Each knob is 24 px wide and starts at x 474, 14 px inside its 320 px slider, which runs
        // from 460 to 780.
        options.focus1Textures = new[] { Tex("Option_SensitivityKnob", 474, 320, 24, 40, p1) };

        options.page2Object = Obj("Option_Page2", page.transform);
        Transform p2 = options.page2Object.transform;
        options.page2Textures = new[] { Tex("Option_EffectNormal", 460, 460, 140, 50, p2), Tex("Option_EffectHigh", 620, 460, 140, 50, p2) };
        options.slide2Textures = new[] { Tex("Option_SoundSlider", 460, 330, 320, 40, p2), Tex("Option_MusicSlider", 460, 250, 320, 40, p2) };
        // The Sound and Music knobs line up with their sliders at y 330 and 250.
        options.focus2Textures = new[] { Tex("Option_SoundKnob", 474, 330, 24, 40, p2), Tex("Option_MusicKnob", 474, 250, 24, 40, p2) };
    }

    static void MainMenuHelpScene()
    {
        GameObject page = Obj("HelpPage");
        // Unlike the menu pages, HelpPage is its own scene's object and is not built hidden.
        Sounds(page, "Button", "Back");
        GameHelpHandler help = page.AddComponent<GameHelpHandler>();
        help.gui_help = Tex("Help_Page", 80, 120, 800, 480);
        // An empty text at (480, 90), which is (0.5, 0.140625) on screen.
        help.gui_page = Text("Help_PageNumber", 480, 90, "");
        // Range(0, 5) loads Help/help_0 to Help/help_4.
        help.helpTextures = Enumerable.Range(0, 5).Select(i => Art<Texture2D>("Help/help_" + i)).ToArray();
        // The buttons are in the order Quit, Next, Previous.
        help.buttonTextures = new[] { Tex("Help_Quit", 820, 20, 120, 60), Tex("Help_Next", 600, 20, 120, 60), Tex("Help_Previous", 240, 20, 120, 60) };
    }
}
