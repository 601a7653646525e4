using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The FSM base runs the coroutine named by m_State, so Idle, Attack and DoubleAttack are reached
/// by name and must keep these exact method names.
/// </summary>
public class Player : FSM {    
    public bool m_RandomAtk = false;                    //true면 공격모션을 랜덤으로 선택  
    [Header("Status")]
    public float m_AtkMult = 1.0f;                      //공격력  
    [Range(0f, 100f)]
    public float m_CriPer = 0;                          //크리 확률   
    public float m_CriMult = 2.0f;                      //크리 공격력    
    public string m_AtkState = "Attack";                //기본 공격 상태  
    public float m_AutoAttackTime = 0.0f;               //자동 공격 쿨타임
    public float m_TouchToBurning;                      //터치 당 버닝 게이지  
    [Range(0f, 100f)]
    public float m_BurningGauge;                        //버닝 게이지  
    public float m_BurningDurationMult = 1.0f;          //버닝 지속 시간 배수
    //공격    
    [System.Serializable]
    public struct ShakeInfo {
        public float m_Swing;
        public float m_Duration;
        public float m_Delay;
    }
    [Header("Action")]        
    public ShakeInfo m_CriShake;                                        //크리시 카메라 흔들림  
    public UnityEvent m_TouchEvent = new UnityEvent();                  //터치시 이벤트   
    public UnityEvent m_CriEvent = new UnityEvent();                    //크리시 이벤트  
    public float m_BurningEndDuration;                      //버닝 끝나고 원래대로 돌아오는 시간

    //Etc
    [Header("Etc")]
    public SpriteRenderer m_WeaponSr;           //무기 스프라이트 렌더러  
    public SpriteRenderer m_CharSr;             //캐릭터 스프라이트 렌더러
    public string[] m_AtkAni;                   //공격 애니메이션 이름  
    public MeleeAtk[] m_MeleeAtk;               //충돌 처리 오브젝트  
    public IAnimator m_WeaponAnim;              //무기 애니메이션  
    public IAnimator m_Anim;                    //캐릭터 애니메이션  
    public string m_BurningBuff;                //버닝 버프 이름     
    public string m_BurningKey;                 //버닝 횟수 키
    public PlayerBuffSystem m_BuffSystem;       //버프 시스템 
    public AudioClip m_BurningSe;               //버닝 효과 사운드  
    public string m_NormalHitEft;               //일반 공격 이펙트  
    public string m_CriHitEft;                  //크리 공격 이펙트  
    public ZBounds m_EffectBounds;              //공격 이펙트가 생성될 구역
    public AudioClip[] m_HitSe;                 //공격 시 사운드  
    public AudioClip[] m_CriSe;                 //크리 사운드  
    public SpriteRenderer[] m_PetSr;            //펫 스프라이트 렌더러

    /// <summary>
    /// Starts at 0, so the first non-random DoAtk advances to index 1 before playing.
    /// </summary>
    private int m_AtkIndex = 0;                 //0:A, 1:B  
    private WeaponData[] m_WeaponData;          //무기 데이타  
    private WeaponData m_Weapon;                //현재 무기 데이타  
    private SkinData[] m_SkinData;
    private SkinData m_Skin;
    private PetData[] m_PetData;
    private bool m_bBurning = false;            //버닝 사용 여부  
    private Transform m_Tf;                     //트랜스폼
    private BurningGauge m_GaugeUI;             //클릭 당 버닝 게이지 갱신 UI
    private void Awake() {
        m_State = "Idle";
        m_Tf = transform;
        for (int i = 0; i < m_MeleeAtk.Length; ++i) {
            m_MeleeAtk[i].m_AtkEvent.AddListener(OnAtk);
        }
        //저장
        AutoSave save = AutoSave.GetInst();
        // Save runs whenever AutoSave fires, so only the burning gauge is persisted from this
        // class.
        save.m_SaveAction += Save;
    }
    public override void Start() {
        // Load runs before the weapon and skin are set, so listeners on m_TouchEvent see the
        // loaded gauge before the first idle frame.
        Load();
        UpdateWeapon();
        UpdateSkin();
        UpdatePet();
        // The base Start begins the Idle state, which reads m_Skin and m_Weapon, so UpdateWeapon
        // and UpdateSkin must run first.
        base.Start();
        StartCoroutine("UpdateBurning");
    }
    private void GaugeUp() {
        // Clamped to 0..100 so repeated taps cannot push past the full mark that UpdateBurning
        // checks with >= 100.
        m_BurningGauge = Mathf.Clamp(m_BurningGauge + m_TouchToBurning, 0.0f, 100.0f);  //버닝 게이지 상승      
    }
    private bool Input_Attack() {
        return ZButton.ButtonDown("AttackButton");
    }    
    private IEnumerator Idle() {
        UpdateIdleAni();
        float time = Time.time;
        yield return null;
        while (true) {
            UpdateIdleAni();
            // With m_AutoAttackTime at 0 the check passes on the next frame, so the hero attacks
            // continuously without taps.
            if(Input_Attack() || TimeUtil.CheckTime(time, m_AutoAttackTime)) {                
                StartState(m_AtkState);
                yield break;
            }
            yield return null;
        }
    }
    //공격
    private IEnumerator Attack() {
        GaugeUp();                              //터치로 게이지 상승
        DoAtk();
        bool bTouch = false;                    //연타 or 중지 판단        
        m_TouchEvent.Invoke();                  //터치 이벤트 파견             
        yield return null;
        while (true) {
            // A zero auto attack time counts as a tap, so the attack chain never falls back to
            // Idle.
            if (Input_Attack() || m_AutoAttackTime <= 0) {      //화면 터치 시에 연타로 인식
                bTouch = true;
            }
            if (m_Anim.IsPlaying() == false) {                  //현재 공격 애니메이션이 끝나면
                if (bTouch) {                                   //화면 터치 시 다음 공격
                    StartState(m_AtkState);
                } else {                                        //화면 터치 없으면 다시 대기
                    StartState("Idle");
                }
                yield break;
            }
            yield return null;
        }
    }
    //강력 공격
    private IEnumerator DoubleAttack() {
        // Speed is doubled here and halved after the loop; leaving the coroutine early would leave
        // the doubled speed in place.
        m_Anim.Speed *= 2;                              //애니메이션 속도 2배 증가
        bool randomAtkTemp = m_RandomAtk;
        // Random picks are turned off so the two hits alternate between the two attack motions.
        m_RandomAtk = false;                            //랜덤 공격 끄기
        bool bTouch = false;                            //연타 or 중지 판단                    
        for (int i = 0; i < 2; ++i) {                   //2번 공격
            GaugeUp();                                  //터치로 게이지 상승            
            DoAtk();
            m_TouchEvent.Invoke();                      //터치 이벤트 파견     
            yield return null;
            while (true) {
                if (Input_Attack() || m_AutoAttackTime <= 0) {      //화면 터치 시에 연타로 인식
                    bTouch = true;
                }
                if (m_Anim.IsPlaying() == false) {                  //현재 공격 애니메이션이 끝나면
                    break;
                }
                yield return null;
            }
        }
        m_RandomAtk = randomAtkTemp;                    //랜덤 공격 끄기 상태 복구
        m_Anim.Speed /= 2;                              //애니메이션 속도 2배 감소
        if (bTouch) {                                   //화면 터치 시 다음 공격
            StartState(m_AtkState);
        } else {                                        //화면 터치 없으면 다시 대기
            StartState("Idle");
        }
    }
    /// <summary>
    /// Runs for every hit reported by a MeleeAtk, so one swing that touches several Hp objects
    /// rolls crit separately for each.
    /// </summary>
    private void OnAtk(Hp hp) {     //충돌오브젝트 -> Player.cs
        // 크리티컬 확률        
        bool Cri = RandomUtil.CheckPercent(m_CriPer);       //크리 확률
        if (Cri) {                  //크리            
            m_CriEvent.Invoke();
            ShakeCam.Shake(m_CriShake.m_Swing, m_CriShake.m_Duration, m_CriShake.m_Delay);
        }        
        // Damage is weapon attack times the crit multiplier on a crit, then times m_AtkMult; for
        // example attack 10, crit x2, mult 1.5 gives 30.
        hp.FeedDamage((Cri ? m_Weapon.m_Atk * m_CriMult : m_Weapon.m_Atk) * m_AtkMult, Cri);
        //사운드
        Sound.PlaySound((Cri) ? m_CriSe[Random.Range(0, m_CriSe.Length)] : m_HitSe[Random.Range(0, m_HitSe.Length)]);
        //이펙트
        GameObject eft = ObjectPool.Create(Cri ? m_CriHitEft : m_NormalHitEft);
        eft.transform.position = RandomUtil.RandomByBounds(m_EffectBounds.GetBounds());
        eft.transform.rotation = Quaternion.Euler(0f, 0f, Random.Range(0f, 360f));
    }
    //공격
    private void DoAtk() {
        if (m_RandomAtk) {
            // The int Random.Range excludes the upper bound, so any MeleeAtk index can come up,
            // including a repeat of the last one.
            m_AtkIndex = Random.Range(0, m_MeleeAtk.Length);
        } else {            
            ++m_AtkIndex;                     //다른 공격
            if(m_AtkIndex >= m_MeleeAtk.Length) {
                m_AtkIndex = 0;
            }
        }
        // m_AtkAni and m_MeleeAtk are indexed together, so both must have at least as many entries
        // as are picked here.
        m_Anim.Play(m_AtkAni[m_AtkIndex]);        
        m_MeleeAtk[m_AtkIndex].DoAtk();
    }
    //Idle 에니메이션
    private void UpdateIdleAni() {
        //몸통
        m_Anim.Stop();
        m_CharSr.sprite = m_Skin.m_IdleSprite;
        //무기
        m_WeaponAnim.Stop();
        m_WeaponSr.sprite = m_Weapon.m_IdleSprite;
    }
    //무기 변경
    public void UpdateWeapon() {
        if (m_WeaponData == null) {
            m_WeaponData = DataUtil.GetAllData<WeaponData>();
        }
        int index = GameState.GetInt("PlayerWeapon", 0);            //현재 무기 인덱스
        // The saved index is used without range checks, so it must stay below the number of
        // WeaponData assets.
        m_Weapon = m_WeaponData[index];
        //무기 에니메이션 변경
        m_MeleeAtk[0].m_AniName = m_Weapon.name + "_Attack1";
        m_MeleeAtk[1].m_AniName = m_Weapon.name + "_Attack2";
    }
    //스킨 변경
    public void UpdateSkin() {
        if (m_SkinData == null) {
            m_SkinData = DataUtil.GetAllData<SkinData>();
        }
        int index = GameState.GetInt("Skin", 0);
        m_Skin = m_SkinData[index];
        // Rebuilt on every skin change, so any inspector value for m_AtkAni is replaced at Start.
        m_AtkAni = new string[2] { m_Skin.name + "_Attack1", m_Skin.name + "_Attack2" };
    }
    //버프 중지
    public void StopBurning() {    
        m_BuffSystem.RemoveBuff(m_BurningBuff);
        // Turns the gauge UI back on, since UpdateBurning disables it during the fade-out.
        m_GaugeUI.enabled = true;
        m_GaugeUI.OnTouch();
    }
    //펫 세팅 변경
    public void UpdatePet() {
        if (m_PetData == null) {
            m_PetData = DataUtil.GetAllData<PetData>();
        }
        for (int i = 0; i < m_PetData.Length; ++i) {            
            // -1 or 0 both mean the pet is not owned; only levels of 1 or more add a buff.
            int level = GameState.GetInt(m_PetData[i].name, -1);
            if (level <= 0) {   //펫 없는 경우
                // m_PetSr is indexed in step with the PetData asset order, so it needs one
                // renderer per pet.
                m_PetSr[i].transform.parent.gameObject.SetActive(false);
                m_BuffSystem.RemoveBuff(m_PetData[i].m_BuffName);
            } else {            //펫 갖고 있는 경우
                m_PetSr[i].transform.parent.gameObject.SetActive(true);
                PetData.ClassData classData = m_PetData[i].GetClass(level);
                m_PetSr[i].sprite = classData.m_Sprite;
                PBuff buff = m_BuffSystem.AddBuff<PBuff>(m_PetData[i].m_BuffName, false);
                buff.m_Value = m_PetData[i].GetValue(level);
                // Recomputed for each owned pet so the player stats reflect the new buff value
                // right away.
                m_BuffSystem.UpdateStatus();
            }
        }
    }
    //버닝 시작    
    private IEnumerator UpdateBurning() {        
        // The gauge UI is looked up here and not in Awake, so the named bar must exist when this
        // coroutine starts.
        ShiningImage si = Finder.Find<ShiningImage>("BurningGauge_Bar");
        m_GaugeUI = si.GetComponent<BurningGauge>();
        m_GaugeUI.Init(this);
        yield return null;  //대기
        while (true) {
            //게이지가 다 찼을 경우
            if (m_BurningGauge >= 100.0f) {                  
                // The burning sound loops on the ambient channel until Sound.Stop below.
                Sound.Play(STYPE.Ambient, m_BurningSe, true);
                //버닝 카운트 갱신
                GameState.AddInt(m_BurningKey, 1);
                //화살표 표시
                si.enabled = true;
                //버닝 버프 추가
                IBuff buff = m_BuffSystem.AddBuff(m_BurningBuff, true);    
                buff.m_DurationMult = m_BurningDurationMult;
                 
                // The buff object's active flag marks its lifetime, so the loop waits until the
                // buff system deactivates it.
                while (buff.gameObject.activeSelf) {                //버닝 버프 유지 중                    
                    yield return null;
                }   
                //원래대로 돌아가는 연출을 위해 버닝 게이지를 0으로 초기화                                
                m_BurningGauge = 0.0f;                
                //화살표 표시 중지, 버닝 게이지 클릭 중지
                si.enabled = false;
                m_GaugeUI.enabled = false;                
                //더이상 화살표 렌더링 불가능
                while (si.m_Image.fillAmount > 0) {                    
                    // The bar empties over m_BurningEndDuration seconds, so 0.5 s empties it at
                    // twice per-second speed; a zero duration would divide by zero.
                    si.m_Image.fillAmount -= Time.deltaTime / m_BurningEndDuration;
                    yield return null;
                }
                //버닝 게이지 클릭 다시 활성화
                m_GaugeUI.enabled = true;
                m_GaugeUI.OnTouch();
                //사운드 끄기
                Sound.Stop(STYPE.Ambient);
            }
            yield return null;  //대기
        }
    }    
    //저장
    public void Save() {
        GameState.SetFloat("BurningGauge", m_BurningGauge);
    }
    //불러오기
    public void Load() {
        m_BurningGauge = GameState.GetFloat("BurningGauge", 0);
        m_TouchEvent.Invoke();  //UI 업데이트
    }    
}
