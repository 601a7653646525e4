/*
 * Base for effects that ping-pong a time value between 0 and 1 over m_Duration seconds each way
 * and pass the gradient color at that point to UpdateColor every frame.
 */
using UnityEngine;

public abstract class ColorEffect : MonoBehaviour
{
    public float m_Duration;
    public Color m_OriColor = Color.white;
    public Gradient m_Gradient;

    protected float m_Time;
    protected int m_Dir = 1;

    private void Update()
    {
        m_Time += m_Dir * (1.0f / m_Duration) * Time.deltaTime;
        if (m_Time > 1.0f || m_Time < 0.0f)
        {
            // Clamping before reversing keeps Evaluate within 0 to 1 on the turning frame.
            m_Time = Mathf.Clamp01(m_Time);
            m_Dir *= -1;
        }

        UpdateColor(m_Gradient.Evaluate(m_Time));
    }

    public abstract void UpdateColor(Color color);
}
