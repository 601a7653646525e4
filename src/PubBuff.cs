/*
 * Gives each owned skin its buff. For every skin whose GameState value is exactly 1 and that names
 * a buff prefab, UpdateBuff sets that PBuff's m_Value, then recalculates stats once.
 */
using UnityEngine;

public class PubBuff : MonoBehaviour {
    
    //버프 시스템
    public IBuffSystem m_BuffSystem;

    //상점 항목 버프 정보
    private SkinData[] m_Data;
    
    private void Awake() {               
        m_Data = DataUtil.GetAllData<SkinData>();        
    }
    private void Start() {
        UpdateBuff();
    }
    //버프 정보 갱신
    public void UpdateBuff() {
        //퍼블릭 버프 추가
        for (int i = 0; i < m_Data.Length; ++i) {
            if (!string.IsNullOrEmpty(m_Data[i].m_BuffPrefab) && GameState.GetInt(m_Data[i].name, 0) == 1) {  
                // An existing buff is reused, so calling UpdateBuff again updates its value
                // instead of adding a second copy.
                if(m_BuffSystem.TryGetBuff(m_Data[i].m_BuffPrefab, out PBuff buff)) {
                    buff.m_Value = m_Data[i].m_Value;
                } else {
                    buff = m_BuffSystem.AddBuff<PBuff>(m_Data[i].m_BuffPrefab, false);                
                    buff.m_Value = m_Data[i].m_Value;
                }                
            }
        }        
        m_BuffSystem.UpdateStatus();     
    }    
}
