/*
 * Adds m_Value to the game-state integer under m_GsKey whenever the linked Hp raises its death
 * event; the listener is registered once in Awake.
 */
using UnityEngine;

public class DeathToGsInt : MonoBehaviour
{
    public string m_GsKey;
    public int m_Value;
    public Hp m_Hp;

    private void Awake()
    {
        if (m_Hp == null)
        {
            m_Hp = GetComponent<Hp>();
        }

        m_Hp.m_DeathEvent.AddListener(OnDeath);
    }

    private void OnDeath()
    {
        GameState.AddInt(m_GsKey, m_Value);
    }
}
