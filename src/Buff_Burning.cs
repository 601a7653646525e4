/*
 * Multiplies attack by m_AtkMult, which doubles it by default.
 */
using UnityEngine;

public class Buff_Burning : PBuff
{
    public float m_AtkMult = 2;

    public override void UpdateStatus(ref BuffStatus stat)
    {
        stat.m_AtkMult *= m_AtkMult;
    }
}
