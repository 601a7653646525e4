/*
 * Mirrors the player's burning gauge on a 0–100 gauge, refreshing on Init and on each player touch
 * event while this component is enabled.
 */
using UnityEngine;

public class BurningGauge : MonoBehaviour
{
    public Gauge m_Gauge;

    private Player m_Player;

    private void Awake()
    {
        if( m_Gauge == null )
            m_Gauge = GetComponent<Gauge>();
    }

    public void Init( Player player )
    {
        m_Player = player;
        OnTouch();
        m_Player.m_TouchEvent.AddListener(OnTouch);
    }

    public void OnTouch()
    {
        if (enabled)
            m_Gauge.SetValue(m_Player.m_BurningGauge, 100);
    }
}
