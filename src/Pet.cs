/*
 * Bobs the object around its starting position. After waiting m_Delay seconds it follows a sine
 * offset scaled by m_XRange and m_YRange until the phase passes m_MaxTime, and then the wait
 * starts again. Re-enabling resets both timers, while the anchor position is captured only once,
 * in Awake.
 */
using UnityEngine;

public class Pet : MonoBehaviour
{
    public float m_XRange;
    public float m_YRange;

    public float m_Speed;
    public float m_MaxTime;

    public float m_Delay;

    Vector3 m_OriPos;
    Transform m_Tf;

    float m_Time;
    float m_WaitTime;

    void Awake()
    {
        m_Tf = transform;
        m_OriPos = m_Tf.position;
    }

    private void OnEnable()
    {
        m_Time = 0.0f;
        m_WaitTime = 0.0f;
    }

    void Update()
    {
        if (m_WaitTime >= m_Delay)
        {
            Vector3 pos = m_OriPos;
            m_Time += Time.deltaTime * m_Speed;
            // After a reset the phase is 0, so sin gives 0 and the object snaps back to its
            // anchor.
            if(m_Time > m_MaxTime)
            {
                m_WaitTime = 0.0f;
                m_Time = 0.0f;
            }

            pos.x += Mathf.Sin(m_Time) * m_XRange;
            pos.y += Mathf.Sin(m_Time) * m_YRange;

            m_Tf.position = pos;
        }
        else
        {
            m_WaitTime += Time.deltaTime;
        }
    }
}
