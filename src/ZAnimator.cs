/*
 * Adapts the first Animator on this object or its children to the IAnimator calls. Color and flip
 * requests are accepted and ignored.
 */
using UnityEngine;

/// <summary>
/// 기본적인 Animator 를 활용한다.
/// speed 값을 사용하여서 Pause 를 할 수 있다.
/// </summary>
public class ZAnimator : IAnimator {

    private Animator m_Anim;

    public Animator GetAnim() {
        if (m_Anim == null) {
            m_Anim = GetComponentInChildren<Animator>();
        }
        return m_Anim;
    }
    public static bool IsPlaying(Animator anim, int layer = 0) {
        // A state counts as finished past 99% of its normalized time. A looping state keeps
        // counting past 1, so after its first loop it reports false.
        if (anim.GetCurrentAnimatorStateInfo(layer).normalizedTime > 0.99f) {
            return false;
        } else {
            return true;
        }
    }

    public override bool IsPlaying(int layer = 0) {
        return IsPlaying(GetAnim(), layer);
    }

    public override float GetNormalizedTime(int layer = 0) {
        return GetAnim().GetCurrentAnimatorStateInfo(layer).normalizedTime;
    }


    public override void Play(string state, int layer = 0) {
        // Requesting the current state again is skipped, so a state asked for every frame isn't
        // restarted. The three-argument overload always restarts.
        if (m_State != state) {
            m_State = state;
            GetAnim().Play(state, layer);
        }
    }

    public override void Play(string state, int layer, float normalizedTime) {
        m_State = state;
        GetAnim().Play(state, layer, normalizedTime);
    }

    public override void SetColor(Color color) {
        
    }
    public override bool FlipX { get { return false; } set { } }
    public override bool FlipY { get { return false; } set { } }

    public override float Speed {
        get {
            return GetAnim().speed;
        }
        set {
            GetAnim().speed = value;
        }
    }

}
