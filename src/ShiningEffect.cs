/*
 * Pulses the "_Brightness" value of a private material, built from m_Hsb, back and forth between
 * m_StartBrightness and m_EndBrightness, one sweep every m_Duration seconds. Subclasses decide how
 * that material is attached on enable and removed on disable. The material is destroyed with the
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ShiningEffect : MonoBehaviour
{
    public float m_Duration;
    public Shader m_Hsb;

    public float m_StartBrightness = 0.5f;
    public float m_EndBrightness = 0.75f;

    protected Material m_Mat;

    private int m_Dir = 1;
    private float m_Time;
        
    public virtual void Awake()
    {
        m_Mat = new Material(m_Hsb);
    }

    void OnEnable()
    {
        SetActiveMat(true);
    }

    void OnDisable()
    {
        SetActiveMat(false);
    }

    void OnDestroy()
    {
        Destroy(m_Mat);
    }

    public void ResetTime()
    {
        m_Time = 0.0f;
        m_Dir = 1;
    }

    void Update()
    {
        m_Time += m_Dir * (1.0f / m_Duration) * (Time.deltaTime);
        // On overshoot the time is clamped to the end it passed and the direction flips: with a
        // duration of 2, the time rises from 0 to 1 over two seconds, then falls back.
        if (m_Time > 1.0f || m_Time < 0.0f)
        {
            m_Time = Mathf.Clamp01(m_Time);
            m_Dir *= (-1);
        }

        m_Mat.SetFloat("_Brightness", Mathf.Lerp(m_StartBrightness, m_EndBrightness, m_Time));
    }
    public abstract void SetActiveMat(bool active);
}
