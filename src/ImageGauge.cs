/*
 * Shows the value as Image fill clamped to 0–1 (1.4 fills fully), using this object's Image if
 * none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageGauge : Gauge
{
    public Image m_Image;

    public void Awake()
    {
        if (m_Image == null)
        {
            m_Image = GetComponent<Image>();
        }
    }

    public override void SetValue(float value)
    {
        m_Value = Mathf.Clamp01(value);
        m_Image.fillAmount = m_Value;
    }
}
