/*
 * Zooms the main camera by moving it along its local z, using the scroll wheel on desktop or a
 * two-finger pinch on mobile, then calls LimitCamPos3D to correct its position. Awake sets m_State
 * to the name of one of the two coroutines below, chosen by platform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Zoom3D : FSM {

    public LimitCamPos3D m_Limit;

    public float m_Min;
    public float m_Max;

    public float m_Speed = 1.0f;

    private void Awake() {
        if (m_Limit == null) {
            m_Limit = GetComponent<LimitCamPos3D>();
        }
        
        if (Application.isMobilePlatform) {
            m_State = "UpdateMobile";
        } else {
            m_State = "UpdateWin";
        }
    }

    IEnumerator UpdateWin() {
        yield return null;
        while (true) {
            float delta = Input.GetAxis("Mouse ScrollWheel") * m_Speed;
            if (delta != 0) {
                UpdateZoom(delta);
            }
            yield return null;
        }
    }

    IEnumerator UpdateMobile() {
        yield return null;
        while(true) {
            var ts = InputUtil.GetTouchStay();
            // Follows the first two held touches by finger id until either one lifts. Each frame,
            // the change in their separation becomes the zoom step.
            if (ts.Length >= 2) {
                var t1 = ts[0];
                var t2 = ts[1];
                Debug.Log(t1.fingerId + "||" + t2.fingerId);
                yield return null;
                while (true) {
                    Touch ot1;
                    Touch ot2;
                    if (!InputUtil.GetTouchStay(out ot1, t1.fingerId) ||
                        !InputUtil.GetTouchStay(out ot2, t2.fingerId)
                        ) {
                        break;
                    }
                    Debug.Log(ot1.fingerId + "||" + ot2.fingerId);
                    // Separation is measured in the UI camera's world units, and spreading the
                    // fingers gives a positive delta.
                    Vector3 Look1 = CameraUtil.GetUICamera().ScreenToWorldPoint(t1.position) - CameraUtil.GetUICamera().ScreenToWorldPoint(t2.position);
                    Vector3 Look2 = CameraUtil.GetUICamera().ScreenToWorldPoint(ot1.position) - CameraUtil.GetUICamera().ScreenToWorldPoint(ot2.position);
                    float delta = (Look2.magnitude - Look1.magnitude);
                    // Saving this frame's positions keeps each delta to a single frame's change.
                    t1.position = ot1.position;
                    t2.position = ot2.position;
                    Debug.Log(Look1.magnitude + "||" + Look2.magnitude);
                    UpdateZoom(delta);
                    yield return null;
                }
            }
            yield return null;
        }
    }
    void UpdateZoom(float delta) {
        Transform cam = CameraUtil.GetMainCamera().transform;
        Vector3 pos = cam.localPosition;
        // m_Max is the lower bound, so it must be the more negative z. For example, m_Min -5 and
        // m_Max -20 keep z within -20 to -5.
        pos.z = Mathf.Clamp(pos.z + delta, m_Max, m_Min);
        cam.localPosition = pos;
        m_Limit.LimitCamPos();
    }
}
