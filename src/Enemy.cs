/*
 * Makes a spawned object a damageable enemy: Awake hooks the Hp damage and death events and builds
 * a hidden HP gauge bound to that Hp, and the cached SpriteRenderer's bounds place every popup.
 * Damage shows a floating number; death rolls item drops, pays one diamond or gold, shows the
 * amount and destroys the object. EnemyMgr fills m_Lv and m_HpUp and turns the gauge on.
 */
using UnityEngine;
using UnityEngine.Events;

public class Enemy : MonoBehaviour {
    /// <summary>
    /// Level and HP step at spawn time, saved back to GameState by EnemyMgr when this enemy becomes
    /// the nearest one.
    /// </summary>
    [HideInInspector] public int m_Lv;
    [HideInInspector] public float m_HpUp;

    public bool m_DiaDrop;


    public Hp m_Hp;

    GameObject m_HpGauge;

    SpriteRenderer m_Sr;

    void Awake() {

        if (m_Hp == null) m_Hp = GetComponent<Hp>();

        m_Sr = GetComponent<SpriteRenderer>();

        m_Hp.m_DeathEvent.AddListener(OnDeath);
        // The gauge is parented to the enemy, so it follows it and is destroyed along with it.
        m_HpGauge = ZFactory<GameObject>.Create(CommonSetting.GetInst().m_HpBarName);
        m_HpGauge.transform.parent = transform;

        var item = m_HpGauge.GetComponentInChildren<HpToGauge>();
        item.m_Hp = m_Hp;

        m_HpGauge.transform.position = new Vector3(m_Sr.bounds.center.x, transform.position.y + CommonSetting.GetInst().m_HpGaugeHeight, transform.position.z - 0.01f);
        m_HpGauge.SetActive(false);
        m_Hp.m_DamageEvent.AddListener(OnDamage);
    }

    void OnDamage() {
        var text = ObjectPool.Create<TMPro.TextMeshPro>(CommonSetting.GetInst().m_DamageText);
        text.transform.position = m_Sr.bounds.center;
        // Text and color are set only when the Hp holds a CRI entry; otherwise the pooled text
        // keeps what it had. A damage of 12.6 shows as 13.
        if (m_Hp.m_Value.TryGetValue((int)Hp.VKEY.CRI, out bool bCri)) {
            if (bCri) {
                text.color = CommonSetting.GetInst().m_CriColor;
                text.text = Mathf.RoundToInt(m_Hp.m_Damage).ToString();
            } else {
                text.color = CommonSetting.GetInst().m_DamageColor;
                text.text = Mathf.RoundToInt(m_Hp.m_Damage).ToString();
            }
        }
    }

    void OnDeath() {
        UpdateDropItem();
        Sound.PlaySound(CommonSetting.GetInst().m_CoinDropSe);
        GameState.AddInt("EnemyKill", 1);

        int value = 0;
        if (m_DiaDrop) {
            value = 1;
            GameState.AddInt("Dia", value, 0 , 999999999);
        } else {
            // Gold is max HP times GoldMult, e.g. 120 × 1.5 = 180.
            value = Mathf.RoundToInt(m_Hp.m_MaxHp * GameState.GetFloat("GoldMult", 1f));
            GameState.AddInt("Gold", value, 0, 999999999);
        }

        CreateText(value);
        Destroy(gameObject);
    }

    public void SetActiveHpGauge(bool active) {
        m_HpGauge.SetActive(active);
    }

    void CreateText(int value) {
        var item = ObjectPool.Create<TMPro.TextMeshPro>(m_DiaDrop ? CommonSetting.GetInst().m_DiaText : CommonSetting.GetInst().m_CoinText);
        item.text = value.ToString();
        item.transform.position = m_Sr.bounds.center;
    }


    void UpdateDropItem() {
        var arr = CommonSetting.GetInst().m_DropItem;

        for (int i = 0; i < arr.Length; i++) {
            // Each entry rolls separately, so several items can drop at once, each with its bottom
            // edge on the enemy sprite's bottom edge.
            if (RandomUtil.CheckPercent(arr[i].m_Percent)) {
                var item = ZFactory<GameObject>.Create(arr[i].m_Key);
                var itemSr = item.GetComponent<SpriteRenderer>();
                var itemPos = m_Sr.bounds.center;
                itemPos.y = m_Sr.bounds.min.y + itemSr.bounds.extents.y;
                item.transform.position = itemPos;
            }
        }
        
    }
}
