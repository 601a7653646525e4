/*
 * Church upgrade panel: each node shows an upgrade's current and next level and value plus its
 * stone cost, and clicking a node spends stones to raise that level in GameState and reapplies the
 * player's church buffs. Co_Update fades the panel in, starts the dialog, then loops until the
 * back button closes it, opening the ReinPanel when enough enemies have been killed or briefly
 * showing a warning otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;

public class ChurchPanel : FSM
{
    [System.Serializable]
    public struct NodeInfo
    {
        public TextMeshProUGUI m_NowLv;
        public TextMeshProUGUI m_NowValue;
        public TextMeshProUGUI m_NextLv;
        public TextMeshProUGUI m_NextValue;
        public TextMeshProUGUI m_Cost;
        public OnButtonClick m_Button;
    }

    public GameObject m_ReinWarning;
    public float m_WarningDuration = 2.0f;
    public DialogText m_Dialog;
    public string m_LvFormat;
    public string m_MaxLvText;
    public int m_ReinMinKill;
    public GridLayoutGroup m_Grid;
    public GameObject m_Node;
    public ZButton m_BackButton;
    public PanelAni[] m_PanelAni;
    public NodeInfo[] m_Info;
    public ZButton m_ReinButton;
    public AudioClip m_UpSe;

    private ChurchData[] m_Data;
    private ChurchBuff m_ChurchBuff;

    private void Awake()
    {
        m_State = "Co_Update";
    }

    public void UpdateChurchBuff()
    {
        // The ChurchBuff is looked up once on the object tagged Player; with no such object the
        // refresh is skipped.
        if( m_ChurchBuff == null )
        {
            GameObject player = GameObject.FindWithTag("Player");
            if (player == null)
                return;
            m_ChurchBuff = player.GetComponent<ChurchBuff>();

        }
        m_ChurchBuff.UpdateBuff();
    }

    /// <summary>
    /// Editor action that rebuilds the node grid from all church assets and caches each node's text
    /// fields and button by child name, so the node prefab must contain those children; m_Info ends
    /// up in the same order as the data.
    /// </summary>
    [ContextMenu("UpdateGrid")]
    public void UpdateGrid()
    {
        ChurchData[] datas = DataUtil.GetAllData<ChurchData>();
        GameObject[] objs = PanelUtil.UpdateGrid(m_Grid, m_Node, datas.Length);
        m_Info = new NodeInfo[datas.Length];
        for (int i = 0; i < objs.Length; ++i)
        {
            objs[i].transform.Find("Name").GetComponent<TextMeshProUGUI>().text = datas[i].m_BuffName;
            m_Info[i].m_NowLv = objs[i].transform.Find("NowLv").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_NowValue = objs[i].transform.Find("NowValue").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_NextLv = objs[i].transform.Find("NextLv").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_NextValue = objs[i].transform.Find("NextValue").GetComponent<TextMeshProUGUI>();

            m_Info[i].m_Cost = objs[i].transform.Find("Button/Cost").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_Button = objs[i].transform.Find("Button").GetComponent<OnButtonClick>();
            objs[i].transform.Find("Icon").GetComponent<Image>().sprite = datas[i].m_Icon;
        }
    }

    public ChurchData[] GetData()
    {
        // Loaded on first use and reused by the display and click handlers.
        if (m_Data == null)
            m_Data = DataUtil.GetAllData<ChurchData>();
        return m_Data;
    }

    public void UpdateNodeInfo()
    {
        ChurchData[] datas = GetData();
        for (int i = 0; i < m_Info.Length; ++i)
        {
            // Level is read from GameState under the asset's name, the same key ChurchBuff uses.
            int lv = GameState.GetInt( datas[i].name, 0);
            float val1 = datas[i].GetValue(lv);
            // Shows one decimal only when needed: 7.5 prints as 7.5, 5.0 as 5.
            bool bFloat = (val1 - Mathf.Floor(val1)) > 0;
            m_Info[i].m_NowValue.text = string.Format(
                datas[i].m_ValueFormat,
                val1.ToString(bFloat ? "f1" : "f0" ));
            bool bMaxLv = datas[i].IsMaxLv(lv);
            // At max level the cost is blanked and the next-level fields get their formats filled
            // with empty strings.
            if (bMaxLv)
            {
                m_Info[i].m_Cost.text = string.Empty;
                m_Info[i].m_NowLv.text = m_MaxLvText;
                m_Info[i].m_NextLv.text = string.Format(m_LvFormat, string.Empty);
                m_Info[i].m_NextValue.text = string.Format(
                    datas[i].m_ValueFormat,
                    string.Empty);
            }
            else
            {
                m_Info[i].m_Cost.text = datas[i].GetCost(lv).ToString();
                m_Info[i].m_NowLv.text = string.Format(m_LvFormat,lv);
                m_Info[i].m_NextLv.text = string.Format(m_LvFormat, lv+1);
                var val2 = datas[i].GetValue(lv+1);
                bFloat = (val2 - Mathf.Floor(val2)) > 0;
                m_Info[i].m_NextValue.text = string.Format(
                    datas[i].m_ValueFormat,
                    val2.ToString(bFloat ? "f1" : "f0") );
            }
            // The stored index tells the shared handler which asset was clicked; the null check
            // keeps repeated refreshes from subscribing the handler again.
            m_Info[i].m_Button.m_Index = i;
            if (m_Info[i].m_Button.m_ClickAction == null)
                m_Info[i].m_Button.m_ClickAction += OnButtonClick;
        }
    }

    public void OnButtonClick( int i )
    {
        ChurchData[] datas = GetData();
        int lv = GameState.GetInt(datas[i].name, 0);
        // A maxed level or too few stones makes the click do nothing; otherwise stones are spent,
        // the level rises by one, and both the node text and the player's buffs are refreshed.
        if (datas[i].IsMaxLv(lv))
            return;
        int cost = datas[i].GetCost(lv);
        if( GameState.GetInt("Stone", 0) >= cost)
        {
            Sound.PlaySound(m_UpSe);
            GameState.AddInt( "Stone", -cost );
            GameState.AddInt(datas[i].name, 1);
            UpdateNodeInfo();
            UpdateChurchBuff();
        }

    }

    private IEnumerator Co_Update()
    {
        // The dialog's container stays hidden until the fade-in finishes, then the dialog plays.
        m_Dialog.transform.parent.gameObject.SetActive(false);
        UpdateNodeInfo();
        for (int i = 0; i < m_PanelAni.Length; ++i)
            m_PanelAni[i].FadeIn(true);
        yield return m_PanelAni[0].Wait();
        m_Dialog.transform.parent.gameObject.SetActive(true);
        m_Dialog.Play();
        while (true)
        {
            if (m_BackButton.ButtonUp())
                break;
            else if(m_ReinButton.ButtonUp())
            {
                if (GameState.GetInt("EnemyKill", 0) >= m_ReinMinKill)
                    yield return PanelUtil.UpdatePanel("ReinPanel");
                else
                {
                    m_ReinWarning.SetActive(true);
                    // Waiting a frame first means the mouse-release check starts on the frame
                    // after the button was handled.
                    yield return null;
                    float t = Time.time;
                    // The warning closes on a left mouse release or after m_WarningDuration
                    // seconds, 2 s by default.
                    while (!Input.GetMouseButtonUp(0) && Time.time - t < m_WarningDuration)
                        yield return null;
                    yield return null;
                    m_ReinWarning.SetActive(false);
                }
            }
            yield return null;
        }
        for (int i = 0; i < m_PanelAni.Length; ++i)
            m_PanelAni[i].FadeOut(false);
        // Only the first animator is awaited, so m_PanelAni must not be empty.
        yield return m_PanelAni[0].Wait();
        gameObject.SetActive(false);
    }
}
