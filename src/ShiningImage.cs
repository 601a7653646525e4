/*
 * Puts the pulsing material on a UI Image while enabled and clears it when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShiningImage : ShiningEffect
{
    public Image m_Image;

    public override void SetActiveMat(bool active)
    {
        if (active)
            m_Image.material = m_Mat;
        else
            m_Image.material = null;
    }
}
