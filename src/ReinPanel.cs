using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ReinPanel : FSM {
    public TextMeshProUGUI m_RewardText;        //돌 갯수 텍스트
    public string m_RewardTextFormat;           //표시 형식
    public ZButton m_NormalRein;                //돌조각 획득 버튼
    public ZButton m_HighRein;                  //다이아 소비해서 돌조각 획득 버튼
    public ZButton m_AdRein;                    //광고 시청하고 돌 조각 획득 버튼
    public ZButton m_BackButton;                //뒤로가기 버튼
    public float m_FadeOutDuration = 2f;        //페이드 아웃 시간
    public float m_FadeInDuration = 1f;         //페이드 인 시간

    public int m_BaseDiaCost;                   //기본 다이아 비용
    public int m_KillToDia;                     //다이아 비용 증가 주기(강화 횟수)    
    public int m_KillToStoneMin;                //강화 횟수에 도달해야 돌 최대 비율 get
    public int m_KillToStoneMax;                //강화 횟수에 도달해야 돌 최소 비율 get
    public float m_StoneRateMin;                //돌 획득 최소 비율 (적을 잡은 회수 * 비율(1~10) = 획득 돌의 개수)
    public float m_StoneRateMax;                //돌 획득 최대 비율
    public float m_StoneMult = 5.0f;            //돌 배수 

    public TextMeshProUGUI m_KillNum;        //현재 적 잡은 회수
    public TextMeshProUGUI m_StoneCost;      //잡은 몬스터 수에 따른 획득 돌의 개수
    public TextMeshProUGUI m_DiaCost;        //현재 다이아 비용

    private Player m_Player;
    private PotionSystem m_Ps;
    
    private void Awake() {
        GameState.SetIntAction("EnemyKill", OnEnemyKill);
    }
    public override void OnEnable() {
        m_State = "Co_Update";
        base.OnEnable();
    }
    private IEnumerator Co_Update() {
        UpdateInfo();
        yield return null;
        while (true) {
            if (m_BackButton.ButtonUp()) {          //나감
                break;
            } else if(m_NormalRein.ButtonUp()) {    //강화
                // Stones are granted before the reset, using the kill count that InitPlayerInfo
                // later clears.
                GameState.AddInt("Stone", GetStoneCost());    //돌 개수 증가
                StartState("UpdateRein");
                yield break;
            } else if(m_AdRein.ButtonUp()) {        //광고 보고 강화
                AdMob.GetInst().ShowRewardAd(() => {
                    // The ad reward multiplies the normal stone amount; for example 40 stones with
                    // m_StoneMult 5 gives 200.
                    GameState.AddInt("Stone", Mathf.RoundToInt(GetStoneCost() * m_StoneMult));     //돌 개수 증가
                    StartState("UpdateRein");
                }, null);
            }
            yield return null;
        }
        yield return null;
        gameObject.SetActive(false);
    }
    private IEnumerator UpdateRein() {        
        // Time stops during the fade; the fade must run on unscaled time or Fade.Wait would never
        // finish.
        Time.timeScale = 0;
        Fade.FadeOut("WhiteFade", m_FadeOutDuration);
        yield return Fade.Wait();
        InitPlayerInfo();               //캐릭터 정보 초기화
        // Runs while the screen is fully white, so the reset is not seen.
        BgMgr.GetInst().ResetBg(0);         
        Fade.FadeIn("WhiteFade", m_FadeInDuration);
        transform.parent.gameObject.SetActive(false);   //UI 없애기
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }
    //영구 저장 제외 캐릭터 정보 초기화
    private void InitPlayerInfo() {
        GameState.AddInt("ReinCount", 1);           //강화 회수 추가                    
        GameState.SetInt("Gold", 0);                //골드 초기화 
        //포션 초기화
        GameState.SetInt("APotion", 0);             //A포션 초기화
        GameState.SetInt("BPotion", 0);             //B포션 초기화
        GameState.SetInt("CPotion", 0);             //C포션 초기화        
        GameState.SetInt("EnemyKill", 0);           //적 처치 수 초기화
        GameState.SetInt("PlayerWeapon", 0);        //무기 초기화
        //펫
        PetData[] petData = DataUtil.GetAllData<PetData>();
        for(int i = 0; i < petData.Length; ++i) {
            if (GameState.GetInt(petData[i].name, -1) > 0) {
                // Owned pets keep ownership but fall back to level 1; unowned pets stay unowned.
                GameState.SetInt(petData[i].name, 1);
            }
        }        
        //플레이어 업데이트
        if(m_Player == null) {
            GameObject obj = GameObject.FindGameObjectWithTag("Player");
            if(obj != null) {
                m_Player = obj.GetComponent<Player>();
                m_Ps = obj.GetComponent<PotionSystem>();
            }
        }
        if (m_Player != null) {            
            m_Player.m_BurningGauge = 0.0f;         //버닝게이지 초기화 
            // StopBurning needs the gauge UI set by the player's UpdateBurning coroutine.
            m_Player.StopBurning();                 //버닝 및 깜박임 중지
            m_Player.UpdateWeapon();                //무기 업데이트 갱신
            m_Ps.ClearBuff();                       //모든 포션 지속시간 0으로 초기화
            m_Player.UpdatePet();                   //펫 적용
        }

        //몬스터 초기화
        EnemyMgr.GetInst().InitEnemy();
        EnemyMgr.GetInst().InitInfo();
    }    
    //정보 UI 갱신
    private void UpdateInfo(int num = -1) {            
        if(num == -1) {
            num = GameState.GetInt("EnemyKill", 0);
        }
        m_KillNum.text = num.ToString();
        m_StoneCost.text = GetStoneCost(num).ToString();
        m_DiaCost.text = GetDiaCost(num).ToString();
        m_RewardText.text = string.Format(m_RewardTextFormat, Mathf.RoundToInt(m_StoneMult));
    }
    //획득 돌 개수 구하기
    private int GetStoneCost(int num = -1) {
        if (num == -1) {
            num = GameState.GetInt("EnemyKill", 0);
        }        
        // InverseLerp clamps to 0..1, so kill counts outside the min..max range use the end rates.
        float t = Mathf.InverseLerp(m_KillToStoneMin, m_KillToStoneMax, num);        
        // For example 100 kills at a rate of 2 with bonus 1.5 gives 300 stones.
        return Mathf.RoundToInt(num * Mathf.Lerp(m_StoneRateMin, m_StoneRateMax, t) * GameState.GetFloat("StoneBonusMult", 1f));
    }
    //다이아 비용 구하기
    private int GetDiaCost(int num = -1) {
        if (num == -1) {
            num = GameState.GetInt("EnemyKill", 0);
        }        
        // One extra gem per m_KillToDia kills; for example base 10, 25 kills, step 10 gives 12. A
        // zero step divides by zero.
        return m_BaseDiaCost + Mathf.FloorToInt(num / (float)m_KillToDia);
    }
    private void OnEnemyKill(int num) {
        UpdateInfo(num);
    }
}
