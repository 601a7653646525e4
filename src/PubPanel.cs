/*
 * Opens with only the first sub panel active and every panel animation fading in, and starts the
 * dialog once the first animation ends. It then shows sub panels one after another until back is
 * pressed, and fades out before deactivating itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PubPanel : FSM {
    public GameObject[] m_SubPanel;
    public DialogText m_Dialog;
    public ZButton m_BackButton;
    public PanelAni[] m_PanelAni;
    private void Awake() {
        m_State = "Co_Update";
    }
    private IEnumerator Co_Update() {
        for(int i = 0; i < m_SubPanel.Length; ++i) {
            if(i == 0) {
                m_SubPanel[i].SetActive(true);
            } else {
                m_SubPanel[i].SetActive(false);
            }            
        }        
        // The dialog box stays hidden until the fade-in finishes.
        m_Dialog.transform.parent.gameObject.SetActive(false);
        //패널 등장 애니메이션
        for(int i = 0; i < m_PanelAni.Length; ++i) {
            m_PanelAni[i].FadeIn(true);
        }
        yield return null;
        m_SubPanel[0].GetComponent<PanelAni>().Stop();
        yield return m_PanelAni[0].Wait();
        m_Dialog.transform.parent.gameObject.SetActive(true);   //대화창 보이기
        m_Dialog.Play();                                        //대화 시작
        int subIdx = 0;
        bool quit = false;
        while (true) {            
            m_SubPanel[subIdx].SetActive(true);
            // The next sub panel appears only after the current one deactivates itself, and the
            // back button is only checked during this wait.
            while(m_SubPanel[subIdx].activeSelf) {
                if(m_BackButton.ButtonUp()) {        //뒤로 가기 누르면 종료
                    quit = true;
                    break;
                }
                //다른 UI 비활성화 되었으면 다음 서브 패널 활성화
                yield return null;
            }
            if (quit) break;
            ++subIdx;
            // The panels wrap around: with three sub panels, closing index 2 shows index 0 again.
            if (subIdx >= m_SubPanel.Length) {
                subIdx = 0;
            }
            yield return null;
        }        
        //패널 퇴장 애니메이션
        for (int i = 0; i < m_PanelAni.Length; ++i) {
            m_PanelAni[i].FadeOut(false);
        }
        
        yield return m_PanelAni[0].Wait();
        gameObject.SetActive(false);
    }    
}
