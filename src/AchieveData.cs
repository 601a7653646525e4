/*
 * Asset type for a set of achievement entries, each with a value key, name, condition text, target
 * maximum and reward amount, plus a shared reward sprite, reward key and two flags.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AchieveData", menuName = "Data/AchieveData", order = 1)]
public class AchieveData : ScriptableObject
{
    [System.Serializable]
    public struct Data
    {
        public string m_ValueKey;
        public string m_AchieveName;
        public string m_Condition;
        public int m_MaxValue;
        public int m_RewardValue;
    }

    public Sprite m_RewardSprite;
    public string m_RewardKey;
    public bool m_Loop;
    public bool m_ClearValue;
    public Data[] m_Data;
}
