/*
 * Drives the main menu with the test host's clicks, keys, taps and drags, then checks the pages,
 * scenes, pause state, quit requests and saved settings that result. MainMenuTests covers the
 * About, Game Center, Play and Help paths, the terms prompt of a ko_KR start, and the
 * focus-and-click check that menu buttons share. MenuPageTests covers the link, rating and option
 * pages. Most tests begin with GoToMenu. Tests that check saving call Restart and then read
 * ConstInstance again, so a value counts as saved only if it survives that restart.
 */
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
        // Opening the page sets the handler's pause, and closing it through About_Close must clear
        // the pause again.
        Assert.True(menu.getPause());
        // While the page is up, Button_Quit only closes it and QuitRequested stays false. The same
        // click with no page open, at the end of the test, does request a quit.
        Host.Click("Button_Quit");
        Assert.False(page.activeSelf);
        Assert.False(Engine.QuitRequested);

        Host.Click("Button_About");
        Host.Click("About_Close");
        Assert.False(page.activeSelf);
        Assert.False(menu.getPause());

        Host.Click("Button_About");
        // The Escape key, which is also the Android back button in Unity, closes the page too.
        Host.Key(KeyCode.Escape);
        Assert.False(page.activeSelf);

        Host.Click("Button_About");
        // A tap at (20, 600) also closes it, and must not ask to quit.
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
        Host.Click("GameCenter_Achievements");
        Assert.False(Social.localUser.authenticated);
        // There are three clicks here: the one that opens the page and one on each of its two
        // buttons. With no local user signed in, they must log exactly three not-signed-in events,
        // and the page stays open through them.
        Assert.Equal(3, Engine.Events.Count(e => e == "Game Center sign-in asked: not signed in"));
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
        // The loading tip shows as soon as Play is clicked. The level-loaded event for
        // GameLevelSelect is only expected after a further second.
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
        // Pages read "n/5". Two Next clicks from 1/5 reach 3/5.
        Host.Click("Help_Next");
        Host.Click("Help_Next");
        Assert.Equal("3/5", number.text);
        Host.Click("Help_Previous");
        Assert.Equal("2/5", number.text);
        // A leftward drag, from x 700 to 300, turns forward like Help_Next, and the reverse drag
        // turns back.
        Host.Drag(700, 300, 300, 300);
        Assert.Equal("3/5", number.text);
        Host.Drag(300, 300, 700, 300);
        Assert.Equal("2/5", number.text);
        // From 2/5, two Previous clicks go to 1/5 and then wrap round to 5/5.
        Host.Click("Help_Previous");
        Host.Click("Help_Previous");
        Assert.Equal("5/5", number.text);
        Host.Click("Help_Quit");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void KoreanStartAsksForTheTermsOnceAndCancelQuits()
    {
        // After five seconds a ko_KR start is still on Logo, with Policy_OK shown waiting for an
        // answer. Cancel makes the engine request a quit.
        Restart("buildLocal=ko_KR");
        Engine.Wait(5);
        Assert.Equal("Logo", Application.loadedLevelName);
        Assert.True(Find("Policy_OK").guiTexture.enabled);
        Host.Click("Policy_Cancel");
        Assert.True(Engine.QuitRequested);

        Restart("buildLocal=ko_KR");
        Engine.Wait(5);
        // OK moves on to Main within a frame. Main then leads to MainMenu, where the ko_KR ratings
        // object appears.
        Host.Click("Policy_OK");
        Engine.Frames(1);
        Assert.Equal("Main", Application.loadedLevelName);
        WaitForScene("MainMenu");
        Engine.Frames(1);
        Assert.NotNull(Find("GameRatings_KR"));

        // A third start reaches Main with no click at all, so the earlier OK was kept across
        // restarts.
        Restart("buildLocal=ko_KR");
        WaitForScene("Main", 6);
    }

    [Fact]
    public void AButtonClicksOnceOnReleaseOverItAndNeverWhenReleasedOutside()
    {
        GoToMenu();
        // Wraps the title's texture in a CustomButton, so the two checks below colour it directly.
        CustomButton button = new CustomButton(Find("MainMenu_Title").guiTexture);
        int clicks = 0;
        // Runs the focus check and, only when that holds (&& short-circuits), the click check.
        // When both pass it counts one click, then steps one engine frame. clicks is shared with
        // the test through the closure.
        void Frame()
        {
            if (Utility.onButtonFocused_check(button, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)
                && Utility.onButtonClicked_check(button, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) clicks++;
            Engine.Step();
        }
        // A touch at (480, 500) over the title focuses it. Releasing gives exactly one click, a
        // further frame adds none, and the colour goes back to normal.
        Input.TouchDown(480, 500); Frame();
        Assert.Equal(ConstParameter.COLOR_FOCUSED, button.guiTexture.color);
        Frame();
        Input.TouchUp(); Frame();
        Assert.Equal(1, clicks);
        Frame();
        Assert.Equal(1, clicks);
        Assert.Equal(ConstParameter.COLOR_NORMAL, button.guiTexture.color);

        // Two presses must add no click: one that leaves the button before release, and one that
        // starts outside and is released over it.
        Input.TouchDown(480, 500); Frame();
        Input.TouchMove(100, 100); Frame();
        Input.TouchUp(); Frame();
        Input.TouchDown(100, 100); Frame();
        Input.TouchMove(480, 500); Frame();
        Input.TouchUp(); Frame();
        Assert.Equal(1, clicks);

        // Both checks answer a null button with false rather than throwing.
        Assert.False(Utility.onButtonFocused_check(null, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED));
        Assert.False(Utility.onButtonClicked_check(null, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED));
    }
}

public class MenuPageTests : GameTest
{
    [Fact]
    public void LinksOpenTheirUrlAndAnEmptyOneIsGreyedAndSkipped()
    {
        // webURL[1] is emptied before the menu loads. Link_n uses webURL[n-1]: Link_1 opens
        // webURL[0] and Link_4 opens webURL[3].
        ConstInstance.webURL[1] = "";
        GoToMenu();
        Host.Click("Button_Link");
        Host.Click("Link_1");
        Assert.Contains("URL opened: " + ConstInstance.webURL[0], Engine.Events);
        // Opening the link is also logged as a MyLinks analytics event that carries the URL.
        Assert.Contains(FlurryAndroid.events, e => e == "MyLinks {Website=" + ConstInstance.webURL[0] + "}");
        Assert.Equal(Find("LinkPage").GetComponent<GameWebHandler>().greyBtnColor, Find("Link_2").guiTexture.color);
        // The link with the empty URL shows the page's grey colour, and clicking it must add no
        // engine event.
        int events = Engine.Events.Count;
        Host.Click("Link_2");
        Assert.Equal(events, Engine.Events.Count);
        Host.Click("LinkClose");
        Assert.False(Find("LinkPage").activeSelf);
        Assert.False(Find("MainMenuButton").GetComponent<MainMenuHandler>().getPause());
    }

    [Fact]
    public void RatingOkPaysOnceAndBothAnswersAreRemembered()
    {
        GoToMenu();
        Host.Click("Button_Link");
        Host.Click("Link_4");
        // OK opens the rating URL and pays 10000 coins, and the link page stays open.
        Host.Click("Rating_OK");
        Assert.Contains("URL opened: " + ConstInstance.webURL[3], Engine.Events);
        Assert.Equal(10000, ConstInstance.getPlayerMoney());
        Assert.True(Find("LinkPage").activeSelf);

        // After a restart the bonus flag is saved. Link_4 no longer shows the rating page, so the
        // bonus is not paid twice.
        Restart();
        Assert.Equal(1, ConstInstance.hasRatingBonus);
        Assert.Equal(10000, ConstInstance.getPlayerMoney());
        GoToMenu();
        Host.Click("Button_Link");
        Host.Click("Link_4");
        Assert.False(Find("RatingPage").activeSelf);
        Assert.Equal(10000, ConstInstance.getPlayerMoney());
    }

    [Fact]
    public void RatingCancelPaysNothingButIsRemembered()
    {
        GoToMenu();
        Host.Click("Button_Link");
        Host.Click("Link_4");
        Host.Click("Rating_Cancel");
        Assert.DoesNotContain(Engine.Events, e => e.StartsWith("URL opened"));
        // Cancel still sets the saved flag, but money stays at 0.
        Restart();
        Assert.Equal(1, ConstInstance.hasRatingBonus);
        Assert.Equal(0, ConstInstance.getPlayerMoney());
    }

    [Fact]
    public void SoundSliderActsAtOnceAcceptKeepsItAndCancelRestoresIt()
    {
        GoToMenu();
        Host.Click("Button_Option");
        Host.Click("Option_TabEffect");
        // On the effect tab, a drag from x 700 to 500 sets the volume to about 0.09 straight away,
        // before any Accept.
        Host.Drag(700, 350, 500, 350);
        Assert.InRange(AudioAmountManager.GetManagerSoundVolume(), 0.08f, 0.10f);
        Host.Click("Option_Accept");
        Assert.False(Find("OptionPage").activeSelf);

        Restart();
        GoToMenu();
        Assert.InRange(AudioAmountManager.GetManagerSoundVolume(), 0.08f, 0.10f);
        Host.Click("Button_Option");
        Host.Click("Option_TabEffect");
        // A drag to x 760 raises the volume above 0.9 while dragging. Cancel restores the accepted
        // value, which the settings array holds at index 2 as 9, matching the 0.08–0.10 volume.
        Host.Drag(500, 350, 760, 350);
        Assert.True(AudioAmountManager.GetManagerSoundVolume() > 0.9f);
        Host.Click("Option_Cancel");
        Assert.InRange(AudioAmountManager.GetManagerSoundVolume(), 0.08f, 0.10f);
        Assert.Equal(9, ConstInstance.getGameSetting()[2]);
    }

    [Fact]
    public void TheEffectLevelButtonsShowTheChosenLevel()
    {
        GoToMenu();
        Host.Click("Button_Option");
        Host.Click("Option_TabEffect");
        Host.Click("Option_EffectNormal");
        Host.Tap(300, 200); // a touch beside the buttons
        // The chosen Normal button keeps the normal colour and High shows as disabled, even after
        // the stray tap.
        Assert.Equal(Paladin.Util.ConstParameter.COLOR_NORMAL, Find("Option_EffectNormal").guiTexture.color);
        Assert.Equal(Paladin.Util.ConstParameter.COLOR_DISABLED, Find("Option_EffectHigh").guiTexture.color);
    }

    [Fact]
    public void TheDebugPageStaysShutInAReleaseBuild()
    {
        GoToMenu();
        Host.Click("Button_Option");
        // Two touches held together on the option page for two frames must leave the debug
        // background off and draw nothing through the immediate-mode GUI.
        Input.TouchDown(300, 300, 0);
        Input.TouchDown(600, 300, 1);
        Engine.Frames(2);
        Assert.False(Find("Option_DebugBackground").guiTexture.enabled);
        Assert.Empty(GUI.Drawn);
    }
}
