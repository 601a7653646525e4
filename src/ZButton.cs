/*
 * A button registered by name through ObjDic. It answers down, held and up queries from touch or
 * mouse over its image, or from a keyboard key. Each frame, Update swaps the button image between
 * its idle and pushed sprite and tint, based on the held state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ZButton : ObjDic<ZButton> {

    public KeyCode m_KeyCode;
    public Image m_TouchImage;

    public Image m_ButtonImage;
    public bool m_ColorChange = true;
    public Sprite m_IdleImage;
    public Color m_IdleColor = Color.white;
    public Sprite m_PushImage;
    public Color m_PushColor = new Color(0.75f, 0.75f, 0.75f, 1.0f);

    public virtual void Awake() {
        if (m_TouchImage == null) {
            m_TouchImage = GetComponent<Image>();
        }
        // Both images default to this object's Image, so one graphic can be both the hit area and
        // the visual.
        if (m_ButtonImage == null) {
            m_ButtonImage = GetComponent<Image>();
        }
    }

    /// <summary>
    /// A null sprite leaves the current sprite in place. With m_ColorChange set, the tint is
    /// rewritten every frame.
    /// </summary>
    public virtual void Update() {
        if (m_ButtonImage != null) {
            if (ButtonStay()) {
                if (m_PushImage != null) {
                    if (m_ButtonImage.sprite != m_PushImage) {
                        m_ButtonImage.sprite = m_PushImage;
                    }
                }
                if (m_ColorChange) {
                    m_ButtonImage.color = m_PushColor;
                }
            } else {
                if (m_IdleImage != null) {
                    if (m_ButtonImage.sprite != m_IdleImage) {
                        m_ButtonImage.sprite = m_IdleImage;
                    }
                }
                if (m_ColorChange) {
                    m_ButtonImage.color = m_IdleColor;
                }
            }
        }
    }


    public static bool ButtonDown(string ButtonName) {
        ZButton v = ZButton.GetObj(ButtonName);
        if (v != null) {
            return v.ButtonDown();
        }
        return false;
    }

    public static bool ButtonStay(string ButtonName) {
        ZButton v = ZButton.GetObj(ButtonName);
        if (v != null) {
            return v.ButtonStay();
        }
        return false;
    }

    public static bool ButtonUp(string ButtonName) {
        ZButton v = ZButton.GetObj(ButtonName);
        if (v != null) {
            return v.ButtonUp();
        }
        return false;
    }

    public bool ButtonDown() {
        // An inactive object or disabled component reports no input. activeSelf ignores the state
        // of parent objects.
        if (!gameObject.activeSelf || !enabled) return false;
        // The key counts only while the image is the topmost UI hit at its own screen position, so
        // a covered button ignores its key.
        return UIUtil.TouchDown(m_TouchImage.gameObject)
            || (Input.GetKeyDown(m_KeyCode) && SelfRaycast());
    }
    public bool ButtonStay() {
        if (!gameObject.activeSelf || !enabled) return false;
        return UIUtil.TouchStay(m_TouchImage.gameObject)
            || (Input.GetKey(m_KeyCode) && SelfRaycast());
    }
    public bool ButtonUp() {
        if (!gameObject.activeSelf || !enabled) return false;
        return UIUtil.TouchUp(m_TouchImage.gameObject)
            || (Input.GetKeyUp(m_KeyCode) && SelfRaycast());
    }

    bool SelfRaycast() {
        // Projects the touch image's world position through the UI camera and checks that the
        // image is the top hit there.
        return UIUtil.Raycast(UIUtil.GetUICamera().WorldToScreenPoint(m_TouchImage.transform.position), m_TouchImage.gameObject);
    }

}
