/*
 * Title screen that loads saved game state and options, then shows the touch prompt. On the first
 * press it loads GameScene in the background with activation held back. It then fades to black and
 * only afterwards lets the scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScene : FSM
{
    public TextMeshProUGUI m_Text;
    public string m_TouchToStart;
    public string m_Loading;

    ColorAnim m_Ca;

    private void Awake()
    {
        GameState.Load();
        Option.Load();
        m_Ca = m_Text.GetComponent<ColorAnim>();
        m_State = "Co_Update";
    }

    IEnumerator Co_Update()
    {
        m_Text.text = m_TouchToStart;
        yield return null;
        while (true)
        {
            // GetMouseButtonDown is true only on the frame the press begins, and Unity reports
            // touches as mouse presses by default.
            if (Input.GetMouseButtonDown(0))
                break;
            yield return null;
        }
        m_Text.text = m_Loading;
        SceneUtil.LoadSceneAsync("GameScene", LoadSceneMode.Single);
        // Activation is held off so the loaded scene does not take over until the black fade has
        // finished.
        SceneUtil.SetSceneActivation(false);
        while(SceneUtil.IsLoading())
        {
            yield return null;
        }
        Fade.FadeOut("BlackFade");
        yield return Fade.Wait();
        SceneUtil.SetSceneActivation(true);
    }
}
