// The Korean game server's parts (ko_KR builds): the server client kept from the Main scene, the connection panel
// of the main menu and the levels, the main menu's ranking, gift box and VIP code entries, and the LeaderBoard,
// GiftReceive and VIPRK scenes. The host starts the server stand-in (stubs/GameServer) for a ko_KR build.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// In a ko_KR build, unless WWW_HOST_MAP already says where the game's host names go: starts the server stand-in
    /// on 127.0.0.1 (port: the GAME_SERVER_PORT setting, else 18080; its records kept in ./GameServer.json, shared by
    /// every save started here, as one server serves every device), points gameapi.example at it and trusts its
    /// certificate.
    public static void StartGameServer()
    {
        if (ConstInstance.buildLocal != Local.ko_KR || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WWW_HOST_MAP"))) return;
        // Resolved against the working directory at this moment, so a later change of directory
        // does not move the records file.
        GameServer server = GameServer.StartFromSetting(Path.GetFullPath("GameServer.json"));
        // Only code that reads these variables after this call sees them, so this must run before
        // the first web request.
        Environment.SetEnvironmentVariable("WWW_HOST_MAP", server.HostMap);
        Environment.SetEnvironmentVariable("WWW_TRUSTED_CERTS", server.Thumbprint);
    }

    /// <summary>
    /// Dictionary.Add throws on a name that is already registered. This must therefore run once,
    /// which Install's partsAdded flag ensures.
    /// </summary>
    static partial void AddServerScenes()
    {
        builders.Add("LeaderBoard", LeaderBoardScene);
        builders.Add("GiftReceive", GiftReceiveScene);
        builders.Add("VIPRK", VIPRKScene);
        // the main menu and the levels hold a connection panel in a ko_KR build
        Action menu = builders["MainMenuButton"];
        builders["MainMenuButton"] = () => { menu(); if (ConstInstance.buildLocal == Local.ko_KR) MainMenuServerEntries(); };
        // Levels are found by delegate equality with LevelScene, so a builder another part has
        // already replaced does not match. ToList is needed because replacing entries while
        // enumerating the dictionary throws.
        foreach (string level in builders.Where(b => b.Value == (Action)LevelScene).Select(b => b.Key).ToList())
            builders[level] = () =>
            {
                LevelScene();
                // The build locale is read each time the scene is built, not when the wrapper is
                // registered.
                if (ConstInstance.buildLocal != Local.ko_KR) return;
                // Needs an active object named "Player" once LevelScene returns. Otherwise Find
                // gives null and this throws.
                GameControl control = GameObject.Find("Player").GetComponent<GameControl>();
                control.connectionPageScript = ConnectionPanel();
                control.connectionPageScript.gameControlScript = control;
            };
    }

    /// The server client, kept with ConstInstance (it removes itself outside ko_KR).
    static partial void AddMainSceneServerObjects()
    {
        GameObject api = Obj("BBServerAPI");
        // Kept across scene loads, like the ConstInstance that holds it.
        UnityEngine.Object.DontDestroyOnLoad(api);
        // MainScene creates ConstInstance before calling this method. In the reverse order Find
        // would return null.
        GameObject.Find("ConstInstance").GetComponent<ConstInstance>().bbServerAPI = api.AddComponent<BBServerAPI>();
    }

    /// The connection panel (hidden until a request shows it) and its request queue.
    static ConnectionPage ConnectionPanel()
    {
        GameObject g = Obj("ConnectionPage");
        ConnectionPage page = g.AddComponent<ConnectionPage>();
        page.bbServerManager = g.AddComponent<BBServerManager>();
        page.bbServerManager.id = "";
        page.frameTexture = Tex("Connect_Frame", 230, 170, 500, 300, g.transform);
        page.textInfoTexture = Tex("Connect_Text", 280, 320, 400, 100, g.transform);
        page.loadingTexture = Tex("Connect_Loading", 430, 200, 100, 100, g.transform);
        page.tryAgainTexture = Tex("Connect_TryAgain", 280, 190, 180, 70, g.transform);
        page.exitTexture = Tex("Connect_Exit", 500, 190, 180, 70, g.transform);
        // Enum.GetNames lists names by value, and Take stops before Max, so picture i belongs to
        // the i-th smallest state. For example, states A = 0 and B = 1 with Max = 2 give
        // "GUI/Connect_A" and "GUI/Connect_B".
        page.textInfoPics = Enum.GetNames(typeof(TextConnectionState)).Take((int)TextConnectionState.Max)
            .Select(n => Art<Texture2D>("GUI/Connect_" + n)).ToArray();
        // A Transform enumerates only its direct children, so the five textures are hidden while
        // the page object itself stays active.
        foreach (Transform part in g.transform) part.gameObject.active = false;
        return page;
    }

    static void MainMenuServerEntries()
    {
        // Exists because the wrapped MainMenuButton builder has already run.
        GameObject menu = GameObject.Find("MainMenuButton");
        MainMenuHandler handler = menu.GetComponent<MainMenuHandler>();
        // Order is index 0 ranking, 1 gift, 2 VIP.
        handler.serverButtonTextures = new[] { Tex("Button_Ranking", 40, 500, 140, 100), Tex("Button_Gift", 200, 500, 140, 100), Tex("Button_VIP", 620, 500, 140, 100) };
        // The gift badge starts hidden.
        Tex("GiftNew", 300, 570, 40, 40, menu.transform).enabled = false;
        handler.connectionPage = ConnectionPanel();
        handler.connectionPage.mainScript = handler;
    }

    static Texture2D[] Flags()
    {
        // flag_0 to flag_9, shared by the leaderboard rows and the player page.
        return Enumerable.Range(0, 10).Select(i => Art<Texture2D>("Flag/flag_" + i)).ToArray();
    }

    /// A player's page: avatar and flag with their arrows, id, friends, kills and ranks, and (on the leaderboard) return.
    static PlayerInfoPage PlayerPage(bool withReturn)
    {
        GameObject g = Obj("PlayerInfoPage");
        Sounds(g, "Button", "Error", "Tip", "Back");
        PlayerInfoPage page = g.AddComponent<PlayerInfoPage>();
        Transform t = g.transform;
        page.playerPicTexture = Tex("Player_Picture", 120, 300, 200, 200, t);
        page.playerArrowLTexture = Tex("Player_PictureLeft", 50, 370, 60, 60, t);
        page.playerArrowRTexture = Tex("Player_PictureRight", 330, 370, 60, 60, t);
        page.flagPicTexture = Tex("Player_Flag", 540, 420, 120, 80, t);
        page.flagArrowLTexture = Tex("Player_FlagLeft", 470, 430, 60, 60, t);
        page.flagArrowRTexture = Tex("Player_FlagRight", 670, 430, 60, 60, t);
        page.idDataText = Text("Player_Id", 480, 560, "", t);
        page.friendNumDataText = Text("Player_Friends", 640, 360, "", t);
        page.totalKillDataText = Text("Player_TotalKills", 640, 320, "", t);
        page.weekKillDataText = Text("Player_WeekKills", 640, 280, "", t);
        page.oldRabkDataText = Text("Player_LastWeekRank", 640, 240, "", t);
        page.weekRankDataText = Text("Player_WeekRank", 640, 200, "", t);
        if (withReturn) page.returnTexture = Tex("Player_Return", 820, 20, 120, 60, t);
        // Six avatars, player_0 to player_5.
        page.playerPics = Enumerable.Range(0, 6).Select(i => Art<Texture2D>("Player/player_" + i)).ToArray();
        page.flagPics = Flags();
        return page;
    }

    /// The weekly ranking: ten rows and the player's own (row 10), each tapped for the player's page.
    static void LeaderBoardScene()
    {
        Tex("LeaderBoard_Background", 0, 0, 960, 640);
        GameObject g = Obj("LeaderBoard");
        Sounds(g, "Button", "Error", "Tip", "Back");
        LeaderBoardMain main = g.AddComponent<LeaderBoardMain>();
        // A separate object, not a child of g.
        main.leaderBoardPage = Obj("LeaderBoardPage");
        Transform page = main.leaderBoardPage.transform;
        main.boardDataScript = Enumerable.Range(0, 11).Select(i =>
        {
            // Rows step down 45 pixels: i = 0 gives 580 and i = 9 gives 175. The player's row (i =
            // 10) drops a further 20 to 110, leaving a gap above it.
            float y = 580 - 45 * i - (i == 10 ? 20 : 0);
            LeaderBoardData row = Obj("Rank_" + i, page).AddComponent<LeaderBoardData>();
            row.mainScript = main;
            row.itemIndex = i;
            // The 40-pixel row rect and the 30-pixel flag (y - 15) are centred on the text's y.
            row.buttonRectTexture = Tex("Rank_" + i + "_Row", 100, y - 20, 700, 40, row.transform);
            row.noText = Text("Rank_" + i + "_Rank", 140, y, "", row.transform);
            row.flagTexture = Tex("Rank_" + i + "_Flag", 200, y - 15, 40, 30, row.transform);
            row.idText = Text("Rank_" + i + "_Id", 400, y, "", row.transform);
            row.killerText = Text("Rank_" + i + "_Kills", 680, y, "", row.transform);
            row.fontMaterial = Art<Material>("Font/font_rank_self");
            return row;
        }).ToArray();
        main.exitTexture = Tex("LeaderBoard_Exit", 820, 20, 120, 60, page);
        main.flagPics = Flags();
        main.playerInfoPageScript = PlayerPage(true);
        main.playerInfoPageScript.mainScript = main;
        main.playerInfoPage = main.playerInfoPageScript.gameObject;
        main.connectionPageScript = ConnectionPanel();
        main.connectionPageScript.leaderBoardMainScript = main;
    }

    /// The gift box: ten numbered lines a page, each with the gift's text; Receive takes them all.
    static void GiftReceiveScene()
    {
        Tex("GiftReceive_Background", 0, 0, 960, 640);
        GameObject g = Obj("GiftReceive");
        Sounds(g, "Button", "Error", "Tip", "Back");
        GiftReceiveMain main = g.AddComponent<GiftReceiveMain>();
        main.giftGameObject = Enumerable.Range(0, GiftReceiveMain.onePageSize).Select(i =>
        {
            // Lines sit at 560, 520, 480 and so on down. The gift text is a child of its line, so
            // the returned object carries both.
            GUIText line = Text("Gift_" + i, 120, 560 - 40 * i, "", g.transform);
            Text("Gift_" + i + "_Text", 480, 560 - 40 * i, "", line.transform);
            return line.gameObject;
        }).ToArray();
        main.pageText = Text("Gift_Page", 480, 130, "");
        main.pageArrowLTexture = Tex("Gift_PageLeft", 340, 100, 60, 60);
        main.pageArrowRTexture = Tex("Gift_PageRight", 560, 100, 60, 60);
        main.receiveTexture = Tex("Gift_Receive", 660, 20, 140, 60);
        main.exitTexture = Tex("Gift_Exit", 820, 20, 120, 60);
        main.connectionPageScript = ConnectionPanel();
        main.connectionPageScript.giftReceiveMainScript = main;
    }

    /// The VIP code page (the player's id, the recommend-ID box and its Login) and the player tab.
    static void VIPRKScene()
    {
        Tex("VIPRK_Background", 0, 0, 960, 640);
        GameObject g = Obj("VIPRK");
        Sounds(g, "Button", "Error", "Tip", "Back");
        VIPRKMain main = g.AddComponent<VIPRKMain>();
        main.exitTexture = Tex("VIPRK_Exit", 820, 20, 120, 60);
        main.vipTapRectTexture = Tex("VIPRK_TabVIP", 100, 560, 180, 60);
        main.playerTapRectTexture = Tex("VIPRK_TabPlayer", 300, 560, 180, 60);

        GameObject vip = Obj("VIPPage");
        VIPRKPage page = vip.AddComponent<VIPRKPage>();
        page.mainScript = main;
        page.idText = Text("VIP_Id", 480, 460, "", vip.transform);
        // Fixed text; nothing here fills it from data.
        page.getGoldText = Text("VIP_Gold", 480, 400, "1,000", vip.transform);
        page.kakaoTexture = Tex("VIP_Kakao", 380, 300, 200, 60, vip.transform);
        page.loginGameObject = Obj("VIP_Login", vip.transform);
        Transform login = page.loginGameObject.transform;
        page.loginGoldText = Text("VIP_LoginGold", 480, 250, "1,000", login);
        page.loginAreaTexture = Tex("VIP_LoginArea", 300, 160, 240, 50, login);
        page.loginTexture = Tex("VIP_LoginButton", 560, 160, 120, 50, login);
        page.loginGUISkin = Art<GUISkin>("GUISkin/skin_viprk");
        page.inputLoginText = "";
        main.vipScript = page;

        main.playerScript = PlayerPage(false);
        main.connectPageScript = ConnectionPanel();
        main.connectPageScript.VIPRKMainScript = main;
    }
}
