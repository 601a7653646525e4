/*
 * Turns saved church upgrade levels into buffs: for each church asset with a level above 0 it
 * reuses or adds the buff named by m_BuffPrefab, sets its value from that level, then recomputes
 * the stats once.
 */
using UnityEngine;

public class ChurchBuff : MonoBehaviour
{
    public IBuffSystem m_BuffSystem;
    private ChurchData[] m_Data;

    private void Awake()
    {
        m_Data = DataUtil.GetAllData<ChurchData>();
    }

    // Start is called before the first frame update
    private void Start()
    {
        UpdateBuff();
    }

    public void UpdateBuff()
    {
        for (int i = 0; i < m_Data.Length; ++i)
        {
            // Levels are stored under the asset's name; a level of 0 leaves any existing buff as
            // it is.
            int lv = GameState.GetInt(m_Data[i].name, 0);
            if (lv > 0)
            {
                PBuff buff;
                if (m_BuffSystem.TryGetBuff(m_Data[i].m_BuffPrefab, out buff))
                {
                    buff.m_Value = m_Data[i].GetValue(lv);
                }
                else
                {
                    var newBuff = m_BuffSystem.AddBuff<PBuff>(m_Data[i].m_BuffPrefab, false);
                    newBuff.m_Value = m_Data[i].GetValue(lv);
                }
            }
        }
        m_BuffSystem.UpdateStatus();

    }
}
