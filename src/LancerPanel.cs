/*
 * Shows the skin list, letting the player select an owned skin or buy one with diamonds.
 * UpdateGrid, run from the context menu, builds one node per SkinData and stores its widgets in
 * m_Info; at runtime UpdateNodeInfo restyles those nodes from GameState, where "Skin" holds the
 * selected index and each skin's asset name holds 1 once owned. Node index i must match both
 * m_Info and m_Data, which come from separate GetAllData calls. Co_Update refreshes, fades in,
 * waits for m_PetButton, fades out and disables the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LancerPanel : FSM {
    public ZButton m_PetButton;

    /// <summary>
    /// A format string whose {0} receives a skin's description.
    /// </summary>
    [Multiline] public string m_DescFormat;

    public GridLayoutGroup m_Grid;
    public GameObject m_Node;

    public SkinInfo[] m_Info;

    public AudioClip m_ButtonSe;

    public Shader m_UIHsbShader;
    [Range(0f,1f)] public float m_SelectBrightness;
    [Range(0f, 1f)] public float m_SelectContrast;

    public Sprite m_InBattleSpr;
    public Sprite m_EntrySpr;
    public Sprite m_EmploySpr;

    public string m_StartSkin;

    Player m_Player;
    PubBuff m_PubBuff;

    SkinData[] m_Data;

    PanelAni m_PanelAni;

    private void Awake() {
        m_PanelAni = GetComponent<PanelAni>();
        m_State = "Co_Update";

        GameObject obj = GameObject.FindWithTag("Player");
        if (obj != null) {
            m_Player = obj.GetComponent<Player>();
            m_PubBuff = obj.GetComponent<PubBuff>();
        }

        m_Data = DataUtil.GetAllData<SkinData>();

        // Marks the starting skin as owned on every Awake, so it never needs buying.
        GameState.SetInt(m_StartSkin, 1);

    }

    [ContextMenu("UpdateGrid")]
    public void  UpdateGrid() {
        var data = DataUtil.GetAllData<SkinData>();
        
        // Each node needs children named Name, Desc, Icon, Button and Button/Cost, plus an Image
        // on itself.
        var objs = PanelUtil.UpdateGrid(m_Grid, m_Node, data.Length);

        m_Info = new SkinInfo[data.Length];

        for (int i = 0; i < objs.Length; i++) {
            m_Info[i].m_Name = objs[i].transform.Find("Name").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_Name.text = data[i].m_SkinName;


            m_Info[i].m_Desc = objs[i].transform.Find("Desc").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_Desc.text = string.IsNullOrEmpty(data[i].m_Desc) ? string.Empty : string.Format(m_DescFormat, data[i].m_Desc);


            m_Info[i].m_Cost = objs[i].transform.Find("Button/Cost").GetComponent<TextMeshProUGUI>();
            m_Info[i].m_Cost.text = data[i].m_DiaCost.ToString();


            m_Info[i].m_Button = objs[i].transform.Find("Button").GetComponent<OnButtonClick>();
            m_Info[i].m_Button.m_Index = i;
            m_Info[i].m_ButtonImage = m_Info[i].m_Button.GetComponent<Image>();


            m_Info[i].m_Icon = objs[i].transform.Find("Icon").GetComponent<Image>();
            m_Info[i].m_Icon.sprite = data[i].m_Icon;
            // Each icon and node gets its own material, so the HSB values set per node do not leak
            // to the others.
            m_Info[i].m_Icon.material = new Material(m_UIHsbShader);


            m_Info[i].m_NodeImage = objs[i].GetComponent<Image>();
            m_Info[i].m_NodeImage.material = new Material(m_UIHsbShader);
        }
    }

    public void UpdateNodeInfo() {
        for (int i = 0; i < m_Info.Length; i++) {
            m_Info[i].m_Button.m_Index = i;
            // The handler is added only when no action is set, so repeated refreshes do not stack
            // it.
            if (m_Info[i].m_Button.m_ClickAction == null) {
                m_Info[i].m_Button.m_ClickAction += OnButtonClick;
            }


            bool bEnforce = false;

            // Cost stays hidden unless the skin turns out to be unowned.
            m_Info[i].m_Cost.enabled = false;

            // The selected node gets the select brightness and contrast and the in-battle button
            // sprite; others get 0.5 for both.
            if (GameState.GetInt("Skin", 0) == i) {
                m_Info[i].m_NodeImage.materialForRendering.SetFloat("_Brightness", m_SelectBrightness);
                m_Info[i].m_NodeImage.materialForRendering.SetFloat("_Contrast", m_SelectContrast);
                bEnforce = true;
                m_Info[i].m_ButtonImage.sprite = m_InBattleSpr;

            } else {
                m_Info[i].m_NodeImage.materialForRendering.SetFloat("_Brightness", 0.5f);
                m_Info[i].m_NodeImage.materialForRendering.SetFloat("_Contrast", 0.5f);
            }

            // Owned skins get 0.5 saturation and white text; unowned ones go fully desaturated and
            // gray with the cost shown. The entry or employ sprite applies only when the node is
            // not the selected one.
            if (GameState.GetInt(m_Data[i].name, 0) == 1) {
                m_Info[i].m_NodeImage.materialForRendering.SetFloat("_Saturation", 0.5f);
                m_Info[i].m_Icon.materialForRendering.SetFloat("_Saturation", 0.5f);
                m_Info[i].m_Name.color = Color.white;
                m_Info[i].m_Desc.color = Color.white;
                if (!bEnforce) {
                    m_Info[i].m_ButtonImage.sprite = m_EntrySpr;
                }
            } else {
                m_Info[i].m_NodeImage.materialForRendering.SetFloat("_Saturation", 0f);
                m_Info[i].m_Icon.materialForRendering.SetFloat("_Saturation", 0f);
                m_Info[i].m_Name.color = Color.gray;
                m_Info[i].m_Desc.color = Color.gray;
                m_Info[i].m_Cost.enabled = true;
                if (!bEnforce) {
                    m_Info[i].m_ButtonImage.sprite = m_EmploySpr;
                }
            }
        }
    }


    IEnumerator Co_Update() {
        UpdateNodeInfo();
        m_PanelAni.FadeIn(true);
        yield return m_PanelAni.Wait();

        while (true) {
            if (m_PetButton.ButtonUp()) {
                break;
            }
            yield return null;
        }

        m_PanelAni.FadeOut(false);
        yield return m_PanelAni.Wait();

        gameObject.SetActive(false);
    }

    public void OnButtonClick(int i) {
        // Clicking an owned skin selects it unless it already is; clicking an unowned one buys and
        // selects it when the diamonds suffice, e.g. 50 diamonds and cost 30 leave 20, and
        // otherwise does nothing.
        if (GameState.GetInt(m_Data[i].name, 0) == 1) {
            if (GameState.GetInt("Skin", 0) != i) {
                Sound.PlaySound(m_ButtonSe);

                GameState.SetInt("Skin", i);
                UpdateNodeInfo();
                m_Player.UpdateSkin();
            }
        } else {
            if (GameState.GetInt("Dia", 0) >= m_Data[i].m_DiaCost) { 
                Sound.PlaySound(m_ButtonSe);

                GameState.AddInt("SkinCount", 1);
                GameState.AddInt("Dia", -m_Data[i].m_DiaCost);
                GameState.SetInt(m_Data[i].name, 1);
                GameState.SetInt("Skin", i);
                UpdateNodeInfo();
                m_Player.UpdateSkin();
                m_PubBuff.UpdateBuff();
            }
        }
    }

    [System.Serializable]
    public struct SkinInfo {
        public Image m_NodeImage;
        public Image m_Icon;
        public Image m_ButtonImage;
        public OnButtonClick m_Button;
        public TextMeshProUGUI m_Cost;
        public TextMeshProUGUI m_Name;
        public TextMeshProUGUI m_Desc;
    }
}
