/*
 * While enabled, sets each target sprite's shared material to m_Mat (when one is assigned) and its
 * color to m_Gradient at m_Time. On disable, it restores each sprite's material recorded in Awake
 * and the color m_OriColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteColorEffect : ColorEffect
{
    public SpriteRenderer[] m_TargetSr;

    public Material m_Mat;

    protected Material[] m_OriMat;

    void Awake()
    {
        m_OriMat = new Material[m_TargetSr.Length];
        for (int i = 0; i < m_TargetSr.Length; i++)
        {
            // Materials are stored by index, so m_TargetSr must keep the same length and order
            // after Awake for the restore in OnDisable to match.
            m_OriMat[i] = m_TargetSr[i].sharedMaterial;
        }
    }

    void OnEnable()
    {
        for (int i = 0; i < m_TargetSr.Length; i++)
        {
            if(m_Mat != null)
                m_TargetSr[i].sharedMaterial = m_Mat;

            m_TargetSr[i].color = m_Gradient.Evaluate(m_Time);
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < m_TargetSr.Length; i++)
        {
            m_TargetSr[i].sharedMaterial = m_OriMat[i];
            m_TargetSr[i].color = m_OriColor;
        }
    }

    public override void UpdateColor(Color color)
    {
        for (int i = 0; i < m_TargetSr.Length; i++)
        {
            if (m_Mat != null)
                m_TargetSr[i].sharedMaterial = m_Mat;

            m_TargetSr[i].color = color;
        }
    }
}
