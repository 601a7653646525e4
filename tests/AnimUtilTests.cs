/*
 * Drives animation and utility helpers through the test host: each test builds its objects in a
 * Host.Build callback, fills locals declared before it, then advances time with Host.Wait or
 * Host.Step before checking state. The first two tests cover Animator2D, AniTiming, Animator3D and
 * SimpleAnimator playback, the third covers ArrayUtil, and the last mixes bounds, sprite creation,
 * touch, camera, button naming, ObjectArray and a scene reset that rebuilds its registered scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimUtilTests : GameTest
{
    [Fact]
    public void ZAnimatorRestartsOnlyANewStateAndAnimator3DTintsOnlyItsOwnObject()
    {
        Animator2D anim2 = null;
        Animator3D anim3 = null;
        AniTiming timing = null;
        Host.Build(() =>
        {
            var go = new GameObject("Hero");
            go.AddComponent<Animator>();
            App.Kit.Sr("Body", go.transform, 0, 0);
            anim2 = go.AddComponent<Animator2D>();
            timing = go.AddComponent<AniTiming>();
            timing.m_Anim = go.GetComponent<Animator>();
            // The checks below show CheckTiming false at the start of Run and true 0.6 s in, once
            // the normalized time has passed this 0.5 mark.
            timing.m_Time = 0.5f;
            var model = App.Kit.Sr("Model", null, 0, 0);
            model.gameObject.AddComponent<Animator>();
            anim3 = model.gameObject.AddComponent<Animator3D>();
        });
        anim2.Play("Run");
        Assert.True(anim2.IsPlaying());
        Assert.False(timing.CheckTiming());
        Host.Wait(0.6f);
        Assert.True(timing.CheckTiming());
        anim2.Play("Run");                                                  // the same state goes on
        // At 0.6 s a normalized time of 0.55 to 0.65 means a clip near one second long whose
        // progress the repeated Play kept.
        Assert.InRange(anim2.GetNormalizedTime(), 0.55f, 0.65f);
        Host.Wait(0.5f);
        Assert.False(anim2.IsPlaying());
        anim2.Stop();
        anim2.Play("Run");                                                  // after Stop it starts again
        Assert.True(anim2.IsPlaying());
        // The copy is taken while both are white, so the checks below show that SetColor changes
        // only the material on anim3's own renderer.
        Animator3D copy = Object.Instantiate(anim3);
        anim3.SetColor(Color.green);
        Assert.Equal(Color.green, anim3.GetRenderer().material.color);
        Assert.Equal(Color.white, copy.GetRenderer().material.color);      // the copy keeps its own colour
    }

    [Fact]
    public void SimpleAnimatorLoopsEndsOneShotsAndNamesStatesAfterTheAt()
    {
        SimpleAnimator anim = null;
        SpriteRenderer sr = null;
        Host.Build(() =>
        {
            sr = App.Kit.Sr("Hero", null, 0, 0);
            // As the checks read it, 4 frames at 0.1 s make a 0.4 s looping Idle: 0.15 s lands on
            // frame index 1, and at 0.45 s the loop has wrapped to a normalized time under 0.3.
            anim = App.Prefabs.Animator(sr.gameObject, sr, new[] { "Idle" }, 4, 0.1f, true);
            // The text after the @ becomes the state name, which is why this clip is later played
            // as Attack.
            var attack = new GameObject("Hero@Attack", typeof(SimpleAniClip)).GetComponent<SimpleAniClip>();
            attack.m_Loop = false;
            attack.m_Delay = 0.1f;
            // Added out of order so IntSort must order by the number after the underscore;
            // compared as text, a_10 would sort before a_2.
            foreach (string name in new[] { "a_10", "a_2", "a_1" }) attack.AddSprite(App.Kit.Sprite(name));
            attack.IntSort();
            Assert.Equal(new[] { "a_1", "a_2", "a_10" }, attack.m_Sprite.Select(s => s.name));
            anim.AddState(attack);
        });
        anim.Play("Idle");
        Host.Wait(0.15f);
        Assert.Equal("Idle_1", sr.sprite.name);
        Host.Wait(0.3f);
        Assert.True(anim.IsPlaying());                                      // looped round
        Assert.InRange(anim.GetNormalizedTime(), 0f, 0.3f);
        anim.Play("Attack");
        // Three frames at 0.1 s make a 0.3 s clip; at speed 2 it takes 0.15 s, so it still plays
        // at 0.1 s, has ended at 0.2 s and rests on its last frame, a_10.
        anim.Speed = 2;
        Host.Wait(0.1f);
        Assert.True(anim.IsPlaying());
        Host.Wait(0.1f);
        Assert.False(anim.IsPlaying());                                     // 0.3 s at double speed
        Assert.Equal("a_10", sr.sprite.name);
        anim.Play("Missing");
        Assert.Equal(string.Empty, anim.m_State);
        anim.FlipY = true;
        Assert.True(sr.flipY);
    }

    [Fact]
    public void ArrayUtilShufflesBySeedAndEditsArrays()
    {
        // Equal results for seed 7, a sorted result of 0 to 9 and an order unlike the input show a
        // repeatable permutation that loses and duplicates nothing.
        int[] a = ArrayUtil.ShuffleArray(Enumerable.Range(0, 10).ToArray(), 7);
        int[] b = ArrayUtil.ShuffleArray(Enumerable.Range(0, 10).ToArray(), 7);
        Assert.Equal(a, b);
        Assert.Equal(Enumerable.Range(0, 10), a.OrderBy(x => x));
        Assert.NotEqual(Enumerable.Range(0, 10), a);
        var s1 = App.Kit.Sprite("s1");
        var s2 = App.Kit.Sprite("s2");
        Assert.Equal(new[] { s1, s2 }, ArrayUtil.GetDistinctValues(new[] { s1, null, s2, s1 }));
        Assert.Equal(new[] { 5 }, ArrayUtil.AddArray<int>(null, 5));
        // The 1 is an index: removing the value 1 would have left 2 and 3.
        Assert.Equal(new[] { 1, 3 }, ArrayUtil.RemoveArray(new[] { 1, 2, 3 }, 1));
        Assert.Equal(new[] { "x", "y" }, ArrayUtil.RemoveNull(new[] { "x", null, "y" }));
    }

    [Fact]
    public void BoundsTextureInputCameraSceneAndNameHelpers()
    {
        ZBounds zb = null;
        Camera camA = null, camB = null;
        int built = 0;
        // The builder runs on every load of Util; built counts the loads so the reset at the end
        // can be seen to rebuild the scene.
        Host.RegisterScene("Util", () =>
        {
            built++;
            zb = new GameObject("Area").AddComponent<ZBounds>();
            zb.transform.position = new Vector3(5, 1, 0);
            zb.transform.localScale = new Vector3(2, 2, 1);
            camA = new GameObject("A").AddComponent<Camera>();
            camA.tag = "MainCamera";
            camA.transform.position = new Vector3(0, 0, -10);
            camB = new GameObject("B").AddComponent<Camera>();
            camB.orthographicSize = 10;
            camB.transform.position = new Vector3(100, 0, -10);
            var canvas = App.StartSceneBuilder.Canvas(camA);
            App.Kit.Button("Old", canvas, 0, 0, 50, 50);
        });
        Host.LoadScene("Util");
        var world = new Bounds(new Vector3(6, 2, 0), new Vector3(4, 2, 1));
        zb.SetBounds(world);
        // With the object at (5,1) and scale 2, the world center (6,2) becomes local ((6-5)/2,
        // (2-1)/2) = (0.5,0.5), and GetBounds maps size and center back to world.
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), zb.m_Bounds.center);
        Assert.Equal(world.size, zb.GetBounds().size);
        Assert.Equal(world.center, zb.GetBounds().center);

        Sprite sprite = TextureUtil.CreateSprite(Enumerable.Repeat(Color.red, 200 * 100).ToArray(), 200, 100);
        // 200 by 100 pixels come out 2 by 1 units, 100 pixels a unit; (199,99) is the last pixel.
        Assert.Equal(new Vector3(2, 1, 0), sprite.bounds.size);
        Assert.Equal(Color.red, sprite.texture.GetPixel(199, 99));
        Assert.Equal(FilterMode.Point, sprite.texture.filterMode);

        Input.SetTouches(new Touch { fingerId = 1, phase = TouchPhase.Moved, position = new Vector2(1, 1) },
            new Touch { fingerId = 2, phase = TouchPhase.Began }, new Touch { fingerId = 3, phase = TouchPhase.Canceled });
        Host.Step(1);
        Assert.True(InputUtil.GetTouchDown(out Touch t) && t.fingerId == 2);
        Assert.Equal(new[] { 1, 2 }, InputUtil.GetTouchStay().Select(x => x.fingerId));
        Assert.Equal(new[] { 3 }, InputUtil.GetTouchUp().Select(x => x.fingerId));
        Assert.True(InputUtil.GetTouchStay(out t, 1) && t.position == new Vector2(1, 1));
        Assert.False(InputUtil.GetTouchUp(out t, 1));
        Host.Step(1);
        Assert.Empty(InputUtil.GetTouchStay());

        // A's default size of 5 against B's 10 doubles the offset 1 to 2, placed about B's x of
        // 100, giving 102.
        Assert.Equal(new Vector3(102, 0, 0), CameraUtil.ConvertPoint(new Vector3(1, 0, 0), camA, camB));   // camera B sees twice as far
        Input.SetMousePosition(new Vector2(Screen.width, Screen.height / 2f));
        Host.Step(1);
        Assert.Equal(5 * camA.aspect, CameraUtil.GetMousePos().x, 3);

        ZButton.ChangeName("Old", "New");
        Assert.NotNull(ZButton.GetObj("New"));
        Assert.Null(ZButton.GetObj("Old"));
        Assert.Equal("New", ZButton.GetObj("New").name);
        ZButton button = ZButton.GetObj("New");
        button.gameObject.SetActive(false);
        button.ChangeName("Renamed");                                       // disabled: only the name changes
        button.gameObject.SetActive(true);
        Assert.Same(button, ZButton.GetObj("Renamed"));
        Assert.Empty(Host.Errors);
        var values = new ObjectArray();
        values.SetValue(new object[] { null });
        Assert.True(values.TryGetValue(0, out bool cri) && !cri);           // a null slot gives the default

        // ResetScene reloads the active scene: the builder runs again and its Old button exists
        // anew, the rename having gone with the old objects.
        SceneUtil.ResetScene();
        Host.Step(1);
        Assert.Equal(2, built);
        Assert.Equal("Util", SceneUtil.GetActiveSceneName());
        Assert.NotNull(ZButton.GetObj("Old"));                              // the scene is built anew
    }
}
