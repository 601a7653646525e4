using System.Collections.Generic;
using UnityEngine;

public class PlayerBuffSystem : IBuffSystem {
    public Player m_Player;                         //주인(버프 스탯 반영)    
    public PotionSystem m_PotionSystem;             //포션 시스템(버프 스탯 반영)    
    public GameObject[] m_BuffEffect;               //버퍼 이펙트 오브젝트
    
    /// <summary>
    /// A struct copy, so UpdateStatus starts from these base values on every call and buffs never
    /// stack onto already-buffed stats.
    /// </summary>
    private BuffStatus m_OriStatus;                 //버프 상태(캐릭터의 초기 스탯, 갱신 시 필드 값으로 초기화) (기본 + 업그레이드 결과)
    private Dictionary<string, GameObject> m_EffectDic = new Dictionary<string, GameObject>();  //버퍼 이펙트 찾기용
    private void Awake() {
        for (int i = 0; i < m_BuffEffect.Length; ++i) {
            // Effect object names are dictionary keys, so two effects with the same name would
            // throw here.
            m_EffectDic.Add(m_BuffEffect[i].name, m_BuffEffect[i]);
        }            
        // Captures the player's inspector values before any buff changes them; this must run
        // before the first UpdateStatus.
        UpdateOriStatus();
    }    
    //버프 초기 스탯 업데이트
    private void UpdateOriStatus() {
        m_OriStatus.m_AtkMult = m_Player.m_AtkMult;                         //공격력
        m_OriStatus.m_CriPer = m_Player.m_CriPer;                           //크리 확률
        m_OriStatus.m_CriMult = m_Player.m_CriMult;                         //크리 공격력
        m_OriStatus.m_GoldMult = 1.0f;                                      //획득 골드 배수
        m_OriStatus.m_AutoAttackTime = m_Player.m_AutoAttackTime;           //자동 공격 쿨타임
        m_OriStatus.m_AtkState = m_Player.m_AtkState;                       //공격 방식
        m_OriStatus.m_PotionDurationMult = m_PotionSystem.m_DurationMult;   //포션 지속 시간 배수
        m_OriStatus.m_BurningDurationMult = m_Player.m_BurningDurationMult; //버닝 지속 시간 배수
        m_OriStatus.m_StoneBonusMult = 1.0f;                                //초기화 시 돌 배수
    }
    public override void UpdateStatus() {
        //모든 이펙트 끄기
        foreach(KeyValuePair<string, GameObject> pair in m_EffectDic) {
            // Effects with SmoothActive fade out instead of being switched off at once.
            SmoothActive smooth = pair.Value.GetComponent<SmoothActive>();
            if(smooth != null) {
                smooth.SetActive(false);
            } else {
                pair.Value.SetActive(false);
            }
            
        }
        //버프 초기화
        BuffStatus status = m_OriStatus;
        //버프 더하기 - 커스텀으로 필요한 버퍼가 무엇이 있는지 미리 파악 필요함
        List<PBuff> list = GetBuffList<PBuff>();
        for (int i = 0; i < list.Count; ++i) {
            // Each buff edits the same status in list order, so additive and multiplicative buffs
            // may give different totals depending on order.
            list[i].UpdateStatus(ref status);
            //버프 이펙트 켜기
            for(int j = 0; j < list[i].m_BuffEffect.Length; ++j) {
                if (m_EffectDic.TryGetValue(list[i].m_BuffEffect[j], out GameObject obj)) {
                    // The object is activated before SmoothActive so the fade-in has an active
                    // object to run on.
                    obj.SetActive(true);
                    SmoothActive smooth = obj.GetComponent<SmoothActive>();
                    if(smooth != null) {
                        smooth.SetActive(true);
                    }
                }
            }
        }
        //업데이트 된 스탯으로 캐릭터 정보 갱신
        m_Player.m_AtkMult = status.m_AtkMult;
        m_Player.m_CriPer = status.m_CriPer;
        m_Player.m_AutoAttackTime = status.m_AutoAttackTime;
        m_Player.m_AtkState = status.m_AtkState;
        m_Player.m_CriMult = status.m_CriMult;        
        // Gold and stone multipliers go through GameState so other systems can read them without a
        // reference to this class.
        GameState.SetFloat("GoldMult", status.m_GoldMult);
        m_PotionSystem.m_DurationMult = status.m_PotionDurationMult;
        m_Player.m_BurningDurationMult = status.m_BurningDurationMult;
        GameState.SetFloat("StoneBonusMult", status.m_StoneBonusMult);
    }
}
