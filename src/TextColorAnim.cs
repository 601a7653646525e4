/*
 * Applies animated colors to a UI Text. When an Outline is present, only the alpha is copied to
 * it, so the outline keeps its own RGB.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextColorAnim : ColorAnim
{
    Text m_Text;
    Outline m_Outline;

    public void Awake()
    {
        m_Text = GetComponent<Text>();
        m_Outline = GetComponent<Outline>();
    }

    public override void UpdateColor(Color c)
    {
        m_Text.color = c;
        if(m_Outline != null)
            m_Outline.effectColor = new Color(m_Outline.effectColor.r, m_Outline.effectColor.g, m_Outline.effectColor.b, c.a);
    }
}
