using UnityEngine;

/// <summary>
/// 애니메이션이 지정된 시점에 도달했는지 확인
/// </summary>
public class AniTiming : MonoBehaviour
{
    public AnimationClip m_Clip;
    [Range(0, 1)]
    public float m_Time;
    public Animator m_Anim;

    /// <summary>
    /// Compares against normalizedTime, which keeps growing past 1 on looping states, so the check
    /// stays true after the first pass.
    /// </summary>
    public bool CheckTiming(int layer = 0)
    {
        return m_Anim.GetCurrentAnimatorStateInfo(layer).normalizedTime >= m_Time;
    }
}
