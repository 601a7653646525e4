/*
 * Base class for alert icons. SetAction records a GameState key and subscribes to it. Start lights
 * the icon if the key's current value already passes the subclass's IsAlram test, and later
 * changes play or stop its animation. SetAction must run before Start, as the subclasses do in
 * Awake; if it runs several times, Start only reads the last key.
 */
using UnityEngine;

public abstract class OnAlram : MonoBehaviour
{
    public AlramIcon m_Alram;

    private string m_GsKey;

    public void SetAction(string gsKey)
    {
        m_GsKey = gsKey;
        GameState.SetIntAction(gsKey, OnAlramAction);
    }

    public virtual void Start()
    {
        if (IsAlram(GameState.GetInt(m_GsKey)))
        {
            m_Alram.SetShining(true);
            m_Alram.SetEnableObj(true);
        }
    }

    private void OnAlramAction(int value)
    {
        if (IsAlram(value))
        {
            if (!m_Alram.IsShining())
            {
                m_Alram.Play();
            }
        }
        else
        {
            m_Alram.Stop();
        }
    }

    public abstract bool IsAlram(int value);
}
