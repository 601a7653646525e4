/*
 * Lights the achievement alert when any unfinished achievement has its current level's counter at
 * or above that level's maximum. Awake subscribes to each achievement's distinct counter keys and
 * to its level key, so both progress and level changes re-run the check. IsAlram ignores the value
 * passed in and rescans every achievement.
 */
using System.Collections.Generic;

public class OnAlramAchieve : OnAlram
{
    AchieveData[] m_Data;

    void Awake()
    {
        m_Data = DataUtil.GetAllData<AchieveData>();

        for (int i = 0; i < m_Data.Length; i++)
        {
            // Removes duplicate keys within one achievement only; a key shared by two achievements
            // is subscribed twice.
            HashSet<string> searchSet = new HashSet<string>();

            for (int j = 0; j < m_Data[i].m_Data.Length; j++)
            {
                if (!searchSet.Contains(m_Data[i].m_Data[j].m_ValueKey))
                {
                    SetAction(m_Data[i].m_Data[j].m_ValueKey);
                    searchSet.Add(m_Data[i].m_Data[j].m_ValueKey);
                }
            }

            SetAction(m_Data[i].name);
        }
    }

    public override bool IsAlram(int value)
    {
        for (int i = 0; i < m_Data.Length; i++)
        {
            int lv = GameState.GetInt(m_Data[i].name);

            if (lv == -1)
            {
                continue;
            }

            if (GameState.GetInt(m_Data[i].m_Data[lv].m_ValueKey) >= m_Data[i].m_Data[lv].m_MaxValue)
            {
                return true;
            }
        }

        return false;
    }
}
