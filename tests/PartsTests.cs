/*
 * Checks small presentation components. A potion buff's sprite must fade with the buff, and a set
 * of UI helpers, built into a bare scene through Host.Build and App.Kit, must colour, enable or
 * move their targets. The last two tests skip StartGame; they make a canvas, attach the component
 * with its fields set, step frames and inspect colours, enabled flags and positions.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests : SceneTest
{
    [Fact]
    public void BuffEffectsFadeInWithTheBuffAndOutWhenItEnds()
    {
        // The potion must be in stock so the tap starts the buff rather than opening the potion
        // shop.
        GameState.SetInt("APotion", 1);
        StartGame();
        Tap("APotion");
        SpriteRenderer effect = Find<SpriteRenderer>("APotionEffect");
        // Each fade takes between 0.15 and 0.45 seconds: alpha is mid-range at 0.15 and settled at
        // 0.45.
        Host.Wait(0.15f);
        Assert.InRange(effect.color.a, 0.3f, 0.7f);
        Host.Wait(0.3f);
        Assert.Equal(1f, effect.color.a);
        Object.FindObjectOfType<PotionSystem>().ClearBuff();
        Host.Wait(0.15f);
        Assert.InRange(effect.color.a, 0.3f, 0.7f);
        Host.Wait(0.3f);
        // Once faded out, the effect object is deactivated rather than left at zero alpha.
        Assert.False(effect.gameObject.activeSelf);
    }

    [Fact]
    public void SmallUiPartsColourTheirTargets()
    {
        Text version = null, text = null;
        ZToggle toggle = null;
        Image left = null, right = null, image = null;
        ScrollRect scroll = null;
        SpriteRenderer effectSr = null, fadeSr = null;
        Host.Build(() =>
        {
            var canvas = App.StartSceneBuilder.Canvas(App.StartSceneBuilder.Camera());
            version = App.Kit.Ui("Version", canvas, 0, 0, 200, 50).AddComponent<Text>();
            version.gameObject.AddComponent<VersionText>();
            toggle = App.Kit.Img("Toggle", canvas, 0, 0, 50, 50).gameObject.AddComponent<ZToggle>();
            scroll = App.Kit.Ui("Scroll", canvas, 0, 0, 400, 100).AddComponent<ScrollRect>();
            scroll.content = (RectTransform)App.Kit.Ui("Content", scroll.transform, -200, 0, 1000, 100).transform;
            scroll.content.pivot = new Vector2(0, 0.5f);                    // left-pivoted content, at the left end
            var arrows = scroll.gameObject.AddComponent<UpdateScrollArrow>();
            arrows.m_ScrollRect = scroll;
            arrows.m_LeftArrow = left = App.Kit.Img("Left", canvas, -220, 0, 20, 20);
            arrows.m_RightArrow = right = App.Kit.Img("Right", canvas, 220, 0, 20, 20);
            image = App.Kit.Img("Blink", canvas, 0, 0, 50, 50);
            var ica = image.gameObject.AddComponent<ImageColorAnim>();
            ica.m_Duration = 1;
            ica.m_Gradient = App.Kit.Gradient(Color.white, Color.red);
            text = App.Kit.Ui("Label", canvas, 0, 0, 200, 50).AddComponent<Text>();
            text.gameObject.AddComponent<Outline>();
            var tca = text.gameObject.AddComponent<TextColorAnim>();
            tca.m_Duration = 1;
            tca.m_Gradient = App.Kit.Gradient(Color.white, new Color(0, 0, 1, 0));
            effectSr = App.Kit.Sr("Flash", null, 0, 0);
            var sce = effectSr.gameObject.AddComponent<SpriteColorEffect>();
            sce.m_TargetSr = new[] { effectSr };
            sce.m_Duration = 1;
            sce.m_Gradient = App.Kit.Gradient(Color.black, Color.white);
            fadeSr = App.Kit.Sr("Fading", null, 0, 0);
            fadeSr.gameObject.AddComponent<ColorDestroyEffect>().m_Sr = fadeSr;
            fadeSr.GetComponent<ColorDestroyEffect>().m_Duration = 0.5f;
        });
        // 31 frames are expected to bring the one-second colour animations to about their
        // midpoint, so each gradient channel reads near 0.5. They are also expected to finish the
        // 0.5-second fade.
        Host.Step(31);
        // VersionText writes "Version " followed by Application.version into its Text.
        Assert.Equal("Version " + Application.version, version.text);
        Assert.Equal(Color.white, toggle.GetComponent<Image>().color);
        toggle.isOn = false;
        // An on ZToggle tints its Image white and an off one mid grey.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), toggle.GetComponent<Image>().color);
        Assert.False(left.enabled);                                        // at the left end: only the right arrow
        Assert.True(right.enabled);
        // Moving the scroll to the right end swaps which arrow is enabled after one frame.
        scroll.horizontalNormalizedPosition = 1;
        Host.Step(1);
        Assert.True(left.enabled);
        Assert.False(right.enabled);
        // The gradient runs from white to red, so green falls from 1 toward 0 and reads about 0.5
        // halfway.
        Assert.InRange(image.color.g, 0.4f, 0.6f);
        Assert.InRange(text.color.a, 0.4f, 0.6f);
        // The Outline's alpha follows the text's animated alpha.
        Assert.Equal(text.color.a, text.GetComponent<Outline>().effectColor.a);
        Assert.InRange(effectSr.color.r, 0.4f, 0.6f);
        // Deactivating the object puts the target back to the colour it had before the effect
        // started, white here.
        effectSr.gameObject.SetActive(false);
        Assert.Equal(Color.white, effectSr.color);                          // back to the original colour
        Assert.False(fadeSr.gameObject.activeSelf);                         // faded out and pooled
    }

    [Fact]
    public void TestPanelSlidesInAndItsBackButtonClosesIt()
    {
        TestPanel panel = null;
        Host.Build(() =>
        {
            var canvas = App.StartSceneBuilder.Canvas(App.StartSceneBuilder.Camera());
            panel = App.Kit.Img("TestPanel", canvas, 0, 0, 600, 600).gameObject.AddComponent<TestPanel>();
            // App.Kit.Ani with -1500 gives the panel an offset to slide in from. After one second
            // it must rest at the anchored origin.
            panel.m_PanelAni = new[] { App.Kit.Ani(panel.gameObject, -1500) };
            panel.m_BackButton = App.Kit.Button("TestBack", panel.transform, 200, 200, 100, 60, "Back");
        });
        Host.Wait(1);
        Assert.Equal(Vector2.zero, ((RectTransform)panel.transform).anchoredPosition);
        Tap("TestBack");
        Host.Wait(1);
        Assert.False(panel.gameObject.activeSelf);
    }
}
