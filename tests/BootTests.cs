/*
 * Boot and menu tests that drive the program in simulated time. Each test starts from the fresh
 * run that GameTest's constructor makes. It then advances frames with Engine.Wait (seconds),
 * Engine.Frames, Engine.Step or WaitForScene, and checks scene names, the Engine.Events log and
 * component state. Tests that run Program.Main swap a Console stream and restore it in a finally
 * block, so a failing assertion cannot leave it redirected.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void LogoShowsItsFramesThenLoadsMainAndTheMenu()
    {
        DisplayLogo logo = Find("Logo").GetComponent<DisplayLogo>();
        Engine.Wait(0.15f);
        Assert.Equal("Logo/logo_1", logo.guiTexture.texture.name);
        Engine.Wait(1.5f);
        Assert.Equal("Logo", Application.loadedLevelName);
        // WaitForScene runs at most 30 frames per second given, so Main must load within 60 frames
        // and MainMenu within 60 more.
        WaitForScene("Main", 2);
        WaitForScene("MainMenu", 2);
        // Two more frames let the additive MainMenuButton load be logged; Assert.Equal compares
        // the whole list, so any other load in between fails.
        Engine.Frames(2);
        Assert.Equal(new[] { "level loaded: Logo", "level loaded: Main", "level loaded: MainMenu", "level loaded additively: MainMenuButton" }, Engine.Events);
        Assert.NotNull(Find("MainMenuButton").GetComponent<MainMenuHandler>());
        Assert.Contains(FlurryAndroid.events, e => e.StartsWith("BuildInfo {Device="));
    }

    [Fact]
    public void FadeWithTheLoadingObjectShowsATipAndLoadsOnce()
    {
        WaitForScene("MainMenu");
        Engine.Wait(1);
        GameObject loading = ConstInstance.loadingTipObject;
        Assert.False(loading.activeSelf);

        LevelLoadFade.FadeAndLoadLevel("Logo", 0.5f);
        // This second request comes while the first fade runs and must not load Main. Skip(3)
        // below passes over the boot's Logo, Main and MainMenu loads, so only a load caused here
        // could match.
        LevelLoadFade.FadeAndLoadLevel("Main", 0.5f);
        Assert.True(loading.activeInHierarchy);
        string tip = loading.GetComponent<LoadingHandler>().gui_tip.text;
        Assert.NotEmpty(tip);
        Assert.All(tip.Split('\n'), line => Assert.True(line.Length <= 36));

        WaitForScene("Logo", 1);
        Assert.Equal("MainMenu", ConstInstance.beforeSceneName);
        // The fade flag stays set after the new scene loads and is cleared within the next second.
        Assert.True(ConstInstance.isFadeLoadingLevel);
        Engine.Wait(1);
        Assert.False(ConstInstance.isFadeLoadingLevel);
        Assert.False(loading.activeSelf);
        // Assert.True on a Unity object uses its bool conversion, so the object is hidden but not
        // destroyed.
        Assert.True(loading);
        Assert.DoesNotContain("level loaded: Main", Engine.Events.Skip(3));
    }

    [Fact]
    public void MenuMusicPlaysThroughTheAudioManager()
    {
        WaitForScene("MainMenu");
        Engine.Wait(0.6f);
        AudioSource music = Find("Music").GetComponent<AudioSource>();
        Assert.Equal("AudioAmountManager", music.transform.parent.name);
        Assert.True(music.isPlaying);
        Assert.Equal("Sound/MainMenu", music.clip.name);
        Engine.Wait(3);
        Assert.True(music.isPlaying);
        // the music source given again keeps its volume at the manager's share of its own
        AudioAmountManager.SetManagerMusicVolume(0.5f);
        float volume = music.volume;
        AudioAmountManager.AddMusic(music, music.clip, AudioPriorityKind.NORMAL, false, true);
        // The repeated add checks that the manager's share is not applied again on each call.
        AudioAmountManager.AddMusic(music, music.clip, AudioPriorityKind.NORMAL, false, true);
        Assert.Equal(volume, music.volume);
    }

    [Fact]
    public void ASettingOfTheWrongFormEndsTheHostLikeAnUnknownOne()
    {
        var error = new System.IO.StringWriter();
        System.IO.TextWriter before = System.Console.Error;
        System.Console.SetError(error);
        // A malformed value for useIAPStore makes Main return 2 and print only this message.
        try { Assert.Equal(2, Program.Main(new[] { "useIAPStore=1" })); }
        finally { System.Console.SetError(before); }
        Assert.Equal("not a value of useIAPStore: 1", error.ToString().Trim());
    }

    /// A command with a word missing or a number of the wrong form is reported, as a value refused at `add` is, and
    /// the host goes on; the refused value is dropped, so the next `add` attaches the component.
    [Fact]
    public void AWrongCommandIsReportedAndTheHostGoesOn()
    {
        var output = new System.IO.StringWriter();
        System.IO.TextWriter before = System.Console.Out;
        System.IO.TextReader input = System.Console.In;
        System.Console.SetOut(output);
        System.Console.SetIn(new System.IO.StringReader(
            "tap 3\nwait x\nset Movie PlayMovie playButton Nothing\nadd PlayMovie Movie\nadd PlayMovie Movie\nquit\n"));
        try { Assert.Equal(0, Program.Main(new string[0])); }
        finally { System.Console.SetOut(before); System.Console.SetIn(input); Engine.OnEvent = null; }
        Assert.Equal(new[] { "* level loaded: Logo", "a word is missing: tap 3", "not a number: wait x", "no object named Nothing" },
            output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
        Assert.Single(Find("Movie").GetComponents<PlayMovie>());
    }

    [Fact]
    public void TheMenuBlinksOnTheFirstVisitOnly()
    {
        WaitForScene("MainMenu");
        Engine.Frames(1);
        GUITexture play = Find("Button_Play").guiTexture;
        GUITexture blink = Find("MainMenu_TouchToStart").guiTexture;
        float least = 1, most = 0;
        // These 140 frames are under five seconds at 30 frames per second. Throughout, the play
        // button stays hidden, while the touch-to-start alpha must fall below 0.1 and rise above
        // 0.9.
        for (int i = 0; i < 140; i++)
        {
            Engine.Step();
            Assert.False(play.enabled);
            least = Mathf.Min(least, blink.color.a);
            most = Mathf.Max(most, blink.color.a);
        }
        Assert.True(least < 0.1f && most > 0.9f);
        // Host.Click refuses the hidden button with ArgumentException, so no click can start the
        // game during the blink.
        Assert.Throws<System.ArgumentException>(() => Host.Click("Button_Play"));
        Engine.Wait(1.5f);
        Assert.True(play.enabled);
        Engine.Wait(1);
        Assert.Null(Find("MainMenu_TouchToStart"));

        // On a second visit the play button shows within three frames, and the touch-to-start
        // object is not there.
        Application.LoadLevel("MainMenu");
        Engine.Frames(3);
        Assert.True(Find("Button_Play").guiTexture.enabled);
        Engine.Wait(1.2f);
        Assert.Null(Find("MainMenu_TouchToStart"));
    }
}
