/*
 * Data asset for one weapon: name, attack, gold cost to buy it, icon and idle sprite.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="ItemData", menuName ="Data/ItemData", order =1)]
public class WeaponData : ScriptableObject
{
    public string m_ItemName;
    public float m_Atk;
    public int m_Cost;
    public Sprite m_ItemIcon;
    public Sprite m_IdleSprite;
}
