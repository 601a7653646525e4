/*
 * Writes "Version" followed by the application version into the sibling Text each time the object
 * is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionText : MonoBehaviour {

    private Text m_Text;

    void OnEnable() {

        m_Text = GetComponent<Text>();
        m_Text.text = string.Format("Version {0}", Application.version);
    }
}
