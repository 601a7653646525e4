/*
 * Test panel that fades its PanelAni parts in and waits for the back button to be released. It
 * then fades them out and deactivates itself once none of them is still playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TestPanel : FSM
{
    public ZButton m_BackButton;
    public PanelAni[] m_PanelAni;

    void Awake()
    {
        m_State = "Co_Update";
    }

    IEnumerator Co_Update()
    { 
        for(int i = 0; i < m_PanelAni.Length; i++)
        {
            m_PanelAni[i].FadeIn(true);
        }
        yield return null;

        while(true)
        {
            if(m_BackButton.ButtonUp())
            {
                break;
            }
            yield return null;
        }
        for(int i = 0; i < m_PanelAni.Length; i++)
        {
            m_PanelAni[i].FadeOut(false);
        }
        // Waits on every panel animation, not just the first, before hiding the panel.
        while(PanelAni.IsPlaying(m_PanelAni))
        {
            yield return null;
        }
        gameObject.SetActive(false);
    }


}
