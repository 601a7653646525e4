/*
 * Lengthens potion duration multiplier by m_Value percent, e.g. 10 → ×1.1.
 */
using UnityEngine;

public class Buff_Church06 : PBuff
{
    public override void UpdateStatus(ref BuffStatus stat)
    {
        stat.m_PotionDurationMult *= (1+(m_Value/100.0f));
    }
}
