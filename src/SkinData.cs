/*
 * Data asset for one skin: buff prefab name, icon, display name, idle sprite, a value, a multiline
 * description and a diamond cost.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="SkinData",menuName ="Data/SkinData",order = 1)]
public class SkinData : ScriptableObject
{
    public string m_BuffPrefab;
    public Sprite m_Icon;
    public string m_SkinName;
    public Sprite m_IdleSprite;
    public float m_Value;

    [Multiline]
    public string m_Desc;
    public int m_DiaCost;
}
