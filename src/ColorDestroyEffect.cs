/*
 * Fades a sprite from opaque to transparent over m_Duration seconds after each enable, then
 * returns the object to the pool.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ColorDestroyEffect : MonoBehaviour
{
    public float m_Duration;
    [Range(0,1)]
    public float m_Value;
    public SpriteRenderer m_Sr;

    void OnEnable()
    {
        m_Value = 1;
        ColorUtil.SetAlpha(m_Sr, m_Value);
    }

    void Update()
    {
        m_Value -= Time.deltaTime / m_Duration;
        ColorUtil.SetAlpha(m_Sr, m_Value);

        if (m_Value <= 0)
        {
            ObjectPool.PoolDestroy(gameObject);
        }
    }
}
