/*
 * Fades the listed sprites in or out over m_Duration. OnEnable starts them transparent, SetActive
 * chooses the fade direction, and reaching alpha 0 deactivates the object.
 */
using UnityEngine;

public class SmoothActive : MonoBehaviour
{
    public SpriteRenderer[] m_Sr;
    public float m_Duration;

    int m_Dir;
    float m_Time;

    void OnEnable()
    {
        m_Time = 0;
        ColorUtil.SetAlpha(m_Sr, 0);
    }

    void Update()
    {
        m_Time = Mathf.Clamp01(m_Time + m_Dir * (Time.deltaTime / m_Duration));
        ColorUtil.SetAlpha(m_Sr, Mathf.Lerp(0, 1, m_Time));

        if (m_Time <= 0)
            gameObject.SetActive(false);
    }

    public void SetActive(bool active)
    {
        if (active)
            m_Dir = 1;
        else
            m_Dir = -1;
    }
}
