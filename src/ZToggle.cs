/*
 * Tints the toggle's own Image white when on and mid grey when off, on every value change and once
 * at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZToggle : Toggle {

    Image m_Image;

    protected override void Awake() {
        m_Image = GetComponent<Image>();
        onValueChanged.AddListener(OnChange);
    }

    protected override void Start() {
        base.Start();
        OnChange(isOn);
    }

    public void OnChange(bool value) {
        m_Image.color = value ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1.0f);
    }
}
