/*
 * Raises the gold multiplier by m_Value percent; 25 gives ×1.25.
 */
using UnityEngine;

public class Buff_Church05 : PBuff
{
    public override void UpdateStatus(ref BuffStatus stat)
    {
        stat.m_GoldMult *= (1+(m_Value/100.0f));
    }
}
