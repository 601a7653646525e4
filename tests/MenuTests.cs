/*
 * Drives the started game through the achievement list, the menu's ad reward and daily check-in,
 * the option sliders and the kill-based background change. Each test pokes GameState counters,
 * steps frames and taps buttons by name, then reads GameState keys, label text and active flags.
 * Several taps only take effect once an earlier pet unlock popup has been dismissed, so the order
 * of steps matters.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchieveMenuTests : SceneTest
{
    [Fact]
    public void AchievementPaysAtFullProgressThenMovesOnLoopsOrEnds()
    {
        StartGame();
        Assert.False(Host.FindByName("AchieveAlram", true).activeSelf);
        GameState.SetInt("EnemyKill", 10);
        GameState.SetInt("BurningCount", 1);
        // Setting the counters alone lights the alarm, with no frame step in between.
        Assert.True(Host.FindByName("AchieveAlram").activeSelf);
        Host.Step(2);
        Tap("PetUnlockOk");                                                 // the 10th kill also unlocked a pet
        Host.Step(2);
        Tap("AchieveButton");
        Host.Wait(1.5f);
        Assert.Equal("Hunter I", Row("AchieveNode0", "AchieveName"));
        Assert.Equal("10/10", Row("AchieveNode0", "Progress"));
        Assert.Equal(1f, Host.FindByName("AchieveNode0").transform.Find("ProgressBar").GetComponent<Image>().fillAmount);
        Tap("AchieveNode0/Button");
        // The first level pays 5 gems and moves the row to level 1, whose target of 100 is
        // measured against the same 10 kills.
        Assert.Equal(5, GameState.GetInt("Dia"));
        Assert.Equal(1, GameState.GetInt("Achieve0"));
        Assert.Equal("Hunter II", Row("AchieveNode0", "AchieveName"));
        Assert.Equal("10/100", Row("AchieveNode0", "Progress"));
        Tap("AchieveNode0/Button");
        Assert.Equal(5, GameState.GetInt("Dia"));                          // not full: nothing
        GameState.SetInt("EnemyKill", 150);
        Host.Step(2);
        Tap("PetUnlockOk");                                                 // and unlocked the other pets
        Host.Step(2);
        Assert.Equal("100/100", Row("AchieveNode0", "Progress"));
        Tap("AchieveNode0/Button");
        // The second level pays 20 more, so 5 + 20 = 25.
        Assert.Equal(25, GameState.GetInt("Dia"));
        Assert.Equal(-1, GameState.GetInt("Achieve0"));                     // the last level: finished
        Tap("AchieveNode0/Button");
        Assert.Equal(25, GameState.GetInt("Dia"));                          // paid once
        Assert.Equal(150, GameState.GetInt("EnemyKill"));                   // the kill counter is kept

        // Row 1 pays one stone and goes back to level 0 instead of finishing.
        Tap("AchieveNode1/Button");
        Assert.Equal(1, GameState.GetInt("Stone"));
        Assert.Equal(0, GameState.GetInt("BurningCount"));                  // cleared for the next time
        Assert.Equal(0, GameState.GetInt("Achieve1"));

        GameState.SetInt("SkinCount", 1);
        Tap("AchieveNode2/Button");
        Assert.Equal(-1, GameState.GetInt("Achieve2"));                     // not looping: finished
        Assert.Equal(35, GameState.GetInt("Dia"));
        // With Stone set just below 999999999, one payout must still add exactly one stone,
        // however far BurningCount has gone past its target.
        GameState.SetInt("Stone", 999999990);
        GameState.SetInt("BurningCount", 5);
        Tap("AchieveNode1/Button");
        Assert.Equal(999999991, GameState.GetInt("Stone"));
        GameState.SetInt("EnemyKill", 0);
        // With kills back at 0 and BurningCount cleared, no row is full, so the alarm turns off.
        Assert.False(Host.FindByName("AchieveAlram", true).activeSelf);

        // A two-level asset is built in code and swapped into row 1. Once KeyA's level has been
        // paid, the row must show KeyB's counter, 0/5, even though KeyA is raised afterwards.
        var twoKeys = ScriptableObject.CreateInstance<AchieveData>();
        twoKeys.name = "TwoKeys";
        twoKeys.m_RewardKey = "Dia";
        twoKeys.m_Data = new[] { new AchieveData.Data { m_ValueKey = "KeyA", m_MaxValue = 1 },
            new AchieveData.Data { m_ValueKey = "KeyB", m_MaxValue = 5 } };
        var row = Host.FindByName("AchieveNode1").GetComponentInChildren<OnAchieveButton>();
        row.m_Data = twoKeys;
        GameState.SetInt("KeyA", 1);
        // m_Data is replaced on a live row, so UpdateLv is called by hand to make the row re-read
        // its level before the tap.
        row.UpdateLv();
        Tap("AchieveNode1/Button");
        GameState.SetInt("KeyA", 3);
        Assert.Equal("0/5", Row("AchieveNode1", "Progress"));               // the last level's counter is let go
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MenuRewardAdPaysGemsThenCountsDownAndCheckInPaysOnceADay()
    {
        StartGame();
        Tap("MenuButton");
        Host.Step(2);
        Assert.Equal("10", TextOf("RewardDia"));
        Assert.False(Active("RewardBlind"));
        // The ad pays 10 gems once and then covers the button with a blind and an mm:ss countdown
        // near five minutes. The end time is stored in RewardTime as DateTime.ToBinary text.
        Tap("RewardButton");
        Assert.Equal(10, GameState.GetInt("Dia"));
        Host.Step(1);
        Assert.True(Active("RewardBlind"));
        Assert.Matches("^0[45]:[0-5][0-9]$", TextOf("RewardTime"));
        Tap("RewardButton");
        Assert.Equal(10, GameState.GetInt("Dia"));                          // still counting down
        var until = DateTime.FromBinary(long.Parse(GameState.GetString("RewardTime")));
        Assert.InRange((until - DateTime.Now).TotalMinutes, 4.9, 5.1);

        // Check-in pays 20 gems (10 to 30) and stores its next allowed time in CheckTime in the
        // same format.
        Tap("CheckButton");
        Assert.Equal(30, GameState.GetInt("Dia"));
        var next = DateTime.FromBinary(long.Parse(GameState.GetString("CheckTime")));
        Assert.InRange((next - DateTime.Today.AddDays(1)).TotalMilliseconds, 0, 1);   // the next local midnight
        Host.Step(1);
        Assert.True(Active("CheckBlind"));
        Tap("CheckButton");
        Assert.Equal(30, GameState.GetInt("Dia"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OptionSlidersChangeVolumesAtOnceOkSavesAndCancelRestores()
    {
        StartGame();
        Tap("MenuButton");
        Host.Step(2);
        Tap("OptionButton");
        Host.Step(2);
        Assert.True(Active("MenuOption"));
        Assert.False(Active("MenuMain"));
        // A tap at a slider's centre sets 0.5. Slider moves reach Sound at once, and OptionOk
        // writes them to GameState.
        Tap("BgmSlider");                                                   // pressed in the middle
        Find<Slider>("SeSlider").value = 0.6f;
        Assert.Equal(0.5f, Sound.GetVolume(STYPE.Bgm));
        Assert.Equal(0.6f, Sound.GetVolume(STYPE.Se));
        Tap("OptionOk");
        Host.Step(2);
        Assert.False(Active("MenuOption"));
        Assert.Equal(0.5f, GameState.GetFloat("BgmVolume", 1));
        Assert.Equal(0.6f, GameState.GetFloat("SeVolume", 1));

        Tap("OptionButton");
        Host.Step(2);
        Find<Slider>("BgmSlider").value = 0.9f;
        Assert.Equal(0.9f, Sound.GetVolume(STYPE.Bgm));
        // Cancel restores the last saved volumes. The ambient channel is expected to carry the
        // saved Se value, 0.6.
        Tap("OptionCancel");
        Host.Step(2);
        Assert.Equal(0.5f, Sound.GetVolume(STYPE.Bgm));
        Assert.Equal(0.6f, Sound.GetVolume(STYPE.Ambient));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BackgroundChangesEveryChangeKill()
    {
        StartGame();
        // Each 20 kills moves BgIndex on by one: 20 kills give 1 and 40 give 2. The new background
        // fades in over the old one, which is switched off once the fade ends.
        GameState.SetInt("EnemyKill", 20);
        Host.Wait(0.5f);
        Assert.True(Host.FindByName("Bg1").activeSelf);
        Assert.True(Host.FindByName("Bg0").activeSelf);                     // fading in over the old one
        Assert.Equal(1, GameState.GetInt("BgIndex"));
        Assert.InRange(Find<SpriteRenderer>("Cloud").color.a, 0.3f, 0.7f);   // the cloud layer fades in with it
        Host.Wait(1);
        Assert.False(Host.FindByName("Bg0", true).activeSelf);
        // The cloud layer is fully shown with background 1 and hidden with background 2.
        Assert.Equal(1f, Find<SpriteRenderer>("Cloud").color.a);
        GameState.SetInt("EnemyKill", 40);
        Host.Wait(1.5f);
        Assert.Equal(2, GameState.GetInt("BgIndex"));
        Assert.Equal(0f, Find<SpriteRenderer>("Cloud").color.a);
    }
}
