using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PotionSystem : FSM {  
    //포션 정보
    [System.Serializable]
    public struct PotionInfo {
        public string m_ButtonKey;              //버튼 이름
        public string m_BuffName;               //버프 이름
        [HideInInspector]
        public Image m_CoolTimeImage;           //쿨타임
        public PotionData m_Data;               //포션 정보 패널에 쓰일 정보
    }

    public PotionInfo[] m_Potion;               //포션 버튼 정보
    public PlayerBuffSystem m_BuffSystem;       //버프 시스템
    public AudioClip m_UseSe;                   //포션 사용 사운드    
    public AudioClip m_UISe;                    //UI 누를 때 사운드
    public float m_DurationMult = 1.0f;         //포션 버프 지속 시간 배수

    private PotionInfo m_CurPotion;             //현재 포션 정보    
    private PotionPanel m_PotionPanel;          //포션 정보를 보여주는 패널
    private bool m_bCoolTime;                   //쿨타임 중인지

    private void Awake() {
        m_State = "WaitInput";
    }
    public override void Start() {
        base.Start();
        m_PotionPanel = Finder.Find<PotionPanel>("PotionPanel");
        //쿨타임 컴포넌트 찾기
        for(int i = 0; i < m_Potion.Length; ++i) {
            ZButton button = ObjDic<ZButton>.GetObj(m_Potion[i].m_ButtonKey);   
            // Each potion button needs a child named CoolTime with an Image.
            m_Potion[i].m_CoolTimeImage = button.transform.Find("CoolTime").GetComponent<Image>();    //쿨타임 이미지
        }
    }

    //입력 대기
    private IEnumerator WaitInput() {
        yield return null;
        while (true) {            
            for (int i = 0; i < m_Potion.Length; ++i) {
                if (ZButton.ButtonUp(m_Potion[i].m_ButtonKey)) {                    
                    // The button key doubles as the GameState key for the potion count.
                    if (GameState.GetInt(m_Potion[i].m_ButtonKey, 0) > 0) {                //포션을 가지고 있으면                        
                        // While any potion is on cooldown, taps on an owned potion are ignored and
                        // no panel opens.
                        if (!m_bCoolTime) {                                                //쿨타임 중이 아니면                        
                            Sound.PlaySound(m_UseSe);
                            GameState.AddInt(m_Potion[i].m_ButtonKey, -1);                //포션 개수 차감
                            m_CurPotion = m_Potion[i];
                            IBuff buff = m_BuffSystem.AddBuff(m_CurPotion.m_BuffName, true);    //버프 시스템에 포션 버프 추가                             
                            buff.m_DurationMult = m_DurationMult;                          
                            // Started by name so the buff is passed as the coroutine argument.
                            StartCoroutine("UpdateCoolTime", buff);                       //쿨타임 갱신 
                            break;
                        }
                    } else {
                        Sound.PlaySound(m_UISe);
                        m_PotionPanel.m_Data = m_Potion[i].m_Data;      //포션 정보 보여주기
                        m_PotionPanel.gameObject.SetActive(true);
                        break;
                    }
                }
            }
            yield return null;
        }
    }
    //쿨타임 갱신
    private IEnumerator UpdateCoolTime(IBuff buff) {
        //포션 동시 사용 방지용 상태 활성화        
        m_bCoolTime = true;
        //다른 포션 버튼은 쿨타임 봉쇄
        SetCoolTimeFillAll(1.0f);
        yield return null;
        while (true) {
            //포션은 지속 시간 동안 살아있음(지속 시간 종료 전에 메모리로 옮기면 포션 사용이 끝남)            
            if (!buff.gameObject.activeSelf) {
                break;
            }
            //UI 갱신
            float fill = (Time.time - buff.m_StartTime) / buff.GetDuration();
            // Guards the fill so the image never gets a negative amount.
            if (fill > 1f) {       //시작 시간이 쿨타임에 걸려있으면 1f 이상 나올 수 있음
                break;
            }
            m_CurPotion.m_CoolTimeImage.fillAmount = 1f - fill;
            yield return null;
        }
        // Waits for the buff system to drop the buff fully before freeing the cooldown.
        while(m_BuffSystem.ContainBuff(buff.name)) {
            yield return null;
        }
        //끝나면 쿨타임 해제
        SetCoolTimeFillAll(0f);
        m_bCoolTime = false;
    }
    //전체 포션 초기화
    public void ClearBuff() {
        for(int i = 0; i < m_Potion.Length; ++i) {
            m_BuffSystem.RemoveBuff(m_Potion[i].m_BuffName);
        }
    }
    //전체 쿨타임 수치 갱신
    private void SetCoolTimeFillAll(float fill) {
        for (int i = 0; i < m_Potion.Length; ++i) {
            m_Potion[i].m_CoolTimeImage.fillAmount = fill;
        }
    }
}
