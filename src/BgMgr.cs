/*
 * Cycles scene backgrounds as the saved kill count grows: every m_ChangeKill kills it animates the
 * next background in, wrapping to the first. It also plays a shared cloud layer in or out when
 * exactly one of the old and new backgrounds uses it. The index is saved under BgIndex so Awake
 * can restore it.
 */
using UnityEngine;
using System.Collections;

public class BgMgr : MonoBehaviour
{
    [System.Serializable]
    public struct BgInfo
    {
        public ColorAnim m_Bg;
        public bool m_Cloud;
    }

    public BgInfo[] m_Info;
    public ColorAnim m_Clound;
    public int m_ChangeKill = 500;

    private static BgMgr m_Inst;

    private int m_Index;
    private bool m_bChange;

    public static BgMgr GetInst()
    {
        if (m_Inst == null)
            m_Inst = FindObjectOfType<BgMgr>();
        return m_Inst;
    }

    public void ResetBg( int index = 0)
    {
        m_Index = index;
        GameState.SetInt("BgIndex", m_Index);
        for (int i = 0; i < m_Info.Length; ++i)
            m_Info[i].m_Bg.gameObject.SetActive(false);
        m_Info[m_Index].m_Bg.gameObject.SetActive(true);
        m_Info[m_Index].m_Bg.Stop(true);
        m_Clound.Stop();
        if (m_Info[m_Index].m_Cloud)
        {
            m_Clound.UpdateColor(Color.white);
        }
        else
        {
            m_Clound.UpdateColor(new Color(1, 1, 1, 0));
        }
    }

    private void Awake()
    {
        GameState.SetIntAction("EnemyKill", OnEnemyKill);
        ResetBg( GameState.GetInt("BgIndex", 0) );
    }

    private void OnEnemyKill( int value )
    {
        if (m_bChange)
            return;
        // With the default this fires at 500, 1000 and so on; 0 is excluded, and kills during a
        // running change are ignored.
        if (value != 0 && value % m_ChangeKill == 0)
            StartCoroutine("ChangeBg");
    }

    private IEnumerator ChangeBg()
    {
        m_bChange = true;
        int nextIndex = m_Index + 1;
        if (nextIndex >= m_Info.Length)
            nextIndex = 0;
        // Saved before the transition finishes, so a reload during a change resumes on the new
        // background.
        GameState.SetInt("BgIndex", nextIndex);
        if (m_Info[nextIndex].m_Cloud)
        {
            if (!m_Info[m_Index].m_Cloud)
            {
                m_Clound.Play();
            }

        }
        else
        {
            if (m_Info[m_Index].m_Cloud)
            {
                m_Clound.Play( true );
            }
                
        }

        m_Info[nextIndex].m_Bg.gameObject.SetActive(true);
        m_Info[nextIndex].m_Bg.Play();
        // Placed slightly in front so the incoming background draws over the old one until its
        // animation ends.
        m_Info[nextIndex].m_Bg.transform.localPosition = new Vector3(0, 0, -0.001f);
        yield return m_Info[nextIndex].m_Bg.Wait();
        m_Info[nextIndex].m_Bg.Stop(true);
        m_Info[nextIndex].m_Bg.transform.localPosition = Vector3.zero;
        m_Info[m_Index].m_Bg.gameObject.SetActive(false);
        m_Index = nextIndex;
        m_bChange = false;
    }
}
