using UnityEngine;

[CreateAssetMenu(fileName = "PotionData", menuName = "Data/PotionData", order = 1)]
public class PotionData : ScriptableObject {
    public string m_PotionName;             //포션 이름
    public Sprite m_Icon;                   //포션 아이콘
    public string m_Desc;                   //포션 설명
    /// <summary>
    /// Price in gems; the panel buys only when the balance is at least this.
    /// </summary>
    public int m_DiaCost;                   //포션 가격
}
