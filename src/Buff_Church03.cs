/*
 * Raises m_CriMult by m_Value percent; 50 multiplies it by 1.5.
 */
using UnityEngine;

public class Buff_Church03 : PBuff
{
    public override void UpdateStatus(ref BuffStatus stat)
    {
        stat.m_CriMult *= (1 + (m_Value / 100.0f));
    }
}
