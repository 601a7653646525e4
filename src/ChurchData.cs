/*
 * Church upgrade definition whose value and stone cost grow linearly with level, capped at
 * m_MaxLv.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ChurchData", menuName = "Data/ChurchData", order = 1)]
public class ChurchData : ScriptableObject
{
    public string m_BuffPrefab;
    public Sprite m_Icon;
    public string m_BuffName;
    public string m_ValueFormat;
    public float m_ValueInc;

    public int m_StoneCost;
    public int m_StoneInc;

    public int m_MaxLv;

    public float GetValue( int lv)
    {
        // With m_ValueInc 2.5, level 3 gives 7.5.
        return m_ValueInc * lv;
    }

    public int GetCost( int lv )
    {
        // A base of 100 and increment of 50 make level 2 cost 200.
        return m_StoneCost + lv * m_StoneInc;
    }

    public bool IsMaxLv( int lv )
    {
        if (lv < m_MaxLv)
            return false;
        return true;
    }
}
