/*
 * Panel that fills a grid with one node per achievement asset, then runs its state loop: fade the
 * panel parts in, wait each frame for the back button, fade out and hide itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AchievePanel : FSM
{
    public GridLayoutGroup m_Grid;
    public GameObject m_Node;
    public ZButton m_BackButton;

    public PanelAni[] m_PanelAni;

    private void Awake()
    {
        m_State = "Co_Update";
    }

    [ContextMenu("UpdateGrid")]
    public void UpdateGrid()
    {
        AchieveData[] datas = DataUtil.GetAllData<AchieveData>();
        GameObject[] objs = PanelUtil.UpdateGrid(m_Grid, m_Node, datas.Length);
        // The loop walks the returned nodes and indexes the data by the same position, so each
        // node gets the asset at its slot.
        for (int i = 0; i < objs.Length; ++i)
        {
            OnAchieveButton btn = objs[i].transform.Find("Button").GetComponent<OnAchieveButton>();
            btn.m_Data = datas[i];
            objs[i].transform.Find("RewardImage").GetComponent<Image>().sprite = datas[i].m_RewardSprite;
        }
    }

    private IEnumerator Co_Update()
    {
        for (int i = 0; i < m_PanelAni.Length; ++i)
            m_PanelAni[i].FadeIn(true);
        yield return null;
        while (true)
        {
            if (m_BackButton.ButtonUp())
                break;
            yield return null;
        }
        for (int i = 0; i < m_PanelAni.Length; ++i)
            m_PanelAni[i].FadeOut(false);
        // Only the first animator is awaited, so m_PanelAni must hold at least one entry.
        yield return m_PanelAni[0].Wait();
        gameObject.SetActive(false);
    }
}
