/*
 * Drives the main scene as an FSM coroutine: after two frames it starts m_Bgm unless that is
 * already the current BGM, fades in, then polls five buttons each frame. Each panel call is
 * awaited, so no other button is read until that panel's coroutine finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GameScene : FSM {

    public AudioClip m_Bgm;

	void Awake() {
        m_State = "Co_Update";
    }

    IEnumerator Co_Update() {
        yield return null;
        yield return null;

        if (Sound.GetCurrentClip(STYPE.Bgm) != m_Bgm) {
            Sound.PlayBgm(m_Bgm);
        }

        Fade.FadeIn("BlackFade");
        yield return Fade.Wait();


        // The loop has no exit, so this coroutine runs for as long as the scene object does.
        while (true) {
            if (ZButton.ButtonUp("SmithButton")) {
                yield return PanelUtil.UpdatePanel("SmithPanel");
            }
            
            if (ZButton.ButtonUp("ChurchButton")) {
                yield return PanelUtil.UpdatePanel("ChurchPanel");
            }
            
            if (ZButton.ButtonUp("PubButton")) {
                yield return PanelUtil.UpdatePanel("PubPanel");
            }
            
            if (ZButton.ButtonUp("AchieveButton")) {
                yield return PanelUtil.UpdatePanel("AchievePanel");
            }
            
            if(ZButton.ButtonUp("MenuButton")) {
                yield return PanelUtil.UpdatePanel("MenuPanel");
            }

            yield return null;
		}

	}
}
