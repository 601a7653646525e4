/*
 * Types m_Text into a TextMeshPro UI label one character per m_Delay seconds while raising the
 * label's alpha over m_AlphaDuration, run as a state of the base state machine through Play.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class DialogText : FSM
{
    [Multiline]
    public string m_Text;
    public float m_Delay;
    public float m_AlphaDuration;

    private TextMeshProUGUI m_TextUI;
    private Queue<char> m_Queue = new Queue<char>();

    void Awake()
    {
        m_TextUI = GetComponent<TextMeshProUGUI>();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        // Clearing the state after the base OnDisable keeps the typing from starting again by
        // itself when the object is re-enabled.
        m_State = string.Empty;
    }

    private TextMeshProUGUI GetTextUI()
    {
        if (m_TextUI == null)
        {
            m_TextUI = GetComponent<TextMeshProUGUI>();
        }
        return m_TextUI;
    }

    public void UpdateQueue()
    {
        // Rebuilt from m_Text on each play, so changes to the text take effect on the next Play.
        m_Queue = new Queue<char>(m_Text);
    }

    public void Clear()
    {
        GetTextUI().text = string.Empty;
    }

    public void Play()
    {
        StartState("Co_Play");
    }

    private System.Collections.IEnumerator Co_Play()
    {
        Clear();
        UpdateQueue();
        // Starting t at 1 shows the first character on the first frame instead of after one delay.
        float t = 1;
        float at = 0;

        while (true)
        {
            t += Time.deltaTime / m_Delay;

            if (t > 1)
            {
                // The loop ends only when a character is due and none remain, so alpha keeps
                // rising until the text is finished.
                if (m_Queue.Count <= 0)
                {
                    break;
                }

                t = 0;
                GetTextUI().text += m_Queue.Dequeue();
            }

            GetTextUI().alpha = at;
            at += Time.deltaTime / m_AlphaDuration;
            yield return null;
        }
    }
}
