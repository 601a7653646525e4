/*
 * Pet asset data. A level's bonus is m_Value times the level, its upgrade cost is the level times
 * m_CostInc, and m_ClassData supplies the name and sprite for each level band.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PetData", menuName = "Data/PetData", order = 1)]
public class PetData : ScriptableObject
{
    [System.Serializable]
    public struct ClassData
    {
        public int m_Lv;
        public string m_Name;
        public Sprite m_Sprite;
    }

    public string m_BuffName;
    public Sprite m_UnlockIcon;
    public float m_Value;
    public int m_UnlockKill;
    public int m_Cost;
    public int m_CostInc;
    public string m_DescFormat;
    public ClassData[] m_ClassData;

    public ClassData GetClass(int lv)
    {
        // Scans from the last entry, so m_ClassData must be sorted by ascending m_Lv. For example,
        // with bands at 0, 10 and 20, level 15 gets the second entry. Levels below every band fall
        // back to the first entry.
        for(int i = m_ClassData.Length - 1; i >= 0; i--)
        {
            if(lv >= m_ClassData[i].m_Lv)
            {
                return m_ClassData[i];
            }
        }

        return m_ClassData[0];
    }

    public float GetValue(int lv)
    {
        return m_Value * lv;
    }

    public int GetCost(int lv)
    {
        return lv * m_CostInc;
    }

    public bool IsMaxLv(int lv)
    {
        // The last band's m_Lv is the maximum level, so any level at or above it counts as maxed.
        if (lv < m_ClassData[m_ClassData.Length - 1].m_Lv)
        {
            return false;
        }

        return true;
    }
}
