/*
 * Weapon upgrade shop panel that keeps an index into every WeaponData asset and lets the player
 * buy the next weapon. It slides a grid so the current weapon's node sits at the grid's original
 * position. Co_Update, set as the starting state in Awake, restores the saved weapon and starts
 * UpdateCost to refresh the price text every frame. It then fades the panels in and loops on the
 * back and upgrade buttons. Update repositions the grid every frame from m_Index, which only
 * SetWeapon writes, clamped.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SmithPanel : FSM
{
    public DialogText m_Dialog;
    public GridLayoutGroup m_Grid;
    public GameObject m_Node;
    public PanelAni[] m_PanelAni;
    public TextMeshProUGUI m_CostText;
    public string m_UpCantFormat;
    public string m_UpCanFormat;
    public string m_AtkTextFormat;
    public string m_PreparingMent;

    public ZButton m_BackButton;
    public ZButton m_UpButton;

    public float m_PanelMoveSpeed;
    public float m_PanelMinSpeed;

    public AudioClip m_UpSe;

    RectTransform m_NodeRt, m_GridRt;
    Vector2 m_OriGridPos;
    /// <summary>
    /// All WeaponData assets in DataUtil order; m_Data[m_Index] is the equipped weapon and
    /// m_Data[m_Index + 1] is the next purchase.
    /// </summary>
    WeaponData[] m_Data;
    Player m_Player;

    /// <summary>
    /// Index of the equipped weapon in m_Data, kept within 0 to Length - 1 by SetWeapon.
    /// </summary>
    int m_Index;
    /// <summary>
    /// When false, the grid snaps to its target; a purchase sets it true so the upgrade slides into
    /// place.
    /// </summary>
    bool m_bSmoothMove;

    private void Awake()
    {
        m_State = "Co_Update";
        m_NodeRt = m_Node.transform as RectTransform;
        m_GridRt = m_Grid.transform as RectTransform;
        m_OriGridPos = m_GridRt.anchoredPosition;
        m_Data = DataUtil.GetAllData<WeaponData>();
        m_Player = GameObject.FindWithTag("Player").GetComponent<Player>();
    }

    /// <summary>
    /// Builds one node per weapon plus a trailing placeholder: with 3 weapons it makes 4 nodes, and
    /// node 3 hides its icon, shows m_PreparingMent and clears the attack text.
    /// </summary>
    [ContextMenu("UpdateWeaponGrid")]
    public void UpdateWeaponGrid()
    {
        var data = DataUtil.GetAllData<WeaponData>();
        var nodes = PanelUtil.UpdateGrid(m_Grid, m_Node, data.Length + 1);
        for (int i = 0; i < nodes.Length; i++)
        {
            var itemIcon = nodes[i].transform.Find("WeaponPanel/ItemIcon").GetComponent<Image>();
            var nameText = nodes[i].transform.Find("WeaponPanel/NameText").GetComponent<TextMeshProUGUI>();
            var atkText = nodes[i].transform.Find("WeaponPanel/AtkText").GetComponent<TextMeshProUGUI>();

            if (i == nodes.Length - 1)
            {
                itemIcon.enabled = false;
                nameText.text = m_PreparingMent;
                atkText.text = string.Empty;
            }
            else
            {
                itemIcon.sprite = data[i].m_ItemIcon;
                nameText.text = data[i].m_ItemName;
                atkText.text = string.Format(m_AtkTextFormat, data[i].m_Atk);
            }
        }
    }

    private void Update()
    {
        UpdateWeaponPanel();
    }

    IEnumerator Co_Update()
    {
        // Restores the saved weapon index without sliding; an out-of-range saved value is clamped.
        SetWeapon(GameState.GetInt("PlayerWeapon"));
        StartCoroutine("UpdateCost");
        m_Dialog.transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < m_PanelAni.Length; i++)
        {
            m_PanelAni[i].FadeIn();
        }
        // Only the first panel animation is awaited before the dialog is shown and played.
        yield return m_PanelAni[0].Wait();
        m_Dialog.transform.parent.gameObject.SetActive(true);
        m_Dialog.Play();

        while (true)
        {
            if (m_BackButton.ButtonUp())
            {
                break;
            }
            else if (m_UpButton.ButtonUp() && CanBuy(GameState.GetInt("Gold")))
            {
                Sound.PlaySound(m_UpSe);
                // Gold is charged for m_Index + 1 before SetWeapon advances the index. Afterwards
                // m_Index already points at the bought weapon, and the saved index and the
                // GameState entry keyed by the weapon asset's name both use that new index.
                GameState.AddInt("Gold", -m_Data[m_Index + 1].m_Cost);
                SetWeapon(m_Index + 1, true);
                GameState.SetInt("PlayerWeapon", m_Index);
                GameState.AddInt(m_Data[m_Index].name);
                m_Player.UpdateWeapon();
            }

            yield return null;
        }
        for (int i = 0; i < m_PanelAni.Length; i++)
        {
            m_PanelAni[i].FadeOut();
        }
        yield return m_PanelAni[0].Wait();
        gameObject.SetActive(false);
    }

    IEnumerator UpdateCost()
    {
        var wait = new WaitForSeconds(0.1f);

        yield return null;
        while (true)
        {
            int gold = GameState.GetInt("Gold");
            // On the last weapon there is no next cost, so 0 is shown; CanBuy is then false, which
            // selects the cannot-buy format.
            int cost = m_Index + 1 < m_Data.Length ? m_Data[m_Index + 1].m_Cost : 0;
            if(CanBuy(gold))
            {
                m_CostText.text = string.Format(m_UpCanFormat, gold, cost);
            }
            else
            {
                m_CostText.text = string.Format(m_UpCantFormat, gold, cost);
            }

            yield return null;
        }
    }

    bool CanBuy(int gold)
    {
        // Example: with 4 weapons and m_Index 3 there is nothing left to buy; with m_Index 1 and
        // 500 gold it returns true only if m_Data[2].m_Cost is 500 or less.
        if (m_Index + 1 >= m_Data.Length) return false;
        if (gold >= m_Data[m_Index + 1].m_Cost) return true;
        return false;
    }

    void SetWeapon(int index, bool smoothMove = false)
    {
        // With 4 weapons, a saved 7 becomes 3 and -1 becomes 0.
        m_Index = Mathf.Clamp(index, 0, m_Data.Length - 1);
        m_bSmoothMove = smoothMove;
    }

    void UpdateWeaponPanel()
    {

        // Shifts the grid left by one node width per index: node width 200 and index 2 place it
        // 400 units left of its original position.
        Vector2 newPos = m_OriGridPos - new Vector2(m_NodeRt.sizeDelta.x * m_Index, 0);

        if(!m_bSmoothMove)
        {
            m_GridRt.anchoredPosition = newPos;
        }
        else
        {
            var smoothStep = TfUtil.SmoothMoveTo(m_GridRt.anchoredPosition, newPos, m_PanelMoveSpeed, m_PanelMinSpeed, Time.deltaTime);

            // A zero step from TfUtil is treated as arrival, and the exact target is written so
            // the position ends on newPos.
            if(smoothStep == Vector2.zero)
            {
                m_GridRt.anchoredPosition = newPos;
            }
            else
            {
                m_GridRt.anchoredPosition += smoothStep;
            }


        }
    }

}
