/*
 * Shared enums for sound channels and stored value kinds, plus serializable drop-chance and
 * animation-state entries.
 */
using UnityEngine;

public enum STYPE
{
    Bgm,
    Se,
    Ambient
}

public enum GSType
{
    Int,
    Float,
    String
}


[System.Serializable]
public struct DropItem
{
    public string m_Key;
    public float m_Percent;
}

[System.Serializable]
public struct ZAniState
{
    public string state;
    public SimpleAniClip clip;
}
