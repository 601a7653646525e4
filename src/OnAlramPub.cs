/// <summary>
/// Lights the pub alert on each Gold change when an unlocked pet below its maximum level has an
/// upgrade cost within the current gold. Pets stored at -1 are still locked and are skipped.
/// </summary>
public class OnAlramPub : OnAlram
{
    PetData[] m_Data;

    private void Awake()
    {
        m_Data = DataUtil.GetAllData<PetData>();

        SetAction("Gold");
    }

    public override bool IsAlram(int value)
    {
        for (int i = 0; i < m_Data.Length; i++)
        {
            int lv = GameState.GetInt(m_Data[i].name, -1);
        
            if (lv != -1)
            {
                if (!m_Data[i].IsMaxLv(lv) && value >= m_Data[i].GetCost(lv))
                {
                    return true;
                }
            }
        }

        return false;
    }
}
