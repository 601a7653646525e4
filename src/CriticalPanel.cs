/*
 * Shows a random sprite from m_Sprite each time the Player's m_CriEvent fires, then fades it out
 * over m_Duration seconds and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CriticalPanel : MonoBehaviour {
    public Sprite[] m_Sprite;
    public Image m_Image;
    public float m_Duration;
    float m_Time;

    void Awake() {
        if (m_Image == null) {
            m_Image = GetComponent<Image>();
        }
        Player p = GameObject.FindWithTag("Player").GetComponent<Player>();
        p.m_CriEvent.AddListener(OnCri);
    }

    void OnCri() {
        m_Image.enabled = true;
        m_Image.SetAlpha(1.0f);
        m_Image.sprite = m_Sprite[Random.Range(0, m_Sprite.Length)];
        // m_Time counts down from 1 to 0 and is also the alpha. For example, m_Duration 0.5 drains
        // it in half a second.
        m_Time = 1.0f;
    }

    void Update() {
        if (m_Image.enabled) {
            m_Time -= Time.deltaTime / m_Duration;
            m_Image.SetAlpha(m_Time);

            if (m_Time <= 0.0f) {
                m_Image.enabled = false;
            }
        }
    }
}
