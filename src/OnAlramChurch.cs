/// <summary>
/// Lights the church alert when the EnemyKill count reaches the panel's m_ReinMinKill threshold.
/// </summary>
public class OnAlramChurch : OnAlram
{
    public ChurchPanel m_ChurchPanel;

    WeaponData[] m_Data;

    private void Awake()
    {
        SetAction("EnemyKill");
    }

    public override bool IsAlram(int value)
    {
        return value >= m_ChurchPanel.m_ReinMinKill;
    }
}
