using System.Linq;
using Paladin.GUI;
using Paladin.Util;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void AboutPageOpensAndEachWayOfClosingItGivesTheMenuBack()
    {
        GoToMenu();
        GameObject page = Find("AboutPage");
        MainMenuHandler menu = Find("MainMenuButton").GetComponent<MainMenuHandler>();
        Host.Click("Button_About");
        Assert.True(page.activeSelf);
        Assert.True(menu.getPause());
        Host.Click("Button_Quit");
        Assert.False(page.activeSelf);
        Assert.False(Engine.QuitRequested);

        Host.Click("Button_About");
        Host.Click("About_Close");
        Assert.False(page.activeSelf);
        Assert.False(menu.getPause());

        Host.Click("Button_About");
        Host.Key(KeyCode.Escape);
        Assert.False(page.activeSelf);

        Host.Click("Button_About");
        Host.Tap(20, 600);
        Assert.False(page.activeSelf);
        Assert.False(Engine.QuitRequested);

        Host.Click("Button_Quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void GameCenterPageAsksToSignInAndClosesWithBack()
    {
        GoToMenu();
        Host.Click("Button_GameCenter");
        Assert.True(Find("GameCenterPage").activeSelf);
        Host.Click("GameCenter_Leaderboards");
        Assert.False(Social.localUser.authenticated);
        Assert.True(Find("GameCenterPage").activeSelf);
        Host.Key(KeyCode.Escape);
        Assert.False(Find("GameCenterPage").activeSelf);
        Assert.False(Find("MainMenuButton").GetComponent<MainMenuHandler>().getPause());
    }

    [Fact]
    public void PlayLoadsLevelSelectThroughTheLoadingFade()
    {
        GoToMenu();
        Host.Click("Button_Play");
        Assert.True(ConstInstance.loadingTipObject.activeSelf);
        Engine.Wait(1);
        Assert.Contains("level loaded: GameLevelSelect", Engine.Events);
    }

    [Fact]
    public void HelpTurnsPagesBothWaysAndQuitReturnsToTheMenu()
    {
        GoToMenu();
        Host.Click("Button_Help");
        Assert.Equal("MainMenuHelp", Application.loadedLevelName);
        GUIText number = Find("Help_PageNumber").guiText;
        Assert.Equal("1/5", number.text);
        Host.Click("Help_Next");
        Host.Click("Help_Next");
        Assert.Equal("3/5", number.text);
        Host.Click("Help_Previous");
        Assert.Equal("2/5", number.text);
        Host.Drag(700, 300, 300, 300);
        Assert.Equal("3/5", number.text);
        Host.Drag(300, 300, 700, 300);
        Assert.Equal("2/5", number.text);
        Host.Click("Help_Previous");
        Host.Click("Help_Previous");
        Assert.Equal("5/5", number.text);
        Host.Click("Help_Quit");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void KoreanStartAsksForTheTermsOnceAndCancelQuits()
    {
        Restart("buildLocal=ko_KR");
        Engine.Wait(5);
        Assert.Equal("Logo", Application.loadedLevelName);
        Assert.True(Find("Policy_OK").guiTexture.enabled);
        Host.Click("Policy_Cancel");
        Assert.True(Engine.QuitRequested);

        Restart("buildLocal=ko_KR");
        Engine.Wait(5);
        Host.Click("Policy_OK");
        Engine.Frames(1);
        Assert.Equal("Main", Application.loadedLevelName);
        WaitForScene("MainMenu");
        Engine.Frames(1);
        Assert.NotNull(Find("GameRatings_KR"));

        Restart("buildLocal=ko_KR");
        WaitForScene("Main", 6);
    }

    [Fact]
    public void AButtonClicksOnceOnReleaseOverItAndNeverWhenReleasedOutside()
    {
        GoToMenu();
        CustomButton button = new CustomButton(Find("MainMenu_Title").guiTexture);
        int clicks = 0;
        void Frame()
        {
            if (Utility.onButtonFocused_check(button, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)
                && Utility.onButtonClicked_check(button, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) clicks++;
            Engine.Step();
        }
        Input.TouchDown(480, 500); Frame();
        Assert.Equal(ConstParameter.COLOR_FOCUSED, button.guiTexture.color);
        Frame();
        Input.TouchUp(); Frame();
        Assert.Equal(1, clicks);
        Frame();
        Assert.Equal(1, clicks);
        Assert.Equal(ConstParameter.COLOR_NORMAL, button.guiTexture.color);

        Input.TouchDown(480, 500); Frame();
        Input.TouchMove(100, 100); Frame();
        Input.TouchUp(); Frame();
        Input.TouchDown(100, 100); Frame();
        Input.TouchMove(480, 500); Frame();
        Input.TouchUp(); Frame();
        Assert.Equal(1, clicks);

        Assert.False(Utility.onButtonFocused_check(null, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED));
        Assert.False(Utility.onButtonClicked_check(null, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED));
    }
}
