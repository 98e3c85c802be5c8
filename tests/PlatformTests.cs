/*
 * Checks how build flags passed to Restart switch platform features. These are which offer wall
 * the store opens and how its points become saved coins, push messages, menu focus driven by keys
 * on one device model, and the Pushwoosh object, tablet background and survey label. Each test
 * restarts or goes to the menu with its flags, then reads scene objects and the engine's event
 * log.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
    /// The store opens its build's offer wall (TNK has none to show); points earned there become coins when the game
    /// comes back.
    [Theory]
    [InlineData("useTNKOfferWall=true", null)]
    [InlineData("useYijifenOfferWall=true", "Yijifen")]
    [InlineData("useDianJinOfferWall=true", "DianJin")]
    [InlineData("useTapJoy=true", "Tapjoy")]
    public void OfferWallPointsBecomeSavedCoinsOnResumeAndTheStoreShowsThem(string wall, string shown)
    {
        Restart(wall);
        GoToMenu();
        LevelLoadFade.FadeAndLoadLevel("StoreMenu", 0.5f);
        WaitForScene("StoreMenu");
        Engine.Wait(1);
        Host.Click("Store_Store");
        Engine.Wait(2);
        // Shown walls are logged as "offer wall shown: name". Substring(18) keeps the name after
        // that 18-character prefix. SingleOrDefault gives null when no wall was shown, as in the
        // TNK case, and fails if more than one was.
        Assert.Equal(shown, Engine.Events.Where(e => e.StartsWith("offer wall shown: ")).Select(e => e.Substring(18)).SingleOrDefault());
        Assert.Equal("0", Find("Store_Money").guiText.text);

        // Every wall's points are set, so whichever wall the build uses has 100 to hand over. The
        // store label reads 100 after the first pause command, and the saved money is 100 after
        // the second and after a restart.
        TNKViewer.points = YijifenViewer.points = DianJinViewer.points = TapjoyAndroid.points = 100;
        Host.Run("pause");
        Engine.Frames(3);
        Assert.Equal("100", Find("Store_Money").guiText.text);
        Host.Run("pause");
        Engine.Frames(3);
        Assert.Equal(100, ConstInstance.getPlayerMoney());

        Restart();
        Assert.Equal(100, ConstInstance.getPlayerMoney());
    }

    [Fact]
    public void PushMessageShowsItsTextsAndOpenOpensItsPage()
    {
        Restart("useGCM=true");
        GoToMenu();
        Assert.False(Find("Message_OK").guiTexture.enabled);
        // The message's fields are split on "##". The title and body fill the message texts, and
        // the last field is the page that Message_Open opens.
        Host.Run("push 1##New stage##Stage 9 is out##http://news.example/stage9");
        Assert.Equal("New stage", Find("Message_Title").guiText.text);
        Assert.Equal("Stage 9 is out", Find("Message_Body").guiText.text);
        Assert.True(Find("Message_Value").guiText.enabled);
        Host.Click("Message_Open");
        Assert.Contains("URL opened: http://news.example/stage9", Engine.Events);
        Host.Click("Message_Cancel");
        Assert.False(Find("Message_Title").guiText.enabled);
        Assert.False(Find("Message_OK").guiTexture.enabled);
    }

    [Fact]
    public void XperiaPlayArrowsMoveTheMenuFocusAndXPressesTheButton()
    {
        // DEVICE_MODEL is set before the menu loads. It is cleared in finally, so later tests run
        // without it even when an assert fails.
        Environment.SetEnvironmentVariable("DEVICE_MODEL", "R800i");
        try
        {
            GoToMenu();
            Host.Key(KeyCode.DownArrow);
            Host.Key(KeyCode.JoystickButton0);
            Assert.True(Find("OptionPage").activeSelf);
            Host.Key(KeyCode.Escape);
            Assert.False(Find("OptionPage").activeSelf);

            Host.Key(KeyCode.UpArrow);
            Host.Key(KeyCode.JoystickButton0);
            Assert.True(Find("AboutPage").activeSelf);
            Assert.False(Engine.QuitRequested);
        }
        finally
        {
            Environment.SetEnvironmentVariable("DEVICE_MODEL", null);
        }
    }

    [Fact]
    public void PhoneTabletPushwooshAndSurveySwitchesFollowTheBuild()
    {
        GoToMenu();
        Assert.Null(Find("Pushwoosh"));
        Assert.True(Find("MainMenu_Background").activeSelf);
        Assert.False(Find("MainMenu_Background_Tablet").activeSelf);
        Assert.False(Find("SurveyInfo_Text").guiText.enabled);

        Restart("usePushwoosh=true");
        // The survey fields are set after Restart and before the menu loads.
        ConstInstance.isForSurvey = true;
        ConstInstance.forSurveyText = "Survey build";
        GoToMenu();
        Assert.NotNull(Find("Pushwoosh"));
        Assert.Equal("Survey build", Find("SurveyInfo_Text").guiText.text);
        Assert.True(Find("SurveyInfo_Text").guiText.enabled);
    }
}
