using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Hit points. Each hit records its damage and extra values (m_Value, indexed by VKEY) and raises
/// m_DamageEvent; the hit that empties it raises m_DeathEvent, once.
/// </summary>
public class Hp : MonoBehaviour
{
    public enum VKEY
    {
        CRI,
    }

    public float m_MaxHp;
    public float m_Hp;
    [HideInInspector]
    public float m_Damage;
    [HideInInspector]
    public ObjectArray m_Value;

    public UnityEvent m_DamageEvent = new UnityEvent();
    public UnityEvent m_DeathEvent = new UnityEvent();

    private bool m_bDeath;

    public void SetHp(float hp, float maxHp)
    {
        m_Hp = hp;
        m_MaxHp = maxHp;
        m_bDeath = m_Hp <= 0;
    }

    public void FeedDamage(float damage, params object[] values)
    {
        if (m_bDeath)
        {
            return;
        }
        m_Damage = damage;
        m_Value.SetValue(values);
        m_Hp = Mathf.Max(0, m_Hp - damage);
        m_DamageEvent.Invoke();
        if (m_Hp <= 0)
        {
            m_bDeath = true;
            m_DeathEvent.Invoke();
        }
    }
}
