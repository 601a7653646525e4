/*
 * Sets m_CriPer to 100, overriding whatever earlier buffs gave it.
 */
using UnityEngine;

public class Buff_BPotion : PBuff
{
    public override void UpdateStatus(ref BuffStatus stat)
    {
        stat.m_CriPer = 100;
    }
}
