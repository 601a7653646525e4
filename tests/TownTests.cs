/*
 * Exercises the smith, the church and rebirth. Weapons are bought with gold, church rows spend
 * stones on buffs held by Player, GameState multipliers and PotionSystem, and rebirth trades kills
 * for stones and resets the run. One test checks input layering: an open panel keeps taps off the
 * field, and the pet unlock popup sits above the panel. The alarms on the town buttons follow
 * GameState with no frame step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmithChurchTests : SceneTest
{
    [Fact]
    public void SmithBuysTheNextWeaponWhenGoldSufficesAndLightsItsAlarm()
    {
        StartGame();
        Assert.False(Host.FindByName("SmithAlram", true).activeSelf);
        GameState.SetInt("Gold", 150);
        Assert.True(Host.FindByName("SmithAlram").activeSelf);            // gold reached the next cost
        Tap("SmithButton");
        Host.Wait(2);
        // SmithCost shows the gold held and the next weapon's cost, 100 for weapon 1 and 500 for
        // weapon 2.
        Assert.StartsWith("Gold 1", TextOf("SmithCost"));
        Assert.EndsWith("/ Next 100", TextOf("SmithCost"));
        Assert.Equal(6, Host.FindByName("WeaponGrid").transform.childCount);   // five weapons and "preparing"
        Tap("UpButton");
        Assert.Equal(1, GameState.GetInt("PlayerWeapon"));
        Assert.InRange(GameState.GetInt("Gold"), 50, 60);
        Assert.Equal("Weapon1_Attack1", Object.FindObjectOfType<Player>().m_MeleeAtk[0].m_AniName);
        Assert.False(Host.FindByName("SmithAlram", true).activeSelf);
        Host.Wait(1);
        // After the purchase the grid slides to x -300 to show weapon 1.
        Assert.Equal(-300f, ((RectTransform)Host.FindByName("WeaponGrid").transform).anchoredPosition.x, 1);  // slid to it
        Assert.Contains("not enough gold", TextOf("SmithCost"));
        Tap("UpButton");
        Assert.Equal(1, GameState.GetInt("PlayerWeapon"));                 // 500 needed

        GameState.SetInt("Gold", 999999);
        // Weapon 4 is the last one. Closing and reopening the panel makes it re-read the level,
        // after which Next reads 0 and UpButton does nothing.
        GameState.SetInt("PlayerWeapon", 4);
        Tap("SmithBack");
        Host.Wait(1.5f);
        Tap("SmithButton");
        Host.Wait(2);
        Tap("UpButton");
        Assert.Equal(4, GameState.GetInt("PlayerWeapon"));                 // the last weapon
        Assert.Contains("Next 0", TextOf("SmithCost"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnOpenPanelCoversTheFieldAndThePetPopupCoversThePanel()
    {
        StartGame();
        Player player = Object.FindObjectOfType<Player>();
        player.m_AutoAttackTime = 1000;                                     // only taps attack
        Tap("SmithButton");
        Host.Wait(2);
        float gauge = player.m_BurningGauge;
        Tap("AttackButton");
        Assert.Equal(gauge, player.m_BurningGauge);                         // the field is behind the panel
        Tap("SmithBack");
        Host.Wait(1.5f);
        Tap("ChurchButton");
        Host.Wait(2);
        GameState.SetInt("Stone", 100);
        // Ten kills unlock Pet0 and raise its popup, so the church tap underneath must not buy
        // anything.
        GameState.SetInt("EnemyKill", 10);
        Host.Step(2);
        Tap("ChurchNode0/Button");
        Assert.Equal(0, GameState.GetInt("Church01"));                      // the unlock popup is on top
    }

    [Fact]
    public void ChurchRowSpendsStonesToRaiseItsBuffOnTheHeroUpToMax()
    {
        StartGame();
        Player player = Object.FindObjectOfType<Player>();
        Tap("ChurchButton");
        Host.Wait(2);
        Assert.Equal("Attack", Row("ChurchNode0", "Name"));
        Assert.Equal("1", Row("ChurchNode0", "Button/Cost"));
        // A church level costs stones equal to the level being bought: 1, then 2, which leaves 97
        // of 100.
        Tap("ChurchNode0/Button");
        Assert.Equal(0, GameState.GetInt("Church01"));                      // no stones
        GameState.SetInt("Stone", 100);
        Tap("ChurchNode0/Button");
        Tap("ChurchNode0/Button");
        Assert.Equal(2, GameState.GetInt("Church01"));
        Assert.Equal(97, GameState.GetInt("Stone"));                        // costs 1, then 2
        // Attack gains 10% per level, so level 2 gives 1.2 and shows 30% as the next value.
        Assert.Equal(1.2f, player.m_AtkMult, 3);
        Assert.Equal("Lv.2", Row("ChurchNode0", "NowLv"));
        Assert.Equal("30%", Row("ChurchNode0", "NextValue"));

        // One level on each other row raises crit chance to 11 and crit damage to 2.2, and cuts
        // the auto-attack wait to 0.95. It also sets the gold, potion duration, burning duration
        // and stone bonus multipliers to 1.1.
        Tap("ChurchNode1/Button");
        Assert.Equal(11f, player.m_CriPer, 3);
        Tap("ChurchNode2/Button");
        Assert.Equal(2.2f, player.m_CriMult, 3);
        Tap("ChurchNode3/Button");
        Assert.Equal(0.95f, player.m_AutoAttackTime, 3);
        Tap("ChurchNode4/Button");
        Assert.Equal(1.1f, GameState.GetFloat("GoldMult"), 3);
        Tap("ChurchNode5/Button");
        Assert.Equal(1.1f, Object.FindObjectOfType<PotionSystem>().m_DurationMult, 3);
        Tap("ChurchNode6/Button");
        Assert.Equal(1.1f, player.m_BurningDurationMult, 3);
        Tap("ChurchNode7/Button");
        Assert.Equal(1.1f, GameState.GetFloat("StoneBonusMult"), 3);

        // Church08 backs row 7. At 10 the row shows MAX, and a tap spends nothing.
        GameState.SetInt("Church08", 10);
        Tap("ChurchBack");
        Host.Wait(1.5f);
        Tap("ChurchButton");
        Host.Wait(2);
        Assert.Equal("MAX", Row("ChurchNode7", "NowLv"));
        int stones = GameState.GetInt("Stone");
        Tap("ChurchNode7/Button");
        Assert.Equal(stones, GameState.GetInt("Stone"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ReinButtonWarnsBelowTheKillsThenRebirthGrantsStonesAndResetsTheRun()
    {
        GameState.SetInt("EnemyKill", 5);
        StartGame();
        Assert.False(Host.FindByName("ChurchAlram", true).activeSelf);
        Tap("ChurchButton");
        Host.Wait(2);
        // With too few kills, ReinButton only shows a warning, which hides itself within 2.2
        // seconds.
        Tap("ReinButton");
        Assert.True(Active("ReinWarning"));
        Host.Wait(2.2f);
        Assert.False(Active("ReinWarning"));

        GameState.SetInt("EnemyKill", 100);
        Assert.True(Host.FindByName("ChurchAlram").activeSelf);
        Host.Step(2);
        Tap("PetUnlockOk");                                                 // the kills unlocked the pets
        GameState.SetInt("Gold", 500);
        GameState.SetInt("APotion", 3);
        GameState.SetInt("PlayerWeapon", 2);
        GameState.SetInt("Pet0", 4);
        GameState.SetInt("BgIndex", 2);
        Tap("ReinButton");
        Host.Step(2);
        Assert.True(Active("ReinPanel"));
        Assert.Equal("100", TextOf("ReinKill"));
        // The stone rate runs from 10% of kills at 10 kills to 100% at 1000. For 100 kills,
        // InverseLerp gives 90/990 ≈ 0.091, the rate is 0.1 + 0.9 × 0.091 ≈ 0.182, and the reward
        // rounds to 18 stones.
        int stones = Mathf.RoundToInt(100 * Mathf.Lerp(0.1f, 1, Mathf.InverseLerp(10, 1000, 100)));
        Assert.Equal(stones.ToString(), TextOf("ReinStone"));
        Assert.Equal("20", TextOf("ReinDia"));
        // NormalRein pays the stones and freezes time under a white fade. It then resets gold,
        // potions, weapon, pet levels (back to 1), kills and background, and adds one to
        // ReinCount.
        Tap("NormalRein");
        Assert.Equal(stones, GameState.GetInt("Stone"));
        Assert.Equal(0f, Time.timeScale);                                   // white fade over a frozen game
        Host.Wait(2);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("ChurchPanel"));
        // Gold and kills are checked as ranges because the new run starts fighting during the
        // wait.
        Assert.InRange(GameState.GetInt("Gold"), 0, 50);
        Assert.Equal(0, GameState.GetInt("APotion"));
        Assert.Equal(0, GameState.GetInt("PlayerWeapon"));
        Assert.Equal(1, GameState.GetInt("Pet0"));
        Assert.Equal(1, GameState.GetInt("ReinCount"));
        Assert.InRange(GameState.GetInt("EnemyKill"), 0, 2);
        Assert.True(Host.FindByName("Bg0").activeSelf);
        Assert.Equal(0, GameState.GetInt("BgIndex"));                       // saved as shown
        Assert.InRange(EnemyMgr.GetInst().GetNearEnemy().GetComponent<Enemy>().m_Lv, 0, 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AdRebirthMultipliesTheStones()
    {
        GameState.SetInt("EnemyKill", 20);
        GameState.SetInt("Pet0", 1);                                        // no unlock popup over the panel
        StartGame();
        Tap("ChurchButton");
        Host.Wait(2);
        Tap("ReinButton");
        Host.Step(2);
        GameState.SetInt("EnemyKill", 20);
        Tap("AdRein");
        Assert.Equal(10, GameState.GetInt("Stone"));                         // 20 kills x 0.11 rounds to 2, x 5
        Host.Wait(2);
        Assert.False(Active("ChurchPanel"));
    }
}
