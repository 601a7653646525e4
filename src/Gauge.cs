using UnityEngine;

/// <summary>
/// A bar showing a value from 0 to 1; subclasses draw it.
/// </summary>
public abstract class Gauge : MonoBehaviour
{
    public float m_Value;

    public abstract void SetValue(float value);

    public void SetValue(float value, float max)
    {
        SetValue(max != 0 ? value / max : 0);
    }
}
