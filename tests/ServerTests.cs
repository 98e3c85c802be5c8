// The Korean build and its game server (each test's own stand-in, GameTest.server): login and sync, ranking, player
// page, VIP code, gift box, kill upload; the request queue's timeout and retries, the gift rules.
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays against the game server in the field server and checks its Requests list, whose
/// entries are request paths with their query strings, in the order received.
/// </summary>
public class ServerTests : LevelTest
{
    /// A start of a ko_KR build up to the live main menu (the terms accepted on a first start).
    void StartKorean()
    {
        RestartKorean();
        Engine.Wait(5);
        // The click is made only while the Logo scene is still loaded five seconds in, so the same
        // helper serves a first start and a later one whose terms were already accepted.
        if (Application.loadedLevelName == "Logo") Host.Click("Policy_OK");
        GoToMenu();
    }

    /// <summary>
    /// Passes the locale as a start argument, in the same form Program.Main receives it in
    /// AGameServerPortInUseEndsTheStartWithOneLine.
    /// </summary>
    void RestartKorean() { Restart("buildLocal=ko_KR"); }

    /// <summary>
    /// Looked up again on each call, so after a restart it returns the menu of the new scene.
    /// </summary>
    static MainMenuHandler Menu() { return Find("MainMenuButton").GetComponent<MainMenuHandler>(); }

    /// <summary>
    /// The connection panel's state is read from the name of the texture it shows, such as
    /// GUI/Connect_FailToPlay.
    /// </summary>
    static string PanelText() { return Find("Connect_Text").guiTexture.texture.name; }

    static void Type(string digits)
    {
        // Each digit becomes KeyCode.Alpha0 plus its offset from '0', so '7' gives Alpha7.
        foreach (char c in digits) Host.Key(KeyCode.Alpha0 + (c - '0'));
    }

    [Fact]
    public void AFirstStartRegistersTheDeviceAndASecondStartLogsInWithTheSavedId()
    {
        RestartKorean();
        Engine.Wait(5);
        Host.Click("Policy_OK");
        WaitForScene("MainMenu");
        // Steps up to 60 frames until the menu exists, then one more, so the loading panel and the
        // paused menu are seen while the login requests are still pending.
        for (int i = 0; i < 60 && Find("MainMenuButton") == null; i++) Engine.Step();
        Engine.Step();
        Assert.True(Visible("Connect_Loading"));
        Assert.True(Menu().getPause());
        GoToMenu();
        Assert.False(Visible("Connect_Frame"));
        Assert.False(Menu().getPause());
        // A first start has no saved id, so it registers with the phone number and device id, and
        // the server hands out 1000001.
        Assert.Equal("/getID.asp?phonenum=01000000000&aid=0000000000000001", server.Requests[0]);
        // After registration the client fetches the info, the gifts and the popup flag, in this
        // order.
        Assert.Equal(new[] { "/getInfo.asp?number=1000001", "/getGift.asp?number=1000001", "/getPopup.asp" }, server.Requests.Skip(1));
        Assert.Equal("1000001", ConstInstance.userIDBBS);
        // A new server holds no gifts, so the badge stays off; with the popup off, no web view
        // opens.
        Assert.False(Find("GiftNew").guiTexture.enabled);
        Assert.DoesNotContain(Engine.Events, e => e.StartsWith("URL opened"));

        server.AddGift("1000001", "Welcome", 0, 100);
        RestartKorean();
        GoToMenu();
        // Requests still holds the first start's four entries. The second start skips getID and
        // goes straight to getInfo with the id saved on the first.
        Assert.Equal(new[] { "/getInfo.asp?number=1000001", "/getGift.asp?number=1000001", "/getPopup.asp" }, server.Requests.Skip(4));
        Assert.False(Visible("Connect_Frame"));
        Assert.Equal("1000001", ConstInstance.userIDBBS);
        // The gift added between the starts is counted, and the badge lights.
        Assert.Equal(1, ConstInstance.giftNumber);
        Assert.True(Find("GiftNew").guiTexture.enabled);
        // Play leads to the level select, which also shows that the menu is no longer paused.
        Host.Click("Button_Play");
        WaitForScene("GameLevelSelect");
    }

    /// The operator's web popup, on in the server's records, opens at the menu's start.
    [Fact]
    public void AServerWhoseRecordsTurnThePopupOnOpensItsWebViewAtTheStart()
    {
        // The records for a second server are written to the save folder with the popup field set
        // to 1.
        System.IO.Directory.CreateDirectory(saveDir);
        string records = System.IO.Path.Combine(saveDir, "GameServer.json");
        System.IO.File.WriteAllText(records, "{\"popup\":1}");
        using (GameServer withPopup = new GameServer(0, records))
        {
            // Points the client's host name at this server instead of the test's own server.
            System.Environment.SetEnvironmentVariable("WWW_HOST_MAP", withPopup.HostMap);
            StartKorean();
        }
        // Checked after the server is disposed, because the event was recorded during the start.
        Assert.Contains("URL opened: http://popup.example/gsPopup.asp", Engine.Events);
    }

    /// A game server port already in use ends the start with one line, as a bad setting does.
    [Fact]
    public void AGameServerPortInUseEndsTheStartWithOneLine()
    {
        System.Environment.SetEnvironmentVariable("WWW_HOST_MAP", null);
        // The port setting names the port the test's server already holds, so binding it fails.
        System.Environment.SetEnvironmentVariable(GameServer.PortSetting, server.Port.ToString());
        var error = new System.IO.StringWriter();
        System.IO.TextWriter before = System.Console.Error;
        System.Console.SetError(error);
        // Main returns 2 on this failure instead of throwing. The finally block restores stderr
        // and clears the setting, so later tests write to the real console and can bind.
        try { Assert.Equal(2, Program.Main(new[] { "buildLocal=ko_KR" })); }
        finally { System.Console.SetError(before); System.Environment.SetEnvironmentVariable(GameServer.PortSetting, null); }
        // Trim drops the trailing newline, so a one-line message splits into exactly one element.
        Assert.Single(error.ToString().Trim().Split('\n'));
        Assert.StartsWith("the game server's port (GAME_SERVER_PORT, else 18080): ", error.ToString());
    }

    [Fact]
    public void WithTheServerStoppedTheFailPanelShowsAndExitQuits()
    {
        // With the test's server disposed, nothing answers the login requests.
        server.Dispose();
        StartKorean();
        Assert.Equal("GUI/Connect_FailToPlay", PanelText());
        Assert.True(Visible("Connect_TryAgain"));
        // While the fail panel is up, Play does nothing and the scene stays MainMenu.
        Host.Click("Button_Play");
        Engine.Wait(2);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // Try again sends the requests once more and shows the loading panel; with the server
        // still down, it ends on the fail panel again.
        Host.Click("Connect_TryAgain");
        Assert.True(Visible("Connect_Loading"));
        Engine.Wait(3);
        Assert.Equal("GUI/Connect_FailToPlay", PanelText());
        Host.Click("Connect_Exit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ARequestUnansweredForFiveSecondsIsSentAgainTwiceThenFails()
    {
        // a server that takes the requests and never answers; each request it took is a connection
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        // The game server's host name is mapped to the listener's port, so requests connect there
        // but get no answer.
        System.Environment.SetEnvironmentVariable("WWW_HOST_MAP", GameServer.HostName + "=127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
        var taken = new System.Collections.Generic.List<TcpClient>();
        // Accepts every pending connection and returns how many have come so far. Each attempt
        // opens a new connection, so the count is the number of attempts.
        int Taken() { while (silent.Pending()) taken.Add(silent.AcceptTcpClient()); return taken.Count; }
        try
        {
            RestartKorean();
            Engine.Wait(5);
            Host.Click("Policy_OK");
            WaitForScene("MainMenu");
            // At 4.5 s only the first attempt has come, since the five-second timeout has not yet
            // run out.
            Engine.Wait(4.5f);
            Assert.Equal(1, Taken());
            // the phone number and device id go over TLS: the request opens with a TLS handshake record
            Assert.Equal(0x16, taken[0].GetStream().ReadByte());
            // Timeline: attempts at about 0, 5 and 10 s, and the third times out at 15 s. At 14.5
            // s the loading panel still shows; at 16 s the fail panel is up, after three
            // connections.
            Engine.Wait(10);
            Assert.True(Visible("Connect_Loading"));
            Engine.Wait(1.5f);
            Assert.Equal("GUI/Connect_FailToPlay", PanelText());
            Assert.True(Visible("Connect_TryAgain"));
            Assert.Equal(3, Taken());
        }
        finally
        {
            // Stopping the listener and closing the accepted clients keeps these sockets from
            // outliving the test.
            silent.Stop();
            taken.ForEach(c => c.Close());
        }
    }

    [Fact]
    public void ARequestThatTimesOutOnceAndSucceedsWhenSentAgainLogsIn()
    {
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        System.Environment.SetEnvironmentVariable("WWW_HOST_MAP", GameServer.HostName + "=127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
        try
        {
            RestartKorean();
            Engine.Wait(5);
            Host.Click("Policy_OK");
            WaitForScene("MainMenu");
            // Two seconds in, the first attempt is waiting unanswered at the silent listener.
            Engine.Wait(2);
            Assert.True(silent.Pending());
            // The map is switched before the five-second timeout, so the retry reaches the real
            // server and logs in. This relies on the map being read again for the retry.
            System.Environment.SetEnvironmentVariable("WWW_HOST_MAP", server.HostMap);
            GoToMenu();
            Assert.False(Visible("Connect_Frame"));
            Assert.False(Menu().getPause());
            Assert.Equal("1000001", ConstInstance.userIDBBS);
        }
        finally
        {
            silent.Stop();
        }
    }

    [Fact]
    public void TheRankingShowsThePlayersByTheirWeeklyKillsWithTheOwnRowHighlighted()
    {
        StartKorean();
        // Ask sends a request straight to the server, outside the game, and returns its answer.
        // Here a second device registers and gets another id.
        string other = Ask("getID.asp?phonenum=01099999999&aid=other");
        // The other player has 7 kills and the own player 3, so the other player ranks first.
        Assert.Equal("OK", Ask("setPoint.asp?number=" + other + "&point=7"));
        Assert.Equal("OK", Ask("setPoint.asp?number=1000001&point=3"));
        Host.Click("Button_Ranking");
        Assert.True(Visible("Connect_Loading"));
        WaitForScene("LeaderBoard");
        Engine.Wait(1);
        Assert.Equal(new[] { "1", other, "7" }, new[] { "Rank", "Id", "Kills" }.Select(t => Find("Rank_0_" + t).guiText.text));
        Assert.Equal(new[] { "2", "1000001", "3" }, new[] { "Rank", "Id", "Kills" }.Select(t => Find("Rank_1_" + t).guiText.text));
        // Row 10, below the list, repeats the player's own row.
        Assert.Equal(new[] { "2", "1000001", "3" }, new[] { "Rank", "Id", "Kills" }.Select(t => Find("Rank_10_" + t).guiText.text));
        Assert.NotEqual("Font/font_rank_self", Find("Rank_0_Id").guiText.material.name);
        Assert.Equal("Font/font_rank_self", Find("Rank_1_Id").guiText.material.name);
        // Only two players exist, so row 2 stays hidden.
        Assert.False(Visible("Rank_2_Id"));
        Host.Click("LeaderBoard_Exit");
        WaitForScene("MainMenu");
    }

    [Fact]
    public void OnTheOwnPlayerPageTheArrowsChangeAvatarAndFlagWhichAreSavedAndSent()
    {
        StartKorean();
        string other = Ask("getID.asp?phonenum=01099999999&aid=other");
        Host.Click("Button_Ranking");
        WaitForScene("LeaderBoard");
        Engine.Wait(1);
        Host.Click("Rank_1_Row");
        Assert.Equal(other, Find("Player_Id").guiText.text);
        // Another player's page shows no flag arrows.
        Assert.False(Visible("Player_FlagRight"));
        Host.Click("Player_Return");
        Host.Click("Rank_10_Row");
        Assert.Equal("1000001", Find("Player_Id").guiText.text);
        Host.Click("Player_FlagRight");
        Host.Click("Player_FlagRight");
        Host.Click("Player_PictureLeft");
        Assert.Equal("Flag/flag_2", Find("Player_Flag").guiTexture.texture.name);
        Assert.Equal("Player/player_5", Find("Player_Picture").guiTexture.texture.name);
        // Leaving the page sends setInfo with the flag index as state and the picture index as
        // role.
        Host.Click("Player_Return");
        Engine.Wait(1);
        Assert.Equal("/setInfo.asp?number=1000001&state=2&role=5", server.Requests.Last());
        Assert.Contains("\"state\":2,", Ask("getInfo.asp?number=1000001"));

        RestartKorean();
        // The indices survive a restart, so they are saved locally as well as sent.
        Assert.Equal(2, ConstInstance.getUserInfoData().flagIdx);
        Assert.Equal(5, ConstInstance.getUserInfoData().playerIdx);
    }

    [Fact]
    public void AFriendsIdAsVIPCodeAddsAThousandCoinsOnceAndAWrongOneShowsTheError()
    {
        // The friend registers before the game starts, so the friend takes 1000001 and the game's
        // device gets 1000002.
        string friend = Ask("getID.asp?phonenum=01099999999&aid=friend");
        StartKorean();
        Host.Click("Button_VIP");
        WaitForScene("VIPRK");
        Engine.Wait(1);
        Assert.Equal("1000002", Find("VIP_Id").guiText.text);
        // No player has 1234567, so the server rejects it and no coins are added.
        Type("1234567");
        Host.Click("VIP_LoginButton");
        Engine.Wait(1);
        Assert.Equal("GUI/Connect_VIPIDError", PanelText());
        Assert.Equal(0, ConstInstance.getPlayerMoney());
        Host.Click("Connect_Exit");
        // Seven backspaces clear the seven digits typed before.
        for (int i = 0; i < 7; i++) Host.Key(KeyCode.Backspace);
        Type(friend);
        Host.Click("VIP_LoginButton");
        Engine.Wait(1);
        Assert.Equal("/setRecommand.asp?number=1000002&rnumber=" + friend, server.Requests.Last());
        Assert.Equal("GUI/Connect_GetMoney", PanelText());
        Assert.Equal(1000, ConstInstance.getPlayerMoney());
        Assert.False(Visible("VIP_LoginButton"));
        Host.Click("Connect_Exit");
        // The friend's cnt rises to 1, one recommendation.
        Assert.Contains("\"cnt\":1,", Ask("getInfo.asp?number=" + friend));

        RestartKorean();
        Assert.Equal(1000, ConstInstance.getPlayerMoney());
        Assert.Equal(1, ConstInstance.hasVIPRK);
        GoToMenu();
        Host.Click("Button_VIP");
        WaitForScene("VIPRK");
        Engine.Wait(1);
        Assert.False(Visible("VIP_LoginButton"));
        // The server refuses a second recommendation of the same friend by the same number.
        Assert.Equal("ALREADY", Ask("setRecommand.asp?number=1000002&rnumber=" + friend));
    }

    [Fact]
    public void AGiftTheServerHoldsIsListedReceivedCreditedAndGoneFromTheBox()
    {
        StartKorean();
        // Eleven gifts of 100 coins each; a page lists ten of them.
        for (int i = 1; i <= 11; i++) server.AddGift("1000001", "Event coins " + i, 0, 100);
        Host.Click("Button_Gift");
        WaitForScene("GiftReceive");
        Engine.Wait(1);
        Assert.Equal("1.", Find("Gift_0").guiText.text);
        Assert.Equal("Event coins 1", Find("Gift_0_Text").guiText.text);
        Assert.Equal("Event coins 10", Find("Gift_9_Text").guiText.text);
        Assert.Equal("10/11", Find("Gift_Page").guiText.text);
        Host.Click("Gift_PageRight");
        Assert.Equal("11.", Find("Gift_0").guiText.text);
        Assert.Equal("Event coins 11", Find("Gift_0_Text").guiText.text);
        Assert.False(Visible("Gift_1"));
        Assert.Equal("11/11", Find("Gift_Page").guiText.text);
        // One Receive takes all eleven gifts, not just the one shown: 11 × 100 = 1100 coins, and
        // the server's box is empty.
        Host.Click("Gift_Receive");
        Engine.Wait(1);
        Assert.Equal("/setSaveItem.asp?number=1000001&itemname=", server.Requests.Last());
        Assert.Equal(1100, ConstInstance.getPlayerMoney());
        Assert.False(Visible("Gift_0"));
        Assert.False(Visible("Connect_Frame"));
        Assert.Equal("[]", Ask("getGift.asp?number=1000001"));
        Host.Click("Gift_Exit");
        WaitForScene("MainMenu");
        Engine.Wait(2);
        // Back at the menu the client asks getisgift, and with no gifts left the badge stays off.
        Assert.Equal("/getisgift.asp?number=1000001", server.Requests.Last());
        Assert.False(Visible("Connect_Frame"));
        Assert.False(Find("GiftNew").guiTexture.enabled);

        RestartKorean();
        Assert.Equal(1100, ConstInstance.getPlayerMoney());
    }

    [Fact]
    public void GiftsGiveGunsWithTheirBonusRoundsGrenadesAndArmourFullAndShopItems()
    {
        StartKorean();
        server.AddGift("1000001", "gun", 1, 2);
        server.AddGift("1000001", "pistol", 2, 1);
        server.AddGift("1000001", "grenades", 3, 1);
        server.AddGift("1000001", "vest", 4, 0);
        server.AddGift("1000001", "free bullets", 5, IAPData.Item_Idx_FreeBullets);
        // A gun index with no entry still counts as one of the six gifts.
        server.AddGift("1000001", "no such gun", 1, 99);
        Host.Click("Button_Gift");
        WaitForScene("GiftReceive");
        Engine.Wait(1);
        Assert.Equal("6/6", Find("Gift_Page").guiText.text);
        Host.Click("Gift_Receive");
        Engine.Wait(1);

        // Reads one cell of LevelData.ItemFullData as an integer.
        int Column(int tab, int item, int column) { return int.Parse(LevelData.ItemFullData[tab][item][column]); }
        // For the guns, the third number equals their bonus column; for the grenades and the
        // armour, it equals their limit column.
        Assert.Equal(new[] { 2, 1, Column(0, 2, LevelData.ITEM_SUBITEM_BONUS) }, ConstInstance.StoreItemData[0][2]);
        Assert.Equal(new[] { 1, 1, Column(1, 1, LevelData.ITEM_SUBITEM_BONUS) }, ConstInstance.StoreItemData[1][1]);
        Assert.Equal(Column(2, 1, LevelData.ITEM_SUBITEM_LIMIT), ConstInstance.StoreItemData[2][1][2]);
        Assert.Equal(new[] { 0, 2, Column(3, 0, LevelData.ITEM_SUBITEM_LIMIT) }, ConstInstance.StoreItemData[3][0]);
        Assert.Equal(0, ConstInstance.getEquipmentIndex(3));
        Assert.True(IAPData.instance.getItemStatus(IAPData.Item_Idx_FreeBullets));
        // All six gifts leave the box, the unknown gun included.
        Assert.Equal(0, ConstInstance.giftNumber);

        // After a restart, the gun, the armour slot and the free-bullet flag are read back.
        RestartKorean();
        Assert.Equal(1, ConstInstance.StoreItemData[0][2][1]);
        Assert.Equal(0, ConstInstance.getEquipmentIndex(3));
        Assert.True(ConstInstance.playerInfo.freeBullet);
    }

    [Fact]
    public void TheKillsOfALevelAreUploadedAndTheCountClearedOnOK()
    {
        StartKorean();
        GameControl control = StartLevel(GameMode.Campaign, 0, 0);
        Assert.Same(control, Find("ConnectionPage").GetComponent<ConnectionPage>().gameControlScript);
        // an enemy at its attack point 15 m away, aimed at by a tap and shot
        EnemyDoing enemy = WaitForEnemyAt(15);
        AimAt(enemy.transform.position);
        // At most ten shots, stopping once the enemy's HP reaches 0.
        for (int i = 0; i < 10 && enemy.HP > 0; i++) Host.Click("Button_Fire");
        Assert.Equal(1, ConstInstance.playerInfo.getResult()[2]);
        WaitForResult();
        Engine.Wait(1);
        // The expected upload is built from the level's own result, whatever it recorded.
        int kills = ConstInstance.playerInfo.getResult()[2];
        Assert.Equal("/setPoint.asp?number=1000001&point=" + kills, server.Requests.Last());
        // The kill count is cleared once the server has answered OK.
        Assert.Equal(0, ConstInstance.userKillNumber);
        Assert.Contains("\"point\":" + kills + ",", Ask("getInfo.asp?number=1000001"));
    }
}
