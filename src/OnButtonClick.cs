/*
 * Forwards a Button's click to m_ClickAction with this component's m_Index, so one handler can
 * serve several buttons and tell them apart.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class OnButtonClick : MonoBehaviour
{
    public class ClickEvent : UnityEvent<int> { }
    public int m_Index;
    public UnityAction<int> m_ClickAction;
    public Button m_Button;
    void Awake()
    {
        if (m_Button == null)
        {
            m_Button = GetComponent<Button>();
        }
        m_Button.onClick.AddListener(OnClick);
    }
    void OnClick()
    {
        m_ClickAction?.Invoke(m_Index);
    }

}
