/*
 * Each frame, shows left and right arrows when a horizontal ScrollRect's content reaches past the
 * scroll rect's left or right edge by more than m_Allow.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateScrollArrow : MonoBehaviour
{
    public ScrollRect m_ScrollRect;
    public Image m_LeftArrow;
    public Image m_RightArrow;
    public float m_Allow = 0.1f;
    RectTransform m_ScrollRt;

    private void Awake()
    {
        m_ScrollRt = m_ScrollRect.transform as RectTransform;
    }

    private void Update()
    {
        // With xMin -300 and m_Allow 0.1, the left arrow shows once content x falls below -300.1.
        if (m_ScrollRect.content.anchoredPosition.x < m_ScrollRt.rect.xMin - m_Allow)
        {
            m_LeftArrow.enabled = true;
        }
        else
        {
            m_LeftArrow.enabled = false;
        }

        // The content's right edge is its x plus its width, compared against xMax plus the same
        // tolerance.
        if (m_ScrollRect.content.anchoredPosition.x + m_ScrollRect.content.sizeDelta.x > m_ScrollRt.rect.xMax + m_Allow)
        {
            m_RightArrow.enabled = true;
        }
        else
        {
            m_RightArrow.enabled = false;
        }
    }

    float GetPos()
    {
        return m_ScrollRect.horizontalNormalizedPosition * m_ScrollRect.content.sizeDelta.x;
    }
}
