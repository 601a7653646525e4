/*
 * Value struct grouping buff figures: attack and critical multipliers, auto-attack time, an attack
 * state name and reward multipliers.
 */
using UnityEngine;

public struct BuffStatus
{
    public float m_AtkMult;
    public float m_CriPer;
    public float m_CriMult;
    public float m_AutoAttackTime;
    public string m_AtkState;
    public float m_GoldMult;
    public float m_PotionDurationMult;
    public float m_BurningDurationMult;
    public float m_StoneBonusMult;
}
