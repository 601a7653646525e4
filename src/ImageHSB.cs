/*
 * Gives a UI Image its own material built from m_Shader and copies the four inspector values into
 * the shader floats _Hue, _Brightness, _Contrast and _Saturation. Awake creates the material and
 * sends the values once. After that they are resent each frame only while m_AutoUpdate is set, or
 * when UpdateValue or a setter is called.
 */
using UnityEngine.UI;
using UnityEngine;

public class ImageHSB : MonoBehaviour
{
    [Range(0, 1)]
    public float m_Brightness = 0.5f;
    [Range(0, 1)]
    public float m_Contrast = 0.5f;
    [Range(0, 1)]
    public float m_Saturation = 0.5f;
    [Range(0, 1)]
    public float m_Hue;
    public Shader m_Shader;
    public bool m_AutoUpdate;

    Image m_Image;

    void Awake()
    {
        m_Image = GetComponent<Image>();
        // Each component builds a new material, so these floats affect only this Image. The
        // setters write through m_Image, so they need Awake to have run first.
        m_Image.material = new Material(m_Shader);
        UpdateValue();
    }

    void Update()
    {
        if (m_AutoUpdate)
        {
            UpdateValue();
        }
    }

    public void UpdateValue()
    {
        SetHue(m_Hue);
        SetBrightness(m_Brightness);
        SetContrast(m_Contrast);
        SetSaturation(m_Saturation);
    }

    public void SetHue(float value)
    {
        m_Hue = value;
        m_Image.material.SetFloat("_Hue", m_Hue);
    }

    public void SetBrightness(float value)
    {
        m_Brightness = value;
        m_Image.material.SetFloat("_Brightness", m_Brightness);
    }

    public void SetContrast(float value)
    {
        m_Contrast = value;
        m_Image.material.SetFloat("_Contrast", m_Contrast);
    }

    public void SetSaturation(float value)
    {
        m_Saturation = value;
        m_Image.material.SetFloat("_Saturation", m_Saturation);
    }
}
