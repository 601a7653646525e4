/*
 * Implements the ZAnimator base's color and flip on a SpriteRenderer found lazily among the
 * children on first use.
 */
using UnityEngine;

public class Animator2D : ZAnimator
{
    private SpriteRenderer m_Sr;

    public SpriteRenderer GetSr()
    {
        if(m_Sr == null)
        {
            // Searched again on each call until one is found.
            m_Sr = GetComponentInChildren<SpriteRenderer>();
        }
        return m_Sr;
    }

    public override void SetColor(Color color)
    {
        GetSr().color = color;
    }

    public override bool FlipX { get => GetSr().flipX; set => GetSr().flipX = value; }
    public override bool FlipY { get => GetSr().flipY; set => GetSr().flipY = value; }

}
