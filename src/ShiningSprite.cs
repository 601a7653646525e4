/*
 * Swaps a SpriteRenderer's shared material to the pulsing one while enabled, and back to the
 * material recorded in Awake when disabled.
 */
using UnityEngine;

public class ShiningSprite : ShiningEffect
{
    public SpriteRenderer m_Sr;

    private Material m_OriMat;

    public override void Awake()
    {
        base.Awake();
        m_OriMat = m_Sr.sharedMaterial;
    }

    public override void SetActiveMat(bool active)
    {
        if (active)
            m_Sr.sharedMaterial = m_Mat;
        else
            m_Sr.sharedMaterial = m_OriMat;
    }
}
