/*
 * Fades sprites and TextMeshPro texts from full alpha to zero over m_Duration. The object then
 * goes back to the pool if it carries a PoolTag, and is destroyed otherwise. Awake names Co_Update
 * as the state for the FSM base.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class SmoothDestroy : FSM
{
    public SpriteRenderer[] m_Sr;
    public TextMeshPro[] m_Text;
    public float m_Duration;

    PoolTag m_PoolTag;

    void Awake()
    {
        m_State = "Co_Update";
        m_PoolTag = GetComponent<PoolTag>();
    }

    IEnumerator Co_Update()
    {
        float t = 1.0f;
        while (true)
        {
            t -= (Time.deltaTime / m_Duration);
            SetAlpha(t);
            // The alpha is applied before the check, so the last frame sets a value at or below 0
            // before the object is removed.
            if (t <= 0)
                break;

            yield return null;
        }

        if (m_PoolTag != null)
            ObjectPool.PoolDestroy(this.gameObject);
        else
            GameObject.Destroy(this.gameObject);
    }

    private void SetAlpha(float alpha)
    {
        ColorUtil.SetAlpha(m_Text, alpha);
        ColorUtil.SetAlpha(m_Sr, alpha);
    }
}
