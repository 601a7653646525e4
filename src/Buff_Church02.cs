/*
 * Adds m_Value directly to m_CriPer as a flat increase.
 */
using UnityEngine;

public class Buff_Church02 : PBuff
{
    public override void UpdateStatus(ref BuffStatus stat)
    {
        stat.m_CriPer +=  m_Value;
    }

}
