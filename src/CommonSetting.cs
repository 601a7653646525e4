/*
 * Shared settings asset holding damage and currency text, damage colors, HP gauge height, a drop
 * table, potion drop height and a coin sound, served as one cached instance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CommonSetting", menuName = "Setting/CommonSetting", order = 1)]
public class CommonSetting : ScriptableObject
{
    public string m_DamageText;
    public Color m_DamageColor = Color.white;
    public Color m_CriColor = Color.white;
    public string m_CoinText;
    public string m_DiaText;
    public float m_HpGaugeHeight = 0.15f;
    public DropItem[] m_DropItem;
    public float m_PotionDropHeight;
    public string m_HpBarName;
    public AudioClip m_CoinDropSe;

    #region Inst
    private static CommonSetting m_Inst;
    public static CommonSetting GetInst()
    {
        // The asset named CommonSetting is loaded from Resources on first use; if that load
        // returns null, the next call tries again.
        if (m_Inst == null)
        {
            m_Inst = Resources.Load<CommonSetting>("CommonSetting");
        }

        return m_Inst;
    }
    #endregion
}
