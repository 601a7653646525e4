/*
 * Checks persistence. On quit and on pause, GameState is written to GameState.txt in m_SaveDir as
 * tab-separated key and value lines. A new start after Host.Reset must restore currencies,
 * equipment, pets, buffs, background, volume and the enemy row. The last test covers the cheat
 * button and the S and K cheat keys.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : SceneTest
{
    [Fact]
    public void QuitSavesAndTheNextStartResumesTheGame()
    {
        StartGame();
        Player player = Object.FindObjectOfType<Player>();
        GameState.SetInt("Gold", 1234);
        GameState.SetInt("Dia", 56);
        GameState.SetInt("Stone", 7);
        GameState.SetInt("APotion", 2);
        GameState.SetInt("PlayerWeapon", 2);
        GameState.SetInt("Skin", 1);
        GameState.SetInt("Skin1", 1);
        GameState.SetInt("Pet0", 3);
        GameState.SetInt("Church01", 2);
        GameState.SetInt("BgIndex", 1);
        Sound.SetVolume(STYPE.Bgm, 0.4f);
        // Option.Save stores the volume so it outlasts the reset.
        Option.Save();
        // The burning gauge is a Player field, so finding it in the file shows the player's own
        // save also ran on quit.
        player.m_BurningGauge = 42;
        // The front enemy's level is noted so the resumed enemy row can be compared with it.
        int level = EnemyMgr.GetInst().GetNearEnemy().GetComponent<Enemy>().m_Lv;
        Tap("MenuButton");
        Host.Step(2);
        Tap("QuitButton");
        Assert.True(Host.QuitRequested);
        Assert.True(QuitChecker.m_IsQuitting);
        Assert.Contains("BurningGauge\t42", File.ReadAllText(Path.Combine(m_SaveDir, "GameState.txt")));

        // Host.Reset clears the running game, so GameState.Load, the start scene and a tap must
        // rebuild everything from the file.
        Host.Reset();
        GameState.Load();
        App.Scenes.Start();
        Host.Step(1);
        Tap("StartText");
        Host.Wait(3);
        player = Object.FindObjectOfType<Player>();
        // Values the running game keeps raising are checked as ranges, because the hero fights
        // during the three-second wait.
        Assert.InRange(GameState.GetInt("Gold"), 1234, 1400);               // the hero's kills since add a little
        Assert.InRange(GameState.GetInt("Dia"), 56, 58);
        Assert.Equal(2, GameState.GetInt("APotion"));
        Assert.InRange(player.m_BurningGauge, 42, 48);
        Assert.Equal("Weapon2_Attack1", player.m_MeleeAtk[0].m_AniName);
        Assert.Equal("Skin1_Attack1", player.m_AtkAni[0]);
        Assert.True(Host.FindByName("Pet0", true).activeSelf);
        Assert.False(Host.FindByName("Pet1", true).activeSelf);
        Assert.Equal(1.2f * 1.15f, player.m_AtkMult, 3);                  // church attack 20%, pet 15%
        Assert.Equal(1.2f, GameState.GetFloat("GoldMult"), 3);            // skin 1: gold 20%
        Assert.True(Host.FindByName("Bg1", true).activeSelf);
        Assert.Equal(0.4f, Sound.GetVolume(STYPE.Bgm));
        Assert.InRange(EnemyMgr.GetInst().m_EnemyLv - 3, level, level + 2);  // the row resumes at the saved front enemy
    }

    [Fact]
    public void PausingSaves()
    {
        StartGame();
        GameState.SetInt("Gold", 99);
        Object.FindObjectOfType<Player>().m_BurningGauge = 46;
        Host.Pause(true);
        string saved = File.ReadAllText(Path.Combine(m_SaveDir, "GameState.txt"));
        Assert.Contains("Gold\t99", saved);
        Assert.Contains("BurningGauge\t46", saved);                        // the player's own save runs too
    }

    [Fact]
    public void CheatButtonFillsEverythingAndCheatKeysAddTheirValue()
    {
        StartGame();
        GameState.SetInt("Gold", 5);
        Tap("CheatButton");
        Assert.Equal(99, GameState.GetInt("APotion"));
        Assert.Equal(99, GameState.GetInt("CPotion"));
        Assert.Equal(999999999, GameState.GetInt("Gold"));
        Assert.Equal(999999999, GameState.GetInt("Dia"));
        Assert.Equal(10000000, GameState.GetInt("Stone"));
        Assert.Equal(99, Object.FindObjectOfType<Player>().m_BurningGauge);

        // S adds 100 stones on key down only, while K adds a kill on every frame it is held. Three
        // frames therefore give +100 stones and 3 kills.
        Input.SetKey(KeyCode.S, true);
        Host.Step(3);
        Input.SetKey(KeyCode.S, false);
        Assert.Equal(10000100, GameState.GetInt("Stone"));                 // once per press
        Input.SetKey(KeyCode.K, true);
        Host.Step(3);
        Input.SetKey(KeyCode.K, false);
        Assert.Equal(3, GameState.GetInt("EnemyKill"));                    // every frame held
    }
}
