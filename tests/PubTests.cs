/*
 * Covers the pub. Pets unlock when EnemyKill reaches their threshold, then level up with gold and
 * raise Player's attack; the lancer tab sells skins for gems and equips owned ones. The Pet0,
 * Skin1, Skin and SkinCount keys record each outcome, and the rows' text, colours and sprites show
 * the panel refreshing.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PubTests : SceneTest
{
    [Fact]
    public void PetUnlocksAtItsKillCountThenLevelsWithGoldAndBuffsTheHero()
    {
        GameState.SetInt("EnemyKill", 9);
        StartGame();
        Player player = Object.FindObjectOfType<Player>();
        Assert.False(Host.FindByName("Pet0", true).activeSelf);
        Tap("PubButton");
        Host.Wait(2);
        Assert.True(Active("PetPanel"));
        Assert.True(Host.FindByName("PetNode0").transform.Find("Require").gameObject.activeSelf);
        Assert.Equal("Unlocks at 10 kills", Row("PetNode0", "Require/NumFormat"));
        Assert.Equal(Color.grey, Host.FindByName("PetNode0").transform.Find("Name").GetComponent<TMP_Text>().color);
        GameState.SetInt("Gold", 1000);
        Tap("PetNode0/Button");
        // The -1 default tells an unset Pet0 apart from any level.
        Assert.Equal(-1, GameState.GetInt("Pet0", -1));                    // locked: nothing
        Assert.Equal(1000, GameState.GetInt("Gold"));
        Tap("PubBack");
        Host.Wait(1.5f);

        // Crossing the threshold sets Pet0 to level 1, shows the pet and opens the unlock popup
        // even with the pub closed.
        GameState.AddInt("EnemyKill", 1);                                   // the 10th kill
        Host.Step(1);
        Assert.Equal(1, GameState.GetInt("Pet0"));
        Assert.True(Active("PetUnlockPopup"));
        Assert.Equal("Baby Dragon", TextOf("PetUnlockName"));
        Assert.True(Host.FindByName("Pet0").activeSelf);
        // Level 1 adds 5% attack and level 2 adds 10%, with the next level shown as +15%.
        Assert.Equal(1.05f, player.m_AtkMult, 3);
        GameState.SetInt("Gold", 1000);
        // PubAlram shows whether gold covers the next pet level: 1000 covers the cost of 50, and 0
        // does not.
        Assert.True(Host.FindByName("PubAlram").activeSelf);               // gold covers the next level
        Tap("PetUnlockOk");
        Host.Step(2);
        Assert.False(Active("PetUnlockPopup"));

        Tap("PubButton");
        Host.Wait(2);
        Assert.False(Host.FindByName("PetNode0").transform.Find("Require").gameObject.activeSelf);
        Assert.Equal("50", Row("PetNode0", "Button/Cost"));
        Tap("PetNode0/Button");
        Assert.Equal(2, GameState.GetInt("Pet0"));
        // The level costs 50, but kills during the wait earn gold, so the balance can land above
        // 950.
        Assert.InRange(GameState.GetInt("Gold"), 950, 970);
        Assert.Equal(1.1f, player.m_AtkMult, 3);
        Assert.Equal("Lv.2", Row("PetNode0", "NowLv"));
        Assert.Equal("Attack +15%", Row("PetNode0", "NextValue"));
        GameState.SetInt("Gold", 0);
        Assert.False(Host.FindByName("PubAlram", true).activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LancerPanelBuysSkinsWithGemsSelectsOwnedOnesAndSwitchesBack()
    {
        StartGame();
        Player player = Object.FindObjectOfType<Player>();
        Tap("PubButton");
        Host.Wait(2);
        Tap("LancerButton");
        Host.Wait(1.5f);
        Assert.True(Active("LancerPanel"));
        Assert.False(Active("PetPanel"));
        Assert.Equal("Golden Lancer", Row("SkinNode1", "Name"));
        Assert.Equal("100", Row("SkinNode1", "Button/Cost"));
        GameState.SetInt("Dia", 50);
        Tap("SkinNode1/Button");
        Assert.Equal(0, GameState.GetInt("Skin1"));                         // not enough gems
        GameState.SetInt("Dia", 150);
        Tap("SkinNode1/Button");
        Assert.Equal(1, GameState.GetInt("Skin1"));
        Assert.Equal(1, GameState.GetInt("Skin"));
        Assert.Equal(1, GameState.GetInt("SkinCount"));
        Assert.Equal(50, GameState.GetInt("Dia"));
        // Buying equips the skin at once. Skin 1 swaps the attack animations and sets GoldMult to
        // 1.2, and the row's button sprite reads InBattle for the equipped skin and Entry
        // otherwise.
        Assert.Equal("Skin1_Attack1", player.m_AtkAni[0]);
        Assert.Equal(1.2f, GameState.GetFloat("GoldMult"), 3);
        Assert.Equal("InBattle", Host.FindByName("SkinNode1").transform.Find("Button").GetComponent<Image>().sprite.name);
        Tap("SkinNode0/Button");
        Assert.Equal(0, GameState.GetInt("Skin"));                          // owned: just selected
        Assert.Equal(50, GameState.GetInt("Dia"));
        Assert.Equal("Entry", Host.FindByName("SkinNode1").transform.Find("Button").GetComponent<Image>().sprite.name);

        // PetButton and LancerButton switch tabs inside the open pub, and PubBack closes the whole
        // pub from either tab.
        Tap("PetButton");
        Host.Wait(1.5f);
        Assert.True(Active("PetPanel"));
        Tap("PubBack");
        Host.Wait(1.5f);
        Assert.False(Active("PubPanel"));
        Assert.Empty(Host.Errors);
    }
}
