/*
 * Watches the GameState key named in m_GsKey. When its value reaches a locked pet's m_UnlockKill,
 * it unlocks that pet at level 1 and refreshes the player's pets. It then shows a popup with the
 * pet's first-class icon and name, spinning m_Effect until the OK button is released.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PetUnlockPanel : FSM
{
    public string m_GsKey;
    public float m_EffectSpeed;

    public GameObject m_Panel;
    public Transform m_Effect;
    public ZButton m_OkButton;
    public Image m_Icon;
    public TextMeshProUGUI m_NameText;
    public AudioClip m_UiSe;

    PetData[] m_Data;
    PetData m_CurData;
    Player m_Player;

    void Awake()
    {
        m_Player = GameObject.FindWithTag("Player").GetComponent<Player>();
        m_Data = DataUtil.GetAllData<PetData>();
        GameState.SetIntAction(m_GsKey, OnEnemyKill);
    }

    private void OnEnemyKill(int value)
    {
        for(int i = 0; i < m_Data.Length; i++)
        {
            // Every pet that crosses its threshold in one change gets unlocked, but m_CurData is
            // overwritten for each, and the popup reads whichever pet was set last.
            if(GameState.GetInt(m_Data[i].name, -1) == -1 && value >= m_Data[i].m_UnlockKill)
            {
                GameState.SetInt(m_Data[i].name, 1);
                m_Player.UpdatePet();
                m_CurData = m_Data[i];
                StartState("Co_Update");
            }
        }
    }

    System.Collections.IEnumerator Co_Update()
    {
        Sound.PlaySound(m_UiSe);
        m_Panel.SetActive(true);
        var classData = m_CurData.GetClass(0);
        m_Icon.sprite = classData.m_Sprite;
        m_NameText.text = classData.m_Name;
        yield return null;

        while (true)
        {
            m_Effect.Rotate(0, 0, Time.deltaTime * m_EffectSpeed);
            if(m_OkButton.ButtonUp())
            {
                break;
            }
            yield return null;
        }
        yield return null;
        m_Panel.SetActive(false);
    }
}
