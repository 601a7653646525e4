/*
 * Shows one potion's name, description, icon, diamond cost and bundle sizes from m_Data, then
 * checks its buttons every frame. m_Data must be set before the panel is enabled, as PotionSystem
 * does. Pressing back or buying with diamonds ends the loop and hides the panel one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PotionPanel : FSM {
    public PotionData m_Data;

    //컴포넌트
    public TextMeshProUGUI m_PotionNameText;
    public TextMeshProUGUI m_Desc;
    public Image m_PotionIcon;
    public TextMeshProUGUI m_DiaCostText;
    public TextMeshProUGUI m_DiaNumText;
    public TextMeshProUGUI m_AdNumText;
      
    //문자열 포맷    
    public string m_DiaNumFormat;
    public string m_AdNumFormat;

    //정보
    public int m_DiaNum;
    public int m_AdNum;
    public ZButton m_DiaButton;
    public ZButton m_AdButton;
    public ZButton m_BackButton;
    
    private void Awake() {
        m_State = "Co_Update";
    }
    private IEnumerator Co_Update() {
        //데이터 -> UI
        m_PotionNameText.text = m_Data.m_PotionName;
        m_Desc.text = m_Data.m_Desc;
        m_PotionIcon.sprite = m_Data.m_Icon;
        //구매 및 광고
        m_DiaCostText.text = m_Data.m_DiaCost.ToString();
        m_DiaNumText.text = string.Format(m_DiaNumFormat, m_DiaNum);
        m_AdNumText.text = string.Format(m_AdNumFormat, m_AdNum);
        yield return null;
        //입력        
        while (true) {
            if (m_BackButton.ButtonUp()) {            //뒤로 가기            
                break;
            } else if (m_DiaButton.ButtonUp() && GameState.GetInt("Dia", 0) >= m_Data.m_DiaCost) {      //다이아 구매                
                GameState.AddInt("Dia", -m_Data.m_DiaCost); 
                GameState.AddInt(m_Data.name, m_DiaNum);
                break;
            } else if (m_AdButton.ButtonUp()) {       //광고 보고 구매
                // The loop does not wait for the ad; only the reward callback adds m_AdNum and
                // hides the panel.
                AdMob.GetInst().ShowRewardAd(() => {
                    GameState.AddInt(m_Data.name, m_AdNum);
                    gameObject.SetActive(false);
                }, null);
            }
            yield return null;
        }                 
        yield return null;          
        gameObject.SetActive(false);
    }
}
