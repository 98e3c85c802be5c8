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
    }

    static void MainMenuButtonScene()
    {
        Obj("MainMenuButton").AddComponent<MainMenuHandler>();
    }
}
