/*
 * A cooldown timer: Reset records the current scaled or unscaled time, and DelayCheck reports
 * whether more than m_Delay seconds have passed since then.
 */
using UnityEngine;

[System.Serializable]
public class Delay
{
    public Delay(bool unscaled = false)
    {
        m_Unscaled = unscaled;
    }

    public bool m_Unscaled;
    public float m_Delay;

    /// <summary>
    /// Starting at float.MinValue makes DelayCheck true before the first Reset.
    /// </summary>
    private float m_Time = float.MinValue;

    public void Reset()
    {
        m_Time = m_Unscaled ? Time.unscaledTime : Time.time;
    }

    public bool DelayCheck()
    {
        if (m_Unscaled)
        {
            if (Time.unscaledTime - m_Time > m_Delay)
            {
                return true;
            }
        }

        else
        {
            if (Time.time - m_Time > m_Delay)
            {
                return true;
            }
        }        

        return false;
    }
}
