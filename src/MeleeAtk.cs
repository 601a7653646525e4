/*
 * Runs a melee swing: DoAtk plays the sound and animation and resets the hit flag; hits then land
 * at once when no timing is set, or in UpdateAtk once the timing reports ready. Every tagged
 * target whose sprite bounds meet the attack bounds goes to m_AtkEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class MeleeAtk : MonoBehaviour {

    public class AtkEvent : UnityEvent<Hp> { }
    public string m_AniName;
    public AniTiming m_Timing;
    public ZBounds m_AtkBounds;

    public IAnimator m_Anim;

    [TagSelector]
    public string m_TargetTag;

    public AudioClip m_Se;

    bool m_bAtk;

    public AtkEvent m_AtkEvent = new AtkEvent();

    public void DoAtk() {
        Sound.PlaySound(m_Se);
        m_Anim.Play(m_AniName);
        m_bAtk = false;
        if (m_Timing == null) {
            CheckAtkBounds();
        }
    }

    public void UpdateAtk() {
        if (m_Timing == null) return;

        // m_bAtk turns true only after something is hit, so a miss lets later calls try again.
        if (!m_bAtk && m_Timing.CheckTiming(0)) {
            CheckAtkBounds();
        }
    }

    public void CheckAtkBounds() {
        var arr = GameObject.FindGameObjectsWithTag(m_TargetTag);

        for (int i = 0; i < arr.Length; i++) {
            

            var sr = arr[i].GetComponent<SpriteRenderer>();
            if (m_AtkBounds.GetBounds().Intersects(sr.bounds)) {
                m_bAtk = true;
                m_AtkEvent.Invoke(arr[i].GetComponent<Hp>());
            }
        }
    }
}
