using UnityEngine;

public class Potion : MonoBehaviour {    
    public int m_BounceNum;             //튀는 횟수
    public float m_RotSpeed;            //회전 하는 속도    
    public float m_RecoverSpeed;        //회전 원래대로 하는 속도    
    public float m_Durtaion;            //터치 안하면 알아서 줍기    
    public float m_DecBounce = 0.5f;    //튀는 높이 감소량    
    public bool m_bPickWait;            //땅에 떨어지고 기다리고 있는 중
    public RandomBounce m_Bounce;       //튕김 효과    
    public AudioClip m_SpawnSe;         //떨어질 때    
    public AudioClip m_PickSe;          //주웠을 때
    private SpriteRenderer m_Sr;        //스프라이트

    private bool m_bStop = false;       //Stop 함수 중복 실행 방지용
    /// <summary>
    /// Kept at the current time while bouncing, so the auto-pick delay counts from the last bounce.
    /// </summary>
    private float m_Time;               //시간(높을 때는 갱신 안 됨)
    private Transform m_Tf;             //트랜스폼
    public void Awake() {
        m_Tf = transform;
        m_Time = Time.time;
        m_Sr = GetComponent<SpriteRenderer>();
    }
    private void Start() {
        Sound.PlaySound(m_SpawnSe);
    }
    private void Update() {
        //튕기기
        if (m_BounceNum > 0) {
            m_Tf.Rotate(0, 0, -m_RotSpeed * Time.deltaTime);
            m_Bounce.UpdateBounce();
            //바닥보다 내려가면 높이 보정하고 효과 체크
            if (m_Bounce.m_Vel.y < 0) {                 
                // Only checked on the way down, so a potion spawned below the line is not treated
                // as landing while rising.
                if (m_Sr.bounds.min.y < CommonSetting.GetInst().m_PotionDropHeight) {
                    UpdateOnGround();
                    // The vertical velocity is reversed and scaled, so a fall at -4 with 0.5
                    // bounces back at 2.
                    m_Bounce.m_Vel.y *= -m_DecBounce;
                    --m_BounceNum;
                }
            }
            m_Time = Time.time;
        //다 튕겼을 때
        } else if (m_bPickWait) {
            //회전 원래대로
            m_Tf.rotation = Quaternion.Lerp(m_Tf.rotation, Quaternion.identity, m_RecoverSpeed * Time.deltaTime);
            //바닥보다 아래면 높이 보정
            UpdateOnGround();
            
            if(TimeUtil.CheckTime(m_Time, m_Durtaion)) {
                // Auto-pickup reuses the tap handler so both paths share the same checks.
                OnMouseDown();  //자동 줍기
            }
        } else {
            // A potion with no bounces left that is not set to wait is collected at once.
            DestroyPotion();
        }
    }
    private void OnMouseDown() {        
        if(m_bPickWait == true && m_BounceNum <= 0) {
            DestroyPotion();
        }        
    }
    private void UpdateOnGround() {    //땅보다 아랫부분에 있으면 이동
        m_Tf.Translate(
            0f,
            CommonSetting.GetInst().m_PotionDropHeight - m_Sr.bounds.min.y,
            0f);
    }
    private void DestroyPotion() {
        Sound.PlaySound(m_PickSe);
        // The GameObject name is the GameState key for the potion count, so prefab instance names
        // must match that key.
        GameState.AddInt(name, 1);                  //포션 개수 추가
        Destroy(gameObject);
    }
    public void OnDrawGizmosSelected() {
        Gizmos.color = Color.green;
        Gizmos.DrawLine(new Vector3(-10, CommonSetting.GetInst().m_PotionDropHeight), new Vector3(10, CommonSetting.GetInst().m_PotionDropHeight));
    }
}
