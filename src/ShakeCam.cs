/*
 * Shakes the object holding ShakeCam by giving it random local x and y offsets within ±m_Swing
 * every m_Delay seconds. This runs until m_Duration has passed since the last Shake call, then the
 * object returns to its local origin. The static methods reach the one instance found through
 * GetInst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShakeCam : MonoBehaviour
{
    public float m_Swing;
    public float m_Duration;
    public float m_Delay;

    private bool m_Playing;
    private Transform m_Tf;
    private float m_Time;
    private static ShakeCam m_Inst;

    public static ShakeCam GetInst()
    {
        if (m_Inst == null)
            m_Inst = FindObjectOfType<ShakeCam>();

        return m_Inst;
    }

    void Awake()
    {
        m_Tf = transform;
    }

    IEnumerator UpdateShake()
    {
        m_Playing = true;
        // Shake updates m_Time, so calling it while a shake is running extends that shake instead
        // of starting a second coroutine.
        while (Time.time - m_Time <= m_Duration)
        {
            Vector3 pos = m_Tf.localPosition;
            // Maps 0..1 to -swing..+swing; a swing of 0.5 gives offsets from -0.5 to 0.5.
            pos.x = Random.value * m_Swing * 2.0f - m_Swing;
            pos.y = Random.value * m_Swing * 2.0f - m_Swing;
            m_Tf.localPosition = pos;
            yield return new WaitForSeconds(m_Delay);
        }
        // Resets the whole local position to zero, z included.
        m_Tf.localPosition = Vector3.zero;
        m_Playing = false;
    }

    public static void Shake(float swing, float duration, float delay)
    {
        SetConfig(swing, duration, delay);
        Shake();
    }

    public static void SetConfig(float swing, float duration, float delay)
    {
        GetInst().m_Swing = swing;
        GetInst().m_Duration = duration;
        GetInst().m_Delay = delay;
    }

    public static void Shake()
    {
        GetInst().m_Time = Time.time;
        if (!GetInst().m_Playing)
            GetInst().StartCoroutine("UpdateShake");
   
    }
}
