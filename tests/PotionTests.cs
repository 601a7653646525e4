/*
 * Exercises the three potion buttons. A stocked potion is used up to start its buff on Player, and
 * an empty one opens PotionPanel to buy more with gems or an ad. While one buff runs, the other
 * buttons show a full cooldown image and ignore taps until it ends.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PotionTests : SceneTest
{
    [Fact]
    public void PotionInStockStartsItsBuffShowsCooldownAndLocksTheOthersUntilItEnds()
    {
        GameState.SetInt("APotion", 1);
        GameState.SetInt("BPotion", 1);
        StartGame();
        Player player = Object.FindObjectOfType<Player>();
        Assert.False(Find<Image>("Plus").enabled);                          // the A button's plus icon: in stock
        Tap("APotion");
        Assert.Equal(0, GameState.GetInt("APotion"));
        // Potion A doubles attack and renames the attack state until the buff ends.
        Assert.Equal(2f, player.m_AtkMult);
        Assert.Equal("DoubleAttack", player.m_AtkState);
        Assert.True(Find<PotionPlusIcon>("APotion").m_Image.enabled);      // none left
        Assert.Equal(0f, Find<ImageHSB>("APotion").m_Saturation);          // greyed at zero
        Host.Wait(2);
        // The fill counts down with the buff's remaining time: about 0.8 two seconds in, with the
        // buff over by 10.5 seconds.
        float fill = Host.FindByName("APotion").transform.Find("CoolTime").GetComponent<Image>().fillAmount;
        Assert.InRange(fill, 0.7f, 0.85f);
        Assert.Equal(1f, Host.FindByName("BPotion").transform.Find("CoolTime").GetComponent<Image>().fillAmount);
        Tap("BPotion");
        Assert.Equal(1, GameState.GetInt("BPotion"));                       // locked out meanwhile
        Host.Wait(8.5f);
        Assert.Equal(1f, player.m_AtkMult);
        Assert.Equal("Attack", player.m_AtkState);
        Assert.Equal(0f, Host.FindByName("BPotion").transform.Find("CoolTime").GetComponent<Image>().fillAmount);
        Tap("BPotion");
        // Potion B sets the critical chance to 100.
        Assert.Equal(100f, player.m_CriPer);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CPotionRemovesTheAutoAttackWait()
    {
        GameState.SetInt("CPotion", 1);
        StartGame();
        Tap("CPotion");
        Assert.Equal(0f, Object.FindObjectOfType<Player>().m_AutoAttackTime);
    }

    [Fact]
    public void EmptyPotionOpensThePanelWhichSellsForGemsOrAnAd()
    {
        StartGame();
        Tap("CPotion");
        Host.Step(2);
        Assert.True(Active("PotionPanel"));
        Assert.Equal("Swift Potion", TextOf("PotionName"));
        Assert.Equal("Attacks without waiting.", TextOf("PotionDesc"));
        // Ten gems buy three potions. With 9 gems the purchase is refused and the panel stays
        // open; with 25 the purchase leaves 15.
        Assert.Equal("10", TextOf("PotionDiaCost"));
        Assert.Equal("Buy 3", TextOf("PotionDiaNum"));
        GameState.SetInt("Dia", 9);
        Tap("PotionDia");
        Assert.Equal(0, GameState.GetInt("CPotion"));                       // not enough gems
        Assert.True(Active("PotionPanel"));
        GameState.SetInt("Dia", 25);
        Tap("PotionDia");
        Host.Step(2);
        Assert.Equal(3, GameState.GetInt("CPotion"));
        Assert.Equal(15, GameState.GetInt("Dia"));
        Assert.False(Active("PotionPanel"));

        Tap("APotion");
        Host.Step(2);
        // The ad option grants a single potion and closes the panel.
        Tap("PotionAd");
        Assert.Equal(1, GameState.GetInt("APotion"));
        Assert.False(Active("PotionPanel"));
        Assert.Empty(Host.Errors);
    }
}
