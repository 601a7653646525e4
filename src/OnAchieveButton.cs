/*
 * Shows one achievement row and lets the player claim its reward once the tracked counter reaches
 * the current level's maximum. The current level index is read from GameState under the
 * achievement's asset name. UpdateLv shows that level's texts and subscribes OnChangeValue to the
 * level's counter key, so the bar and the button sprite refresh on every change. OnClick advances
 * or ends the level, adds the reward and calls UpdateLv again. A stored level of -1 marks the
 * achievement as finished and stops both display updates and claims.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OnAchieveButton : MonoBehaviour
{
    public Button m_Button;
    public AchieveData m_Data;

    public string m_CounterFormat;
    public TextMeshProUGUI m_ProgressText;
    public TextMeshProUGUI m_AchieveName;
    public TextMeshProUGUI m_Condition;
    public TextMeshProUGUI m_RewardNum;
    public Image m_ProgressBar;
    public Image m_ButtonImage;
    public Sprite m_CompleteSpr;
    public Sprite m_ProceedingSpr;

    public AudioClip m_CompleteSe;

    AchieveData.Data m_LvData;
    int m_Lv;

    private void Awake()
    {
        m_Button.onClick.AddListener(OnClick);
    }

    void Start()
    {
        UpdateLv();
    }

    private void OnClick()
    {
        if (m_Lv == -1)
        {
            return;
        }

        if (IsFull(GameState.GetInt(m_LvData.m_ValueKey)))
        {
            Sound.PlaySound(m_CompleteSe);

            // Advances while a later level exists. For example, with 3 levels a stored 0 or 1
            // becomes 1 or 2. At level 2 the chain either ends with -1 or, when m_Loop is set,
            // stays at 2 so the last level can be claimed again.
            if (GameState.GetInt(m_Data.name) < m_Data.m_Data.Length - 1)
            {
                GameState.AddInt(m_Data.name, 1);
            }
            else if (!m_Data.m_Loop)
            {
                GameState.SetInt(m_Data.name, -1);
            }

            GameState.AddInt(m_Data.m_RewardKey, m_LvData.m_RewardValue, 0, 999999999);

            // Resets the counter so the next level starts from zero. When this is unset, progress
            // carries over, and a counter already past the next maximum can be claimed at once.
            if (m_Data.m_ClearValue)
            {
                GameState.SetInt(m_LvData.m_ValueKey, 0);
            }

            UpdateLv();
        }
    }

    public void UpdateLv()
    {
        m_Lv = GameState.GetInt(m_Data.name);

        if (m_Lv == -1)
        {
            return;
        }

        // Unhooks the previous level's key before m_LvData changes; the first call has none.
        if (m_LvData.m_ValueKey != null)
        {
            GameState.RemoveIntAction(m_LvData.m_ValueKey, OnChangeValue);
        }
        m_LvData = m_Data.m_Data[m_Lv];
        m_AchieveName.text = m_LvData.m_AchieveName;
        m_Condition.text = m_LvData.m_Condition;
        m_RewardNum.text = m_LvData.m_RewardValue.ToString();
        GameState.SetIntAction(m_LvData.m_ValueKey, OnChangeValue);
        OnChangeValue(GameState.GetInt(m_LvData.m_ValueKey));
    }

    bool IsFull(int value)
    {
        return value >= m_LvData.m_MaxValue;
    }

    void OnChangeValue(int value)
    {
        // Guards callbacks from a counter key that stays subscribed after the achievement is
        // finished, because UpdateLv returns before unhooking it.
        if (m_Lv == -1)
        {
            return;
        }

        // Clamps so the text never shows more than the maximum and the fill stays within 0..1. For
        // example, value 15 with max 10 shows 10 of 10 and a full bar.
        value = Mathf.Clamp(value, 0, m_LvData.m_MaxValue);
        m_ProgressText.text = string.Format(m_CounterFormat, value, m_LvData.m_MaxValue);
        m_ProgressBar.fillAmount = (float)value / m_LvData.m_MaxValue;

        if (IsFull(value))
        {
            m_ButtonImage.sprite = m_CompleteSpr;
        }
        else
        {
            m_ButtonImage.sprite = m_ProceedingSpr;
        }
    }
}
