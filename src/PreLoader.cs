/*
 * Warms up pooled objects and panels during the first frames. Sound effects are muted, each pool
 * key is created m_Num times and parked at m_TempPos, and each panel is activated at that position
 * after its original position is recorded. After one frame the pooled objects go back to the pool,
 * and the panels are moved back and deactivated. Finally, sound-effect mute is set from the saved
 * "SeMute" value, where 1 means muted and the default is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PreLoader : MonoBehaviour
{
    public ObjectInfo[] m_PoolObject;
    public GameObject[] m_Panel;
    public Vector3 m_TempPos;
    List<GameObject> m_PoolList = new List<GameObject>();
    List<PanelInfo> m_PanelList = new List<PanelInfo>();

    [System.Serializable]
    public struct ObjectInfo
    {
        public string m_Key;
        public int m_Num;
    }

    public struct PanelInfo
    {
        public GameObject m_Panel;
        public Vector3 m_OriPos;

        public PanelInfo(GameObject _Panel, Vector3 _OriPos)
        {
            m_Panel = _Panel;
            m_OriPos = _OriPos;
        }
    }

    IEnumerator Start()
    {
        Sound.SetMute(STYPE.Se, true);

        for (int i = 0; i < m_PoolObject.Length; i++)
        {
            for (int j = 0; j < m_PoolObject[i].m_Num; j++)
            {
                GameObject obj = ObjectPool.Create(m_PoolObject[i].m_Key);
                obj.transform.position = m_TempPos;
                m_PoolList.Add(obj);
            }
        }

        for (int i = 0; i < m_Panel.Length; i++)
        {
            // The original position is captured before the move so the restore loop below can put
            // each panel back.
            m_PanelList.Add(new PanelInfo(m_Panel[i], m_Panel[i].transform.position));
            m_Panel[i].SetActive(true);
            m_Panel[i].transform.position = m_TempPos;
        }

        // Waits one frame so the created objects and activated panels exist in the scene before
        // they are put back.
        yield return null;   

        for (int i = 0; i < m_PoolList.Count; i++)
            ObjectPool.PoolDestroy(m_PoolList[i]);

        for (int i = 0; i < m_PanelList.Count; i++)
        {
            m_PanelList[i].m_Panel.transform.position = m_PanelList[i].m_OriPos;
            m_PanelList[i].m_Panel.SetActive(false);
        }

        Sound.SetMute(STYPE.Se, GameState.GetInt("SeMute", 0) == 1);
    }
}
