// What each scene holds: the objects, names, tags and components that the game's scripts look up, and the
// fields a scene file would set. Art is a blank placeholder named by its path.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
    {
        { "Logo", LogoScene },
        { "Main", MainScene },
        { "MainMenu", MainMenuScene },
        { "MainMenuButton", MainMenuButtonScene },
        { "MainMenuHelp", MainMenuHelpScene },
    };

    public static void Install()
    {
        Engine.SceneNames = builders.Keys.ToList();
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
        if (parent != null) g.transform.parent = parent;
        return g;
    }

    static T Art<T>(string path) where T : UnityEngine.Object
    {
        return Resources.Load<T>(path);
    }

    /// A GUITexture at a screen rect in pixels (origin bottom-left).
    static GUITexture Tex(string name, float x, float y, float w, float h, Transform parent = null)
    {
        GUITexture t = Obj(name, parent).AddComponent<GUITexture>();
        t.transform.position = Vector3.zero;
        t.pixelInset = new Rect(x, y, w, h);
        t.texture = Art<Texture2D>("GUI/" + name);
        return t;
    }

    /// A button sound source with the given clips (Resources "Sound/<name>").
    static AudioDynamicObject Sounds(GameObject g, params string[] clips)
    {
        AudioDynamicObject sounds = g.AddComponent<AudioDynamicObject>();
        sounds.Clips = clips.Select(c => Art<AudioClip>("Sound/" + c)).ToArray();
        return sounds;
    }

    /// A page object, built hidden (its scripts wake when it is first shown).
    static GameObject Page(string name, Action<GameObject> build)
    {
        GameObject page = Obj(name);
        build(page);
        page.SetActiveRecursively(false);
        return page;
    }

    /// A GUIText anchored at a screen point in pixels.
    static GUIText Text(string name, float x, float y, string text, Transform parent = null)
    {
        GUIText t = Obj(name, parent).AddComponent<GUIText>();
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
        if (ConstInstance.buildLocal == Local.ko_KR)
        {
            DisplayLogoAndPolicy policy = Tex("Logo", 0, 0, 960, 640).gameObject.AddComponent<DisplayLogoAndPolicy>();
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
        handler.gui_loading = Tex("Loading_Background", 0, 0, 960, 640, loading.transform);
        handler.gui_loading.gameObject.AddComponent<Paladin.Util.AdjustGUIOnScreenScript>();
        handler.gui_loading2 = Tex("Loading_Icon", 780, 20, 160, 60, loading.transform);
        handler.gui_tip = Text("Loading_Tip", 480, 120, "", loading.transform);
        handler.gui_tip2 = Tex("Loading_TipTexture", 180, 90, 600, 60, loading.transform);

        Obj("ConstInstance").AddComponent<ConstInstance>().loadingObject = loading;
        Obj("LoadMainMenu").AddComponent<LoadMainMenu>();
    }

    static void MainMenuScene()
    {
        Tex("MainMenu_Background", 0, 0, 960, 640);
        GUITexture title = Tex("MainMenu_Title", 180, 400, 600, 200);

        MusicObject music = Obj("MainMenu_Music").AddComponent<MusicObject>();
        music.Clips = new[] { Art<AudioClip>("Sound/MainMenu") };
        music.Loop = true;
        music.playOnAwake = false;

        Obj("LoadMainButtonScene").AddComponent<LoadMainButtonScene>().musicScript = music;

        LoadingEffect effect = Tex("MainMenu_TouchToStart", 330, 60, 300, 50).gameObject.AddComponent<LoadingEffect>();
        effect.buttonObject = new[] { title };

        Tex("GameRatings_KR", 0, 0, 960, 640).gameObject.AddComponent<GameRatings_KR>();
    }

    static void MainMenuButtonScene()
    {
        GameObject menu = Obj("MainMenuButton");
        Sounds(menu, "Button", "Back");
        MainMenuHandler handler = menu.AddComponent<MainMenuHandler>();
        handler.buttonTextures[(int)MMH_UI.Play] = Tex("Button_Play", 380, 300, 200, 80);
        handler.buttonTextures[(int)MMH_UI.HelpPage] = Tex("Button_Help", 380, 200, 200, 80);
        handler.buttonTextures[(int)MMH_UI.GameCenter] = Tex("Button_GameCenter", 40, 40, 100, 100);
        handler.buttonTextures[(int)MMH_UI.Quit] = Tex("Button_Quit", 820, 40, 100, 100);
        handler.aboutButtonTexture = Tex("Button_About", 160, 40, 100, 100);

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
    }

    static void MainMenuHelpScene()
    {
        GameObject page = Obj("HelpPage");
        Sounds(page, "Button", "Back");
        GameHelpHandler help = page.AddComponent<GameHelpHandler>();
        help.gui_help = Tex("Help_Page", 80, 120, 800, 480);
        help.gui_page = Text("Help_PageNumber", 480, 90, "");
        help.helpTextures = Enumerable.Range(0, 5).Select(i => Art<Texture2D>("Help/help_" + i)).ToArray();
        help.buttonTextures = new[] { Tex("Help_Quit", 820, 20, 120, 60), Tex("Help_Next", 600, 20, 120, 60), Tex("Help_Previous", 240, 20, 120, 60) };
    }
}
