/*
 * Applies the color from ColorAnim either to every SpriteRenderer under the object when m_Child is
 * set, or to a single renderer, which is found among the children if none is assigned.
 */
using UnityEngine;

public class SpriteColorAnim : ColorAnim
{
    public SpriteRenderer m_Sr;
    public bool m_Child;

    SpriteRenderer[] m_SrChild;

    public void Awake()
    {
        if (m_Child)
        {
            GetSrChild();
        }
        else
        {
            if (m_Sr == null)
                m_Sr = GetComponentInChildren<SpriteRenderer>();
        }
    }

    public SpriteRenderer[] GetSrChild()
    {
        // Child renderers are collected once and cached, so renderers added later are not colored.
        if (m_SrChild == null)
            m_SrChild = GetComponentsInChildren<SpriteRenderer>();

        return m_SrChild;
    }

    public override void UpdateColor(Color c)
    {
        if (m_Child)
        {
            SpriteRenderer[] children = GetSrChild();
            for (int i = 0; i < children.Length; i++)
                children[i].color = c;
        }
        else
        {
            m_Sr.color = c;
        }
    }
}
