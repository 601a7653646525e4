/*
 * Sets m_AutoAttackTime to zero, overriding any earlier value.
 */
using UnityEngine;

public class Buff_CPotion : PBuff
{
    public override void UpdateStatus(ref BuffStatus stat)
    {
        stat.m_AutoAttackTime = 0;
    }
}
