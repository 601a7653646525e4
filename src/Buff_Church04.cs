/*
 * Grows m_AutoAttackTime by m_Value percent of itself; 10 gives ×1.1.
 */
using UnityEngine;

public class Buff_Church04 : PBuff
{
    public override void UpdateStatus(ref BuffStatus stat)
    {
        stat.m_AutoAttackTime += (stat.m_AutoAttackTime * (m_Value/100.0f));
    }
}
