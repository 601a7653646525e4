/*
 * Alert icon that, when played, sounds a clip, turns on its shining effects and extra objects, and
 * pulses its scale once out to m_Scale and back. Stop cancels the pulse and restores the idle look
 * that Awake sets up.
 */
using System.Collections;
using UnityEngine;

public class AlramIcon : FSM
{
    public float m_Scale;
    public float m_ScaleDuration;
    public ShiningEffect[] m_ShiningEffect;
    public AudioClip m_Se;
    public GameObject[] m_EnableObj;

    private Vector3 m_OriScale;
    private Transform m_Tf;

    private void Awake()
    {
        m_Tf = transform;
        // Captured once so both the pulse and Stop return to the authored scale.
        m_OriScale = m_Tf.localScale;
        SetShining(false);
        SetEnableObj(false);
    }

    [ContextMenu("Play")]
    public void Play()
    {
        StartState("Co_Play");
    }

    [ContextMenu("Stop")]
    public void Stop()
    {
        StopState();
        SetShining(false);
        m_Tf.localScale = m_OriScale;
        SetEnableObj(false);
    }

    private IEnumerator Co_Play()
    {
        if ( m_Se != null )
            Sound.PlaySound(m_Se);
        SetShining(true);
        SetEnableObj(true);
        float t = 0;
        int dir = 1;
        while (true)
        {
            // t climbs at 1/m_ScaleDuration per second, then falls at the same rate; with 0.25 the
            // pulse lasts about 0.5 s. Lerp clamps t, so overshooting 1 just holds full size.
            t += Time.deltaTime / m_ScaleDuration * dir;
            m_Tf.localScale = Vector3.Lerp(m_OriScale, Vector3.one * m_Scale, t);
            if (t > 1)
                dir = -1;
            // Once t drops below 0 the coroutine ends, leaving shining and the enabled objects on
            // until Stop is called.
            if (t < 0)
                break;
            yield return null;
        }
    }

    public void SetEnableObj( bool value )
    {
        for (int i = 0; i < m_EnableObj.Length; ++i)
            m_EnableObj[i].SetActive(value);
    }

    public bool IsShining()
    {
        for (int i = 0; i < m_ShiningEffect.Length; ++i)
            if (m_ShiningEffect[i].enabled)
                return true;
        return false;
    }

    public void SetShining(bool value)
    {
        for (int i = 0; i < m_ShiningEffect.Length; ++i)
        {
            m_ShiningEffect[i].enabled = value;
            if (value)
                m_ShiningEffect[i].ResetTime();
        }
    }
}
