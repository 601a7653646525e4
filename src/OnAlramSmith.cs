/// <summary>
/// Lights the smith alert when gold covers the cost of the weapon after the one stored as
/// PlayerWeapon. Weapon data loads on the first check, and the alert stays off once no next weapon
/// exists.
/// </summary>
public class OnAlramSmith : OnAlram
{
    WeaponData[] m_Data;

    private void Awake()
    {
        SetAction("Gold");
    }

    public override bool IsAlram(int value)
    {
        if (m_Data == null)
        {
            m_Data = DataUtil.GetAllData<WeaponData>();
        }

        int lv = GameState.GetInt("PlayerWeapon");

        if (lv + 1 >= m_Data.Length)
        {
            return false;
        }

        if (value >= m_Data[lv + 1].m_Cost)
        {
            return true;
        }

        return false;
    }
}
