/*
 * Pet upgrade panel run as an FSM state. Co_Update fills every node, fades in, waits for the
 * lancer button, then fades out and deactivates the object. UpdateGrid is an editor context-menu
 * step that rebuilds the grid nodes and caches their child widgets in m_Info, giving each widget
 * its own HSB material. UpdateNodeInfo writes level, bonus and cost text and greys out locked
 * pets, and a click spends gold to raise a pet's level. m_Info and the PetData array share
 * indices, so they must list the same pets in the same order.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PetPanel : FSM
{
    public AudioClip m_UpSe;

    public string m_RequireFormat;
    public string m_LvFormat;
    public string m_MaxLvText;

    public GridLayoutGroup m_Grid;
    public GameObject m_Node;
    public NodeInfo[] m_Info;
    public Shader m_UIHsbShader;

    public ZButton m_LancerButton;

    [System.Serializable]
    public struct NodeInfo
    {
        public TextMeshProUGUI m_Name;
        public TextMeshProUGUI m_NowLv;
        public TextMeshProUGUI m_NowValue;

        public TextMeshProUGUI m_NextLv;
        public TextMeshProUGUI m_NextValue;

        public TextMeshProUGUI m_Cost;

        public Image m_Icon;
        public OnButtonClick m_Button;

        public Image m_Panel;
        public Image m_ButtonImage;

        public TextMeshProUGUI m_UpText;
        public Image m_CostIcon;

        public TextMeshProUGUI m_Now;
        public TextMeshProUGUI m_Next;

        public GameObject m_Require;
    }

    PanelAni m_PanelAni;
    PetData[] m_Data;
    Player m_Player;

    void Awake()
    {
        m_Player = GameObject.FindWithTag("Player").GetComponent<Player>();

        m_PanelAni = GetComponent<PanelAni>();
        m_State = "Co_Update";

        m_Data = DataUtil.GetAllData<PetData>();
    }

    System.Collections.IEnumerator Co_Update()
    {
        // Refreshes before fading in, so the panel shows gold and unlock changes made since it was
        // last opened.
        UpdateNodeInfo();

        m_PanelAni.FadeIn(true);
        yield return m_PanelAni.Wait();
        while (true)
        {
            if (m_LancerButton.ButtonUp())
            {
                break;
            }
            yield return null;
        }
        m_PanelAni.FadeOut(false);
        yield return m_PanelAni.Wait();
        gameObject.SetActive(false);
    }

    [ContextMenu("UpdateGrid")]
    public void UpdateGrid()
    {
        // Loads the data here because m_Data is filled only in Awake, which need not have run when
        // this is called from the context menu.
        PetData[] data = DataUtil.GetAllData<PetData>();
        GameObject[] gameObjs = PanelUtil.UpdateGrid(m_Grid, m_Node, data.Length);
        m_Info = new NodeInfo[data.Length];

        for (int i = 0; i < gameObjs.Length; i++)
        {
            // Child paths must match the node's child names exactly. Find returns null for a
            // missing child, and GetComponent on that null then throws.
            m_Info[i].m_Name = gameObjs[i].transform.Find("Name").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_NowLv = gameObjs[i].transform.Find("NowLv").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_NowValue = gameObjs[i].transform.Find("NowValue").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_NextLv = gameObjs[i].transform.Find("NextLv").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_NextValue = gameObjs[i].transform.Find("NextValue").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_Cost = gameObjs[i].transform.Find("Button/Cost").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_Button = gameObjs[i].transform.Find("Button").GetComponent<OnButtonClick>();
            m_Info[i].m_Icon = gameObjs[i].transform.Find("Icon").GetComponent<Image>();
            m_Info[i].m_Panel = gameObjs[i].GetComponent<Image>();
            m_Info[i].m_UpText = gameObjs[i].transform.Find("Button/UpText").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_CostIcon = gameObjs[i].transform.Find("Button/CostIcon").GetComponent<Image>();
            m_Info[i].m_ButtonImage = m_Info[i].m_Button.GetComponent<Image>();
            m_Info[i].m_Now = gameObjs[i].transform.Find("Now").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_Next = gameObjs[i].transform.Find("Next").GetComponent<TextMeshProUGUI>();
            // Gives each widget its own material, so setting _Saturation on one node does not grey
            // out the other nodes that use the same shader.
            m_Info[i].m_Panel.material = new Material(m_UIHsbShader);
            m_Info[i].m_Icon.material = new Material(m_UIHsbShader);
            m_Info[i].m_ButtonImage.material = new Material(m_UIHsbShader);
            m_Info[i].m_CostIcon.material = new Material(m_UIHsbShader);
            m_Info[i].m_Require = gameObjs[i].transform.Find("Require").gameObject;
            // Writes the unlock requirement text only here, from m_UnlockKill; UpdateNodeInfo does
            // not refresh it.
            gameObjs[i].transform.Find("Require/NumFormat").GetComponent<TextMeshProUGUI>().text = string.Format(m_RequireFormat, data[i].m_UnlockKill);
        }
    }

    public void UpdateNodeInfo()
    {
        for (int i = 0; i < m_Info.Length; i++)
        {
            // A stored -1 means locked; after greying, the node shows level-0 values.
            int lv = GameState.GetInt(m_Data[i].name, -1);
            UpdateUnlock(lv, m_Info[i]);

            if (lv == -1)
            {
                lv = 0;
            }

            PetData.ClassData classData = m_Data[i].GetClass(lv);
            m_Info[i].m_Name.text = classData.m_Name;
            m_Info[i].m_Icon.sprite = classData.m_Sprite;

            float value = m_Data[i].GetValue(lv);
            // Shows one decimal only when the value has a fraction: for example, 1.5 prints as 1.5
            // and 3.0 prints as 3.
            bool isComma = value - Mathf.Floor(value) > 0.0f;
            m_Info[i].m_NowValue.text = string.Format(m_Data[i].m_DescFormat, value.ToString(isComma ? "f1" : "f0"));

            bool isMax = m_Data[i].IsMaxLv(lv);

            // At the maximum level the cost text is cleared, and the next-level fields keep their
            // format strings but get empty values.
            if (isMax)
            {
                m_Info[i].m_Cost.text = string.Empty;
                m_Info[i].m_NowLv.text = m_MaxLvText;
                m_Info[i].m_NextLv.text = string.Format(m_LvFormat, string.Empty);
                m_Info[i].m_NextValue.text = string.Format(m_Data[i].m_DescFormat, string.Empty);
            }
            else
            {
                // Shows the cost of going from lv to lv+1. For example, with m_CostInc 50, level 3
                // shows 150; a locked pet, shown at level 0, shows 0.
                m_Info[i].m_Cost.text = m_Data[i].GetCost(lv).ToString();
                m_Info[i].m_NowLv.text = string.Format(m_LvFormat, lv);
                m_Info[i].m_NextLv.text = string.Format(m_LvFormat, lv + 1);
                value = m_Data[i].GetValue(lv + 1);
                isComma = value - Mathf.Floor(value) > 0.0f;
                m_Info[i].m_NextValue.text = string.Format(m_Data[i].m_DescFormat, value.ToString(isComma ? "f1" : "f0"));
            }

            // The button reports this index back to OnButtonClick.
            m_Info[i].m_Button.m_Index = i;

            // UpdateNodeInfo runs on every opening and after every upgrade, so this null check
            // stops the handler from being added again.
            if (m_Info[i].m_Button.m_ClickAction == null)
            {
                m_Info[i].m_Button.m_ClickAction += OnButtonClick;
            }
        }
    }

    /// <summary>
    /// NodeInfo is a struct passed by value, but its fields are references, so these colour and
    /// material changes still reach the widgets.
    /// </summary>
    public void UpdateUnlock(int lv, NodeInfo node)
    {
        if (lv == -1)
        {
            node.m_Name.color = Color.grey;
            node.m_NowLv.color = Color.grey;
            node.m_NowValue.color = Color.grey;
            node.m_NextLv.color = Color.grey;
            node.m_NextValue.color = Color.grey;
            node.m_Cost.color = Color.grey;
            // materialForRendering is the per-image material set up in UpdateGrid; saturation 0
            // greys it, and 0.5 is the unlocked setting.
            node.m_ButtonImage.materialForRendering.SetFloat("_Saturation", 0.0f);
            node.m_Icon.materialForRendering.SetFloat("_Saturation", 0.0f);
            node.m_Panel.materialForRendering.SetFloat("_Saturation", 0.0f);
            node.m_UpText.color = Color.grey;
            node.m_CostIcon.materialForRendering.SetFloat("_Saturation", 0.0f);
            node.m_Now.color = Color.grey;
            node.m_Next.color = Color.grey;
            node.m_Require.SetActive(true);
        }
        else
        {
            node.m_Name.color = Color.white;
            node.m_NowLv.color = Color.white;
            node.m_NowValue.color = Color.white;
            node.m_NextLv.color = Color.white;
            node.m_NextValue.color = Color.white;
            node.m_Cost.color = Color.white;
            node.m_ButtonImage.materialForRendering.SetFloat("_Saturation", 0.5f);
            node.m_Icon.materialForRendering.SetFloat("_Saturation", 0.5f);
            node.m_Panel.materialForRendering.SetFloat("_Saturation", 0.5f);
            node.m_UpText.color = Color.white;
            node.m_CostIcon.materialForRendering.SetFloat("_Saturation", 0.5f);
            node.m_Now.color = Color.white;
            node.m_Next.color = Color.white;
            node.m_Require.SetActive(false);
        }
    }

    public void OnButtonClick(int i)
    {
        // Locked pets cannot be upgraded even though their buttons are shown.
        int lv = GameState.GetInt(m_Data[i].name, -1);

        if(lv == -1)
        {
            return;
        }

        if (!m_Data[i].IsMaxLv(lv))
        {
            int cost = m_Data[i].GetCost(lv);

            // The cost was computed from the level before the upgrade, so raising the level first
            // does not change what is charged.
            if (GameState.GetInt("Gold") >= cost)
            {
                Sound.PlaySound(m_UpSe);
                GameState.AddInt(m_Data[i].name, 1);
                GameState.AddInt("Gold", -cost);
                UpdateNodeInfo();
                m_Player.UpdatePet();
            }
        }
    }
}
