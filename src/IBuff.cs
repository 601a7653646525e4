using UnityEngine;

/// <summary>
/// A timed buff, pooled by name. A negative duration never expires.
/// </summary>
public class IBuff : MonoBehaviour
{
    public float m_Duration = -1.0f;
    public int m_Priority;
    [HideInInspector]
    public float m_StartTime;
    [HideInInspector]
    public float m_DurationMult = 1.0f;

    public float GetDuration()
    {
        return m_Duration * m_DurationMult;
    }
}
