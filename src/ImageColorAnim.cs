/*
 * Applies each animated color from ColorAnim to the Image fetched in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageColorAnim : ColorAnim
{
    public Image m_Image;

    public void Awake()
    {
        m_Image = GetComponent<Image>();
    }

    public override void UpdateColor(Color c)
    {
        m_Image.color = c;
    }
}
