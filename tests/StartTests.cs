/*
 * Starts from StartScene, which must load the saved GameState and volume. A tap then changes the
 * label and loads GameScene only after the fade. The second test opens each town panel in turn and
 * checks that it slides in, types out its dialogue and blocks the menu button until it is closed.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void StartScreenLoadsSaveAndOptionsThenTapLoadsGameSceneBehindTheFade()
    {
        GameState.SetFloat("BgmVolume", 0.3f);
        GameState.SetInt("Gold", 77);
        GameState.Save();
        // Gold is zeroed after saving, so reading 77 later can only come from the load at start.
        GameState.SetInt("Gold", 0);
        App.Scenes.Start();
        Host.Step(1);
        Assert.Equal("Touch to start", TextOf("StartText"));
        Assert.Equal(77, GameState.GetInt("Gold"));
        Assert.Equal(0.3f, Sound.GetVolume(STYPE.Bgm));

        Tap("StartText");
        Assert.Equal("Loading...", TextOf("StartText"));
        // The scene stays until the fade ends, between 0.5 and 1.1 seconds after the tap.
        Host.Wait(0.5f);
        Assert.Equal("StartScene", Host.ActiveSceneName);   // held back until the fade-out ends
        Host.Wait(0.6f);
        Assert.Equal("GameScene", Host.ActiveSceneName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TownButtonsOpenOnePanelAtATimeAndBackSlidesItOut()
    {
        StartGame();
        Assert.Equal("Bgm", Sound.GetCurrentClipName(STYPE.Bgm));
        Assert.False(Active("SmithPanel"));
        foreach (string town in new[] { "Smith", "Church", "Pub", "Achieve" })
        {
            Tap(town + "Button");
            Host.Wait(2.5f);
            Assert.True(Active(town + "Panel"));
            var window = (RectTransform)Host.FindByName(town + "Window").transform;
            Assert.NotEqual(-1500, window.anchoredPosition.y);           // slid in
            if (town != "Achieve")
                Assert.Equal(Find<DialogText>(town + "Dialog").m_Text, TextOf(town + "Dialog"));   // typed out
            Tap("MenuButton");                                            // ignored while a panel is open
            Host.Step(2);
            Assert.False(Active("MenuPanel"));
            Tap(town + "Back");
            Host.Wait(1.5f);
            Assert.False(Active(town + "Panel"));
        }
        Tap("MenuButton");
        Host.Step(3);
        Assert.True(Active("MenuPanel"));
        Tap("MenuBack");
        Host.Step(3);
        Assert.False(Active("MenuPanel"));
        Assert.Empty(Host.Errors);
    }
}
