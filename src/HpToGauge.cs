using UnityEngine;

/// <summary>
/// Shows m_Hp's share of its maximum on a gauge.
/// </summary>
public class HpToGauge : MonoBehaviour
{
    public Hp m_Hp;
    public Gauge m_Gauge;

    private void Awake()
    {
        if (m_Gauge == null)
            m_Gauge = GetComponent<Gauge>();
    }

    private void Update()
    {
        if (m_Hp != null)
            m_Gauge.SetValue(m_Hp.m_Hp, m_Hp.m_MaxHp);
    }
}
