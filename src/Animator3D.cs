/*
 * Gives a 3D object the colour and mirror controls of its animator base: colour goes to the first
 * child renderer's material, and flips are stored as the sign of the root transform's local scale.
 */
using UnityEngine;

public class Animator3D : ZAnimator
{
    private Renderer m_Renderer;
    private Transform m_Tf;

    public Transform GetTf()
    {
        if (m_Tf == null)
        {
            m_Tf = transform;
        }
        return m_Tf;
    }

    public Renderer GetRenderer()
    {
        if (m_Renderer == null)
        {
            m_Renderer = GetComponentInChildren<Renderer>();
        }
        return m_Renderer;
    }

    public override void SetColor(Color color)
    {
        // Reading material rather than sharedMaterial gives this renderer its own copy, so other
        // objects using the same asset keep their colour.
        GetRenderer().material.color = color;
    }

    public override bool FlipX
    {
        get
        {
            return GetTf().root.localScale.x < 0;
        }
        set
        {
            Vector3 scale = GetTf().root.localScale;
            // Mathf.Abs keeps the setter from toggling: with x at 2, setting true twice gives -2
            // both times, and the size is kept.
            if (value)
            {
                scale.x = -Mathf.Abs(scale.x);
            }
            else
            {
                scale.x = Mathf.Abs(scale.x);
            }
            GetTf().root.localScale = scale;
        }
    }

    public override bool FlipY
    {
        get
        {
            return GetTf().root.localScale.y < 0;
        }
        set
        {
            Vector3 scale = GetTf().root.localScale;
            if (value)
            {
                scale.y = -Mathf.Abs(scale.y);
            }
            else
            {
                scale.y = Mathf.Abs(scale.y);
            }
            GetTf().root.localScale = scale;
        }
    }
}
