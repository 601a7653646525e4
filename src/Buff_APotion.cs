/*
 * Multiplies attack by m_Value and switches attack state to DoubleAttack.
 */
using UnityEngine;

public class Buff_APotion : PBuff
{
    public override void UpdateStatus(ref BuffStatus stat)
    {
        stat.m_AtkMult *= m_Value;
        stat.m_AtkState = "DoubleAttack";
    }
}
