/*
 * Raises attack by m_Value percent; 20 gives a 1.2 multiplier.
 */
using UnityEngine;

public class Buff_Church01 : PBuff
{
    public override void UpdateStatus(ref BuffStatus stat)
    {
        stat.m_AtkMult *= (1+(m_Value/100.0f));
    }
}
