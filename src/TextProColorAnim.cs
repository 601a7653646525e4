/*
 * Sends the color from the ColorAnim base to a TextMeshPro text, using the TMP_Text on this object
 * when none is assigned.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextProColorAnim : ColorAnim {

    public TMP_Text m_Text;

    public void Awake() {
        if (m_Text == null) {
            m_Text = GetComponent<TMP_Text>();
        }
    }

    public override void UpdateColor(Color c) {
        m_Text.color = c;
    }
}
