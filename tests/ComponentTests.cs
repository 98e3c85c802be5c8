/*
 * Attaches components that no scene holds through the host's add and set commands, then checks
 * what each does over simulated frames. Run passes each command to Host.Run in order, so a frames
 * command runs only after the commands before it. Values set before an add go to that add and are
 * used up by it, as the second TimeToChangeScene add shows; a set after add changes the attached
 * component. Most tests first reach the live menu through GoToMenu.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// The components that no scene of the game holds, attached by the host's `add` and `set` as the editor would.
public class ComponentTests : GameTest
{
    static void Run(params string[] commands)
    {
        foreach (string c in commands) Host.Run(c);
    }

    [Fact]
    public void PlayMovieButtonPlaysTheMovie()
    {
        GoToMenu();
        // One frame lets the added component start; no movie may play before the button is
        // clicked.
        Run("add PlayMovie Movie", "frames 1");
        Assert.DoesNotContain(Engine.Events, e => e.StartsWith("movie played"));
        Host.Click("playButton");
        Assert.Equal(1, Engine.Events.Count(e => e == "movie played: VIDEO0003.mp4"));
    }

    [Fact]
    public void DisplayPolicyShowsTheTermsWithTheirButtons()
    {
        GoToMenu();
        Run("add DisplayPolicy Terms", "frames 1");
        // GUI.Drawn records each label and button drawn in the frame. The body is checked by its
        // first and last words, and the two buttons in drawn order.
        Assert.Contains(GUI.Drawn, d => d.kind == "label" && d.text == "게임 이용 약관");
        Assert.Contains(GUI.Drawn, d => d.kind == "label" && d.text.StartsWith("1.개인정보 항목 및 수집방법") && d.text.EndsWith("상담이 제한됩니다."));
        Assert.Equal(new[] { "동의 합니다", "동의 하지 않음" }, GUI.Drawn.Where(d => d.kind == "button").Select(d => d.text));
    }

    [Fact]
    public void OldProductStoreShowsTheMoneyBuysUnpaidThroughIAPDataAndGoesBack()
    {
        Restart("useAndroidIAB=true");
        GoToMenu();
        ConstInstance.setPlayerMoney(500);
        // With MainMenuHelp_1 as the scene left, the back button below leads to MainMenuHelp.
        ConstInstance.beforeSceneName = "MainMenuHelp_1";
        Run("add ProdectStoreMain Store", "add ProductInfo Product1", "set Product1 ProductInfo mainScript Store",
            "set Product1 ProductInfo itemIndex 3", "set Store ProdectStoreMain buyTexture buttonTexture", "frames 1");
        Assert.Equal("500", Find("boardMoney").guiText.text);

        Host.Click("buttonTexture");
        // Item index 3 asks for the code of Item_Idx_PassAllStage. While the purchase is pending,
        // the loading picture shows and back is hidden.
        Assert.Contains("purchase asked: " + IAPData.ItemCode[IAPData.Item_Idx_PassAllStage], Engine.Events);
        Assert.True(Find("loadingTexture").guiTexture.enabled);
        Assert.False(Find("backTexture").guiTexture.enabled);
        Engine.Wait(0.5f);
        Assert.False(Find("loadingTexture").guiTexture.enabled);
        Assert.True(Find("buttonTexture").guiTexture.enabled);
        // After 0.5 s with no reply the buttons return, and neither the money nor the item's
        // status has changed.
        Assert.Equal(500, ConstInstance.getPlayerMoney());
        Assert.Equal(0, ConstInstance.itemStatus[IAPData.Item_Idx_PassAllStage]);

        Host.Click("backTexture");
        WaitForScene("MainMenuHelp", 3);
    }

    [Fact]
    public void TimeToChangeSceneLoadsItsSceneAfterItsTimeOrTheSecondSceneWhenNoneIsNamed()
    {
        GoToMenu();
        // The sets come before the add, so they apply to it: still MainMenu at 1.9 s, then
        // MainMenuHelp by 2.1 s.
        Run("set Timer TimeToChangeScene sceneName MainMenuHelp", "set Timer TimeToChangeScene timeToChange 2", "add TimeToChangeScene Timer");
        Engine.Wait(1.9f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        WaitForScene("MainMenuHelp", 0.2f);

        // This add has no values set, so it uses its defaults: still MainMenuHelp at 0.9 s, then
        // Main within 0.3 s more.
        Run("add TimeToChangeScene Timer");
        Engine.Wait(0.9f);
        Assert.Equal("MainMenuHelp", Application.loadedLevelName);
        WaitForScene("Main", 0.3f);
    }

    [Fact]
    public void TextureChangePicCyclesItsTexturesWhileShown()
    {
        GoToMenu();
        Run("add GUITexture Pic", "set Pic TextureChangePic myTexture Pic/a, Pic/b, Pic/c", "set Pic TextureChangePic timeToChangePic 0.5", "add TextureChangePic Pic");
        GUITexture pic = Find("Pic").guiTexture;
        // With a 0.5 s interval, each 0.55 s sample falls after one more change. That gives b at
        // 0.55 s, c at 1.1 s, a at 1.65 s after wrapping, and b at 2.2 s.
        string[] seen = Enumerable.Range(0, 4).Select(i => { Engine.Wait(0.55f); return pic.texture.name; }).ToArray();
        Assert.Equal(new[] { "Pic/b", "Pic/c", "Pic/a", "Pic/b" }, seen);
        pic.enabled = false;
        Engine.Wait(1);
        Assert.Equal("Pic/b", pic.texture.name);
    }

    [Fact]
    public void SetGameObjectActiveAndShowDebugObjectHideTheirObjectsOnStart()
    {
        GoToMenu();
        // With isActive false, the android list's objects are turned off, while Button_Quit, named
        // only in activeGameObject, stays active.
        Run("set Switch SetGameObjectActive activeGameObject_android Button_Help, Button_Link", "set Switch SetGameObjectActive isActive false",
            "set Switch SetGameObjectActive activeGameObject Button_Quit", "add SetGameObjectActive Switch");
        Assert.False(Find("Button_Help").activeSelf);
        Assert.False(Find("Button_Link").activeSelf);
        Assert.True(Find("Button_Quit").activeSelf);

        Run("add showDebugObject Debug", "set Debug showDebugObject debugObjects Button_About", "frames 1");
        Assert.False(Visible("Button_About"));
        Assert.True(Visible("Button_Option"));
    }

    [Fact]
    public void CoconutThrowerThrowsEachSecondOrOnATapAndEachCoconutGoesAfterFiveSeconds()
    {
        GoToMenu();
        // Coconut_Remover goes on the object named myCoconutPrefab, whose clones are the ones
        // counted.
        Run("add Coconut_Throw Thrower", "add Coconut_Remover myCoconutPrefab");
        Func<GameObject[]> coconuts = () => Engine.AllObjects().Where(g => g.name == "myCoconutPrefab(Clone)").ToArray();
        Engine.Wait(0.9f);
        Assert.Empty(coconuts());
        Engine.Wait(0.2f);
        GameObject first = Assert.Single(coconuts());
        Vector3 at = first.transform.position;
        Engine.Wait(0.5f);
        // Half a second after the throw, the coconut has moved more than one unit up and one along
        // z.
        Assert.True(first.transform.position.y > at.y + 1 && first.transform.position.z > at.z + 1);
        Host.Tap(480, 320);
        Assert.Equal(2, coconuts().Length);
        Engine.Wait(3.5f);
        Assert.Contains(first, coconuts());
        Engine.Wait(1);
        // The first coconut is still there at 5.1 s and gone by 6.1 s; a destroyed Unity object
        // compares equal to null.
        Assert.True(first == null);
        Assert.Equal(5, coconuts().Length);
    }

    /// The shell and fruit-effect managers placed in a scene keep the effects given to them.
    [Fact]
    public void EffectManagersPlacedInASceneTakeTheirEffects()
    {
        GoToMenu();
        // One frame lets both placed managers start before the static Add calls reach them.
        Run("add ShellAmountManager Shells", "add FruitEffectAmountManager Fruits", "frames 1");
        ShellAmountManager.Add(new GameObject("Shell"));
        FruitEffectAmountManager.Add(new GameObject("Juice"));
        Assert.Equal(1, Find("Shells").GetComponent<ShellAmountManager>().objectArray.length);
        Assert.Equal(1, Find("Fruits").GetComponent<FruitEffectAmountManager>().objectArray.length);
    }

    /// The demo's buttons against this test's game server: getID registers the device, and the pages after it answer
    /// from what the server holds for that id (its weekly kills ranked behind another device's, the item it saved).
    [Fact]
    public void ServerDemoButtonsSendTheirRequestsAndTakeTheServersReplies()
    {
        // Requests reach this test's GameServer through the WWW_HOST_MAP that GameTest sets.
        Restart("buildLocal=ko_KR");
        Run("add BBServerAPI Server", "add BBServerAPIDemo Demo", "set Demo BBServerAPIDemo bbServerAPI Server", "frames 1");
        BBServerAPIDemo demo = Find("Demo").GetComponent<BBServerAPIDemo>();
        Assert.Equal(12, GUI.Drawn.Count(d => d.kind == "button"));
        // press taps the demo at screen coordinates, runs two frames for the request to finish and
        // returns the demo's result text.
        Func<float, float, string> press = (x, y) => { Host.Tap(x, y); Engine.Frames(2); Assert.False(demo.waitWWW); return demo.result; };
        Assert.Equal("0", press(320, 320)); // getUsableID, no id yet
        Assert.Equal("1000001", press(110, 570)); // getID
        Assert.Equal("1000001", demo.id);
        Assert.Equal("1", press(320, 320));
        string other = Ask("getID.asp?phonenum=01099999999&aid=other"); // another device, 20 kills this week
        Assert.Equal("OK", Ask("setPoint.asp?number=" + other + "&point=20"));
        Assert.Equal("OK", press(110, 420)); // setPoint 10
        Hashtable row = (Hashtable)Assert.Single(press(110, 320).arrayListFromJson()); // getMyRank
        // JSON numbers come back as doubles, hence 10.0 and 2.0; rank 2 is behind the other
        // device's 20.
        Assert.Equal(new object[] { "1000001", 10.0, 2.0 }, new[] { row["number"], row["point"], row["cur_rank"] });
        Assert.Equal("0", press(320, 370)); // getSaveItem "aaaa"
        Assert.Equal("OK", press(110, 370)); // setSaveItem "aaaa"
        Assert.Equal("1", press(320, 370));
        // an item name with spaces, an & and Korean letters reaches the server whole
        Find("Server").GetComponent<BBServerAPI>().setSaveItem("1000001", "Gold Pack & 골드");
        Engine.Frames(2);
        Assert.Equal("1", Ask("getSaveItem.asp?number=1000001&itemname=" + Uri.EscapeDataString("Gold Pack & 골드")));
        // These are the first three requests in order: getUsableID with an empty number, then
        // getID, then getUsableID with the new id.
        Assert.Equal(new[] { "/getUsableID.asp?number=", "/getID.asp?phonenum=01000000000&aid=0000000000000001", "/getUsableID.asp?number=1000001" },
            server.Requests.Take(3));
    }
}
