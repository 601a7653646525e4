/*
 * Keeps m_SpawnEnemyNum tagged enemies in a row, spawning each new one right of the farthest and
 * sliding the row left until the nearest one's left edge reaches m_EnemyStopPos. Spawn level, HP
 * and HP step live in m_EnemyLv, m_CurHp and m_HpUp; LoadInfo reads them from GameState, and
 * ShowNearEnemyHp writes back the values of each enemy as it becomes nearest, so a reload resumes
 * at the front of the row.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnemyMgr : MonoBehaviour {

    public SpawnData[] m_SpawnData;
    
    public int m_EnemyLv;

    public float m_InitHp;
    public float m_InitHpUp;
    public float m_BossHpMult;


    public int m_BossSpawnLv;

    public float m_EnemyMoveSpeed;
    public float m_EnemyMoveMin;
    public float m_EnemySpacing;

    public int m_SpawnEnemyNum;

    [TagSelector]
    public string m_EnemyTag;

    public Transform m_FirstSpawnPos;

    public Transform m_EnemyStopPos;

    public UnityAction<int> m_SpawnAction;
    private GameObject m_NearEnemy;
    private SpriteRenderer m_NearEnemySr;
    private GameObject m_NearEnemyTemp;
    private float m_HpUp;
    private float m_CurHp;

    static EnemyMgr m_Inst;
    public static EnemyMgr GetInst() {
        if (m_Inst == null) { m_Inst = FindObjectOfType<EnemyMgr>(); }
        return m_Inst;
    }

    void Awake() {
        LoadInfo();
    }

    void Update() {
        SpawnEnemy();
        ScrollFast();
        ShowNearEnemyHp();
    }

    public void LoadInfo() {
        // Defaults come from the inspector, so a fresh save starts at m_InitHp, m_InitHpUp and
        // level 0.
        m_CurHp = GameState.GetFloat("CurHp", m_InitHp);
        m_HpUp = GameState.GetFloat("HpUp", m_InitHpUp);
        m_EnemyLv = GameState.GetInt("EnemyLv", 0);
    }


    public void InitEnemy() {
        var objs = GameObject.FindGameObjectsWithTag(m_EnemyTag);
        for (int i = 0; i < objs.Length; i++) {
            Destroy(objs[i]);
        }
    }

    public void InitInfo() {
        m_CurHp = m_InitHp;
        m_HpUp = m_InitHpUp;
        m_EnemyLv = 0;
    }

    public void SpawnEnemy() {
        while (GetEnemys().Length < m_SpawnEnemyNum) {
            var data = GetCurruntSpawnInfo();
            var farSr = GetFarEnemySr();

            GameObject item = null;
            // Boss levels are positive multiples of m_BossSpawnLv, e.g. 10, 20, 30 for a value of
            // 10; the value must be nonzero since it is a divisor.
            if (m_EnemyLv > 0 && m_EnemyLv % m_BossSpawnLv == 0) {
                item = ZFactory<GameObject>.Create(GetRandEnmey(data.m_Boss));
            }
            else {
                item = ZFactory<GameObject>.Create(GetRandEnmey(data.m_Enemys));
            }

            Enemy enemy = item.GetComponent<Enemy>();
            enemy.m_Lv = m_EnemyLv;
            enemy.m_HpUp = m_HpUp;


            var newSr = item.GetComponent<SpriteRenderer>();

            Vector3 position = Vector3.zero;
            if (farSr == null) {
                position = m_FirstSpawnPos.position;
            } else {
                position = farSr.transform.position;
                // Keeps the far enemy's y and z and leaves m_EnemySpacing between edges: far max x
                // 3, half-width 0.5 and spacing 0.2 give center x 3.7.
                position.x = farSr.bounds.max.x + newSr.bounds.extents.x + m_EnemySpacing;
            }
            item.GetComponent<Hp>().SetHp(m_CurHp, m_CurHp);
            item.transform.position = position;

            if (m_SpawnAction != null) m_SpawnAction.Invoke(m_EnemyLv);

            m_EnemyLv++;

            // Entering a boss level multiplies HP and adds one to the step; otherwise HP grows by
            // the step. HP 145 at level 9, step 5, multiplier 2: the level 10 boss gets 290 and
            // level 11 gets 296.
            if (m_EnemyLv % m_BossSpawnLv == 0) {
                m_CurHp *= m_BossHpMult;
                m_HpUp += 1;
            } else {
                m_CurHp = m_CurHp + m_HpUp;
            }
        }
    }

    public void ScrollNormal() {
        MoveEnemy(-m_EnemyMoveSpeed * Time.deltaTime);
    }


    public void ScrollFast() {
        // gap is negative while the row is right of the stop point; the clamp keeps at least
        // m_EnemyMoveMin leftward, so gap -4 at speed 2 moves -8 per second, while gap -0.1 moves
        // -m_EnemyMoveMin.
        var gap = m_EnemyStopPos.position.x - GetNearEnemySr().bounds.min.x;
        MoveEnemy(Mathf.Clamp(gap * m_EnemyMoveSpeed, float.MinValue, -m_EnemyMoveMin) * Time.deltaTime);
    }

    void MoveEnemy(float moveAmount) {
        // Moves only while the nearest left edge is past the stop point, trims the step to the
        // remaining gap so it lands exactly there, and shifts every enemy equally to keep the
        // spacing.
        if (GetNearEnemySr().bounds.min.x > m_EnemyStopPos.position.x) {
            var arr = GetEnemys();
            float gap = Mathf.Abs(m_EnemyStopPos.position.x - GetNearEnemySr().bounds.min.x);
            if (Mathf.Abs(moveAmount) > gap) {
                moveAmount = -gap;
            }

            for (int i = 0; i < arr.Length; i++) {
                arr[i].transform.Translate(moveAmount, 0f, 0f);
            }
        }
    }


    public SpawnData GetCurruntSpawnInfo() {
        // Returns the first entry whose range holds m_EnemyLv; an m_MaxLv of -1 leaves the range
        // open above.
        for (int i = 0; i < m_SpawnData.Length; i++) {
            if (m_EnemyLv >= m_SpawnData[i].m_MinLv) {
                if (m_EnemyLv <= m_SpawnData[i].m_MaxLv || m_SpawnData[i].m_MaxLv == -1) {
                    return m_SpawnData[i];
                }
            }
        }

        //!   리턴값이 없는 경우를 대비해
        return m_SpawnData[0];
    }

    public SpriteRenderer GetNearEnemySr() {

        // Unity's null check treats a destroyed renderer as null, so the cache refills after the
        // nearest enemy dies.
        if (m_NearEnemySr == null) {
            var obj = GetNearEnemy();
            if (obj == null) return null;
            m_NearEnemySr = obj.GetComponent<SpriteRenderer>();
        }
        return m_NearEnemySr;
    }

    public SpriteRenderer GetFarEnemySr() {
        var obj = GetFarEnemy();
        if (obj == null) return null;

        return obj.GetComponent<SpriteRenderer>();
    }

    public string GetRandEnmey(GameObject[] arr) {
        return arr[Random.Range(0, arr.Length)].name;
    }


    //* 처음에 한 번만 계산할 때
    public GameObject GetNearEnemy(GameObject[] objs = null) {

        if (m_NearEnemy == null) {
            var item = CompareEnemy(objs, -1);
            if (item == null) return null;
            m_NearEnemy = item;
        }
        return m_NearEnemy;
    }

    public GameObject GetFarEnemy(GameObject[] objs = null) {
        return CompareEnemy(objs, 1);
    }

    public GameObject CompareEnemy(GameObject[] objs, int compareValue) {
        if (objs == null) objs = GameObject.FindGameObjectsWithTag(m_EnemyTag);

        GameObject enemy = null;
        // -1 finds the smallest x and 1 the largest; the comparison is strict, so ties keep the
        // first object found and an empty array gives null.
        float edgeX = compareValue < 0 ? float.MaxValue : float.MinValue;
        for (int i = 0; i < objs.Length; i++) {
            var vec = objs[i].transform.position;
            if (vec.x.CompareTo(edgeX) == compareValue) {
                edgeX = objs[i].transform.position.x;
                enemy = objs[i];
            }
        }

        return enemy;
    }

    public GameObject[] GetEnemys() {
        return GameObject.FindGameObjectsWithTag(m_EnemyTag);
    }

    public void ShowNearEnemyHp() {
        // Runs once per nearest enemy: m_NearEnemyTemp reads as null after that enemy is
        // destroyed, and then the next one gets its gauge shown and its level, HP step and max HP
        // saved for LoadInfo.
        if (m_NearEnemyTemp == null) {
            var enemy = GetInst().GetNearEnemy();
            if (enemy == null) return;
            m_NearEnemyTemp = enemy;
            var item = m_NearEnemyTemp.GetComponent<Enemy>();
            item.SetActiveHpGauge(true);
            GameState.SetInt("EnemyLv", item.m_Lv);
            GameState.SetFloat("HpUp", item.m_HpUp);
            GameState.SetFloat("CurHp", item.m_Hp.m_MaxHp);
        }
    }

}
