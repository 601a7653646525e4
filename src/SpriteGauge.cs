/*
 * Shows a gauge value from 0 to 1 by scaling the sprite's width: a value of 0.4 with an original
 * width of 5 gives a width of 2.
 */
using UnityEngine;

public class SpriteGauge : Gauge
{
    public SpriteRenderer m_Sr;

    float m_OriSize;

    public void Awake()
    {
        if (m_Sr == null)
            m_Sr = GetComponent<SpriteRenderer>();

        m_OriSize = m_Sr.size.x;
    }

    public override void SetValue(float value)
    {
        m_Value = Mathf.Clamp01(value);
        m_Sr.size = new Vector2(m_OriSize * m_Value, m_Sr.size.y);
    }
}
