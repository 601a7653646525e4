/*
 * Restarts an effect animation at frame zero on each enable and hands the object back to the pool
 * once layer 0 stops playing.
 */
using UnityEngine;

/// <summary>
/// 애니메이션 재생 완료 후 오브젝트 삭제 및 풀링으로 되돌림
/// </summary>
public class AnimatorEffect : MonoBehaviour
{
    public IAnimator m_Anim;
    public string m_State = "Play";

    void Awake()
    {
        m_Anim = GetComponent<IAnimator>();
    }

    private IAnimator GetAnim()
    {
        if (m_Anim == null)
        {
            m_Anim = GetComponentInChildren<IAnimator>();
        }
        return m_Anim;
    }

    void OnEnable()
    {
        GetAnim().Play(m_State, 0, 0f);
    }

    void Update()
    {
        // Checked every frame; relies on Awake or OnEnable having found an animator.
        if (!m_Anim.IsPlaying(0))
        {
            ObjectPool.PoolDestroy(gameObject);
        }
    }
}
