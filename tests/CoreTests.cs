/*
 * Checks core pieces alone: the state handling SpriteColorAnim runs on, the AlramIcon pulse, and
 * GameState's clamping, listeners and save and load. Frame counts assume 60 steps a second.
 */
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
    [Fact]
    public void FsmStateStartsAfterStartRestartsOnEnableAndStopsOnStopState()
    {
        SpriteColorAnim anim = null;
        Host.Build(() =>
        {
            var go = new GameObject("Bg");
            go.AddComponent<SpriteRenderer>();
            anim = go.AddComponent<SpriteColorAnim>();
            anim.m_Duration = 1;
            anim.m_Type = ColorAnim.PlayType.Loop;
            anim.m_Gradient = new Gradient();
            anim.m_Gradient.SetKeys(new[] { new GradientColorKey(Color.black, 0), new GradientColorKey(Color.white, 1) },
                new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) });
        });
        SpriteRenderer sr = anim.m_Sr;
        Assert.Equal(Color.white, sr.color);         // awake and enabled, but the state waits for Start
        // One step for Start, then 30 frames of 1/60 s reach half a second, the middle of the
        // black-to-white gradient, so red is near 0.5.
        Host.Step(31);
        Assert.InRange(sr.color.r, 0.45f, 0.55f);      // half way through the gradient after half a second

        anim.gameObject.SetActive(false);
        sr.color = Color.red;
        Host.Step(5);
        Assert.Equal(Color.red, sr.color);           // disabled: the state is stopped
        anim.gameObject.SetActive(true);
        Host.Step(1);
        Assert.NotEqual(Color.red, sr.color);        // re-enabled after Start: the state runs again

        anim.Stop(false);
        Assert.False(anim.IsPlaying());
        sr.color = Color.red;
        Host.Step(5);
        Assert.Equal(Color.red, sr.color);

        anim.m_Type = ColorAnim.PlayType.Clamp;
        anim.Play();
        // In Clamp mode the 1 s run is over within 62 steps, after which the state stops.
        Host.Step(62);
        Assert.False(anim.IsPlaying());
        anim.gameObject.SetActive(false);
        anim.gameObject.SetActive(true);
        Host.Step(1);
        Assert.True(anim.IsPlaying());                 // auto-play starts over from the gradient's start
        Assert.True(sr.color.r < 0.1f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AlramIconPulseRunsAsAStateAndStopRestoresTheScale()
    {
        AlramIcon icon = null;
        Host.Build(() =>
        {
            icon = new GameObject("Icon").AddComponent<AlramIcon>();
            icon.m_Scale = 2;
            icon.m_ScaleDuration = 0.5f;
            icon.m_ShiningEffect = new ShiningEffect[0];
            icon.m_EnableObj = new GameObject[0];
        });
        Host.Step(1);
        icon.Play();
        Host.Step(15);
        // With m_Scale 2 over 0.5 s, a quarter second in has the scale past 1.4.
        Assert.True(icon.transform.localScale.x > 1.4f);
        // Stop puts the scale back to one even in the middle of the pulse.
        icon.Stop();
        Host.Step(5);
        Assert.Equal(Vector3.one, icon.transform.localScale);
    }

    [Fact]
    public void GameStateClampsNotifiesAndSurvivesSaveAndLoad()
    {
        int heard = -1;
        GameState.SetIntAction("Gold", v => heard = v);
        GameState.AddInt("Gold", 5);
        Assert.Equal(5, heard);
        // Adding the max to 5 clamps at 999999999 instead of overflowing; adding -2000000000
        // clamps at 0 and still notifies.
        GameState.AddInt("Gold", 999999999, 0, 999999999);
        Assert.Equal(999999999, GameState.GetInt("Gold"));
        GameState.AddInt("Gold", -2000000000, 0, 999999999);
        Assert.Equal(0, heard);
        UnityEngine.Events.UnityAction<int> other = v => heard = 42;
        GameState.SetIntAction("Dia", other);
        // Once removed, the Dia listener no longer fires, so heard keeps its 0.
        GameState.RemoveIntAction("Dia", other);
        GameState.SetInt("Dia", 7);
        Assert.Equal(0, heard);

        GameState.SetFloat("BgmVolume", 0.25f);
        GameState.SetString("CheckTime", "12345");
        GameState.Save();
        GameState.SetInt("Dia", 1);
        // Load restores the saved values, undoing the unsaved Dia of 1; an absent key returns the
        // default given.
        GameState.Load();
        Assert.Equal(7, GameState.GetInt("Dia"));
        Assert.Equal(0.25f, GameState.GetFloat("BgmVolume", 1));
        Assert.Equal("12345", GameState.GetString("CheckTime", ""));
        Assert.Equal(3, GameState.GetInt("Missing", 3));
    }
}
