/*
 * Runs the menu panel: a cooldown reward paid after an ad, a daily check-in, volume options and
 * quit. Both timers are stored in GameState as binary strings and held as DateTimes meaning
 * "available after"; blinds and countdown refresh every frame. Back leaves the loop, waits one
 * frame and disables the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MenuPanel : FSM {

    public int m_RewardMinute;
    public int m_RewardDia;
    public int m_CheckDia;

    public ZButton m_BackButton;
    public ZButton m_RewardButton;
    public ZButton m_CheckButton;
    public ZButton m_OptionButton;
    public ZButton m_QuitButton;

    public GameObject m_RewardBlind;

    public TextMeshProUGUI m_RewardTimeText;
    public TextMeshProUGUI m_RewardText;

    public GameObject m_CheckBlind;

    public GameObject m_MainPanel;
    public GameObject m_OptionPanel;

    public Slider m_BgmSlider;
    public Slider m_SeSlider;

    public ZButton m_OptionOk;
    public ZButton m_OptionCancel;

    public TextMeshProUGUI m_RewardDiaText;
    public TextMeshProUGUI m_CheckDiaText;

    System.DateTime m_RewardTime;
    System.DateTime m_CheckTime;

    private void Awake() {
        m_RewardDiaText.text = m_RewardDia.ToString();
        m_CheckDiaText.text = m_CheckDia.ToString();

        m_RewardTime = TimeUtil.BinaryToTime(GameState.GetString("RewardTime", string.Empty));
        m_CheckTime = TimeUtil.BinaryToTime(GameState.GetString("CheckTime", string.Empty));

        m_State = "Co_Update";

        // Sliders apply volume as they move; UpdateSlider's assignments also pass through these
        // listeners.
        m_BgmSlider.onValueChanged.AddListener(OnBgm);
        m_SeSlider.onValueChanged.AddListener(OnSe);
    }

    IEnumerator Co_Update() {
        UpdateRewardButton();
        UpdateCheckButton();
        yield return null;

        while (true) {

            if (m_BackButton.ButtonUp()) {
                break;
            }

            if (m_RewardButton.ButtonUp()) {
                if (CheckReward()) {
                    AdMob.GetInst().ShowRewardAd(() => {
                        // The next time and the diamonds are set only in the ad callback. The
                        // extra second makes the countdown open at the full minute count, e.g.
                        // 30:00 for 30 minutes.
                        m_RewardTime = System.DateTime.Now.AddMinutes(m_RewardMinute).AddSeconds(1);

                        GameState.SetString("RewardTime", TimeUtil.TimeToBinary(m_RewardTime));

                        GameState.AddInt("Dia", m_RewardDia);
                    }, null);
                    
                }
            }

            if (m_CheckButton.ButtonUp()) {
                if (CheckCheck()) {
                    // One day ahead minus the current time of day gives the next local midnight:
                    // at 15:20:10.5 it yields tomorrow 00:00:00.0.
                    m_CheckTime = System.DateTime.Now + new System.TimeSpan(1, -System.DateTime.Now.Hour, -System.DateTime.Now.Minute, -System.DateTime.Now.Second, -System.DateTime.Now.Millisecond);

                    GameState.SetString("CheckTime", TimeUtil.TimeToBinary(m_CheckTime));

                    GameState.AddInt("Dia", m_CheckDia);
                }
            }

            if (m_OptionButton.ButtonUp()) {
                // The menu loop pauses while the options panel is open.
                yield return UpdateOption();
            }

            if (m_QuitButton.ButtonUp()) {
                Application.Quit();
            }


            UpdateRewardButton();
            UpdateCheckButton();
            yield return null;
		}

        yield return null;
        gameObject.SetActive(false);
    }

    public bool CheckReward() {
        // Available once the stored time has passed; an empty saved time reads as the earliest
        // date.
        if ((m_RewardTime- System.DateTime.Now).TotalMinutes < 0d) {
            return true;
        }

        return false;
    }


    public bool CheckCheck() {
        // Available only once the stored midnight has strictly passed.
        if ((m_CheckTime - System.DateTime.Now).Ticks < 0) {
            return true;
        }

        return false;
    }

    void UpdateRewardButton() {
        if (CheckReward()) {
            m_RewardBlind.SetActive(false);
            m_RewardText.enabled = true;
            m_RewardTimeText.enabled = false;
        }
        else {
			// While locked, the blind covers the button and the countdown replaces the reward
			// text.
			m_RewardText.enabled = false;
            m_RewardTimeText.enabled = true;
            m_RewardBlind.SetActive(true);
            var span = m_RewardTime - System.DateTime.Now;
            // Only the Minutes and Seconds parts are shown, so the text fits spans under an hour:
            // 12 min 5 s reads 12:05.
            m_RewardTimeText.text = string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds);
        }
    }

    void UpdateCheckButton() {
        if (CheckCheck()) {
            m_CheckBlind.SetActive(false);
        }
        else {
            m_CheckBlind.SetActive(true);
        }
    }

    IEnumerator UpdateOption() {
        UpdateSlider();
        m_OptionPanel.SetActive(true);
        m_MainPanel.SetActive(false);
        yield return null;

        while (true) {
            // Cancel calls Option.Load and OK calls Option.Save; either way the main panel returns
            // one frame later.
            if (m_OptionCancel.ButtonUp()) {
                Option.Load();
                break;
            }

            if (m_OptionOk.ButtonUp()) {
                Option.Save();
                break;
            }
            yield return null;
        }

        yield return null;
        m_MainPanel.SetActive(true);
        m_OptionPanel.SetActive(false);
    }

    void UpdateSlider() {
        m_SeSlider.value = Sound.GetVolume(STYPE.Se);
        m_BgmSlider.value = Sound.GetVolume(STYPE.Bgm);
    }

    void OnBgm(float value) {
        Sound.SetVolume(STYPE.Bgm, value);
    }

    void OnSe(float value) {
        Sound.SetVolume(STYPE.Se, value);
    }
}
