/*
 * Plays GameScene through SceneTest to check combat and rewards: tap attacks and criticals, the
 * hero's own attacks, enemy waves and their saved level, gold and gem payouts, potion drops and
 * the burning buff. Tests that want only tap damage set a very long auto-attack time and wait for
 * the row to settle first. Tests that swap CommonSetting's drop table put the old one back in a
 * finally block, so a failed assert does not leave the changed table behind.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests : SceneTest
{
    Player m_Player;

    void StartCombat(float autoAttack = 1000)
    {
        StartGame();
        m_Player = Object.FindObjectOfType<Player>();
        // 1000 s between auto attacks keeps the hero's own hits out of the test, so every hp
        // change comes from a tap.
        m_Player.m_AutoAttackTime = autoAttack;
        Host.Wait(1.5f);   // the row scrolls to the stop line and the last auto attack ends
    }

    static Hp Front() => EnemyMgr.GetInst().GetNearEnemy().GetComponent<Hp>();

    [Fact]
    public void TapOnAttackButtonHitsTheFrontEnemyWithWeaponAttackTimesMultAndShowsTheNumber()
    {
        StartCombat();
        Hp front = Front();
        front.SetHp(100, 100);
        // No crits and a multiplier of 3: weapon damage 1 times 3 takes 100 down to 97.
        m_Player.m_CriPer = 0;
        m_Player.m_AtkMult = 3;
        Tap("AttackButton");
        Assert.Equal(97, front.m_Hp);                                     // weapon 1 x 3
        var text = Object.FindObjectsOfType<TextMeshPro>().First(t => t.name == "DamageText");
        Assert.Equal("3", text.text);
        Assert.Equal(CommonSetting.GetInst().m_DamageColor, new Color(text.color.r, text.color.g, text.color.b));
        Assert.False(Find<Image>("CriticalPanel").enabled);
        Host.Wait(1);
        Assert.False(text.gameObject.activeSelf);                           // faded and back in the pool

        // At 100 percent every tap is critical, doubling the damage to 6 and bringing the crit
        // colour, flash panel, camera shake and hit effect.
        m_Player.m_CriPer = 100;
        Tap("AttackButton");
        Assert.Equal(91, front.m_Hp);                                     // 1 x crit 2 x 3
        Assert.True(Find<Image>("CriticalPanel").enabled);
        Assert.NotEqual(Vector3.zero, Camera.main.transform.localPosition); // shaking
        text = Object.FindObjectsOfType<TextMeshPro>().First(t => t.name == "DamageText");
        Assert.Equal("6", text.text);
        Assert.Equal(CommonSetting.GetInst().m_CriColor, new Color(text.color.r, text.color.g, text.color.b));
        Assert.Contains(Object.FindObjectsOfType<AutoDestroy>(), e => e.name == "CriHitEffect");
        Host.Wait(1);
        Assert.Equal(Vector3.zero, Camera.main.transform.localPosition);
        Assert.False(Find<Image>("CriticalPanel").enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HeroAttacksOnItsOwnWithTheDefaultAutoAttackTime()
    {
        StartGame();
        Hp front = Front();
        // A large pool keeps the front enemy alive through 3 s of default auto attacks; 2 damage
        // or more shows it was hit.
        front.SetHp(1000, 1000);
        Host.Wait(3);
        Assert.True(front.m_Hp <= 998, "no auto attack");
    }

    [Fact]
    public void WavesKeepARowAtTheStopLineMakeBossesAndSaveTheFrontEnemy()
    {
        GameState.SetInt("EnemyLv", 8);
        GameState.SetFloat("CurHp", 26);
        // Saved state puts the front enemy at level 8 with 26 hp and an hp step of 2.
        GameState.SetFloat("HpUp", 2);
        StartCombat();
        var enemies = EnemyMgr.GetInst().GetEnemys().OrderBy(e => e.transform.position.x).ToArray();
        Assert.Equal(3, enemies.Length);
        Assert.Equal(new[] { 8, 9, 10 }, enemies.Select(e => e.GetComponent<Enemy>().m_Lv));
        // Each level adds HpUp, so 26 at level 8 and 28 at 9; the level 10 enemy is the boss with
        // a far larger pool.
        Assert.Equal(new[] { 26f, 28f, 140f }, enemies.Select(e => e.GetComponent<Hp>().m_MaxHp));
        Assert.Equal("Boss", enemies[2].name);
        // The front enemy's left edge sits on the stop line at x -0.8, and the next one starts
        // clear of its right edge.
        Assert.Equal(-0.8f, enemies[0].GetComponent<SpriteRenderer>().bounds.min.x, 3);
        Assert.True(enemies[1].GetComponent<SpriteRenderer>().bounds.min.x > enemies[0].GetComponent<SpriteRenderer>().bounds.max.x);
        Assert.True(enemies[0].GetComponentInChildren<HpToGauge>() != null);
        Assert.Null(enemies[1].GetComponentInChildren<HpToGauge>());      // only the front bar shows
        // Building the wave leaves the saved level and hp on the front enemy rather than advancing
        // them.
        Assert.Equal(8, GameState.GetInt("EnemyLv"));
        Assert.Equal(26f, GameState.GetFloat("CurHp"));

        enemies[0].GetComponent<Hp>().SetHp(13, 26);
        Host.Step(2);
        // 13 of 26 hp leaves the gauge sprite at width 0.5 two steps later.
        Assert.Equal(0.5f, enemies[0].GetComponentInChildren<SpriteGauge>().m_Sr.size.x, 2);  // the bar at half
        enemies[0].GetComponent<Hp>().FeedDamage(100);
        Host.Wait(1.5f);
        var after = EnemyMgr.GetInst().GetEnemys().OrderBy(e => e.transform.position.x).ToArray();
        // The kill moves the row up: the old second enemy is now at the stop line, a new level 11
        // joins the back and the saved level becomes 9.
        Assert.Equal(new[] { 9, 10, 11 }, after.Select(e => e.GetComponent<Enemy>().m_Lv));
        Assert.Equal(143f, after[2].GetComponent<Hp>().m_MaxHp);          // after a boss the step is one more
        Assert.Equal(-0.8f, after[0].GetComponent<SpriteRenderer>().bounds.min.x, 3);
        Assert.Equal(9, GameState.GetInt("EnemyLv"));
        Assert.Empty(Host.Errors);
    }
}

public class RewardTests : SceneTest
{
    [Fact]
    public void KillPaysGoldByMaxHpAndGoldMultCountsTheKillAndDropsAPotionToPickUp()
    {
        StartGame();
        Object.FindObjectOfType<Player>().m_AutoAttackTime = 1000;
        Host.Wait(1.5f);
        var drops = CommonSetting.GetInst().m_DropItem;
        // One drop entry at 100 percent makes the potion drop certain.
        CommonSetting.GetInst().m_DropItem = new[] { new DropItem { m_Key = "BPotion", m_Percent = 100 } };
        try
        {
            GameState.SetFloat("GoldMult", 1.5f);
            ZFactory<GameObject>.Get("BPotion").GetComponent<RandomBounce>().m_RandRange = 0;   // straight up, clear of the HUD
            GameObject front = EnemyMgr.GetInst().GetNearEnemy();
            front.GetComponent<Enemy>().m_DiaDrop = false;
            // 1 hp lets one tap kill; max hp 120 times GoldMult 1.5 pays 180 gold.
            front.GetComponent<Hp>().SetHp(1, 120);
            int gold = GameState.GetInt("Gold");
            Tap("AttackButton");
            Assert.Equal(gold + 180, GameState.GetInt("Gold"));
            Assert.Equal(1, GameState.GetInt("EnemyKill"));
            Assert.Contains(Object.FindObjectsOfType<TextMeshPro>(), t => t.name == "CoinText" && t.text == "180");
            Assert.True(front == null);                                     // destroyed at the end of the frame

            var potion = Object.FindObjectOfType<Potion>();
            Assert.Equal("BPotion", potion.name);
            Host.Wait(0.3f);
            Tap("BPotion 2");                                              // still bouncing: a tap does nothing
            Assert.True(potion != null);
            Host.Wait(2.5f);
            Assert.Equal(-3f, potion.GetComponent<SpriteRenderer>().bounds.min.y, 1);   // resting on the drop line
            Tap("BPotion 2");
            Assert.True(potion == null);
            Assert.Equal(1, GameState.GetInt("BPotion"));
        }
        finally { CommonSetting.GetInst().m_DropItem = drops; }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GemEnemyPaysOneGemAndAnUntouchedDropPicksItselfUp()
    {
        StartGame();
        var drops = CommonSetting.GetInst().m_DropItem;
        CommonSetting.GetInst().m_DropItem = new[] { new DropItem { m_Key = "CPotion", m_Percent = 100 } };
        try
        {
            GameObject front = EnemyMgr.GetInst().GetNearEnemy();
            front.GetComponent<Enemy>().m_DiaDrop = true;
            GameState.SetInt("Dia", 999999999);
            front.GetComponent<Hp>().FeedDamage(1000000);
            // The gem count starts at its cap of 999999999, so the one gem paid leaves it
            // unchanged; a gem enemy pays no gold.
            Assert.Equal(999999999, GameState.GetInt("Dia"));               // capped
            Assert.Equal(0, GameState.GetInt("Gold"));
            Host.Step(1);
            Assert.Contains(Object.FindObjectsOfType<TextMeshPro>(), t => t.name == "DiaText" && t.text == "1");
            // Untouched for 8 s, the potion collects itself and adds one CPotion.
            Host.Wait(8);
            Assert.Null(Object.FindObjectOfType<Potion>());
            Assert.Equal(1, GameState.GetInt("CPotion"));
        }
        finally { CommonSetting.GetInst().m_DropItem = drops; }
    }

    [Fact]
    public void FullBurningGaugeDoublesAttackForItsTimeThenTheBarDrainsAndRefills()
    {
        StartGame();
        Player player = Object.FindObjectOfType<Player>();
        player.m_AutoAttackTime = 1000;
        Host.Wait(1.5f);
        player.m_BurningGauge = 0;
        // From an empty gauge at 50 a tap, two taps fill it, the first showing half the bar.
        player.m_TouchToBurning = 50;
        Tap("AttackButton");
        Assert.Equal(0.5f, Find<Image>("BurningGauge_Bar").fillAmount, 2);
        Host.Wait(0.5f);
        Tap("AttackButton");
        Host.Step(2);
        Assert.Equal(1, GameState.GetInt("BurningCount"));
        Assert.Equal(2f, player.m_AtkMult);
        Assert.True(Find<ShiningImage>("BurningGauge_Bar").enabled);
        Assert.True(Host.FindByName("BurningEffect").activeSelf);
        Assert.Equal("BurningSe", Sound.GetCurrentClipName(STYPE.Ambient));
        player.m_TouchToBurning = 0;                                       // auto attacks come back with the base stats
        Host.Wait(5.2f);                                                   // the buff lasts 5 s
        Assert.Equal(1f, player.m_AtkMult);
        Assert.Equal(0, player.m_BurningGauge);
        Assert.True(Find<Image>("BurningGauge_Bar").fillAmount > 0);      // draining over one second
        Host.Wait(1.1f);
        Assert.Equal(0f, Find<Image>("BurningGauge_Bar").fillAmount);
        Assert.Equal(string.Empty, Sound.GetCurrentClipName(STYPE.Ambient));
        player.m_TouchToBurning = 50;
        // Once drained, taps charge the gauge again from zero.
        Tap("AttackButton");
        Host.Wait(0.3f);
        Assert.Equal(0.5f, Find<Image>("BurningGauge_Bar").fillAmount, 2);   // fills again
        Assert.Empty(Host.Errors);
    }
}
