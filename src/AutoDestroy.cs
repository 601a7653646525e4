/*
 * Removes its object after m_Duration seconds, through the pool when a PoolTag is present and with
 * Destroy otherwise.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float m_Duration;

    private float m_Time;
    private PoolTag m_PoolTag;

    void OnEnable()
    {
        m_Time = 0;
        m_PoolTag = GetComponent<PoolTag>();
    }

    void Update()
    {
        // m_Time is normalized progress: with m_Duration 2, it passes 1 just after 2 seconds.
        m_Time += Time.deltaTime / m_Duration;

        if (m_Time > 1f)
        {
            if (m_PoolTag != null)
            {
                ObjectPool.PoolDestroy(gameObject);
            }

            else
            {
                Destroy(gameObject);
            }            
        }
    }
}
