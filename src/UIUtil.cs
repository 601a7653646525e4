/*
 * Hit-tests screen points against the UI under the first Canvas found, and turns touch or
 * left-mouse input into down, held and up checks against one GameObject. The canvas and its
 * GraphicRaycaster are cached on first use. Every raycast reuses one static PointerEventData and
 * one result list, so a list returned earlier is overwritten by the next raycast. On mobile each
 * touch is tested in turn; elsewhere the mouse acts as a single touch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class UIUtil {

    /// <summary>
    /// Created with a null EventSystem; only its position is set before each raycast.
    /// </summary>
    private static PointerEventData m_Ped = new PointerEventData(null);
    private static List<RaycastResult> m_RaycastList = new List<RaycastResult>();


    /// <summary>
    /// UI Canvas ---> GraphicRaycaster
    /// </summary>
    static Canvas m_Canvas;
    static GraphicRaycaster m_Gr;
    /// <summary>
    /// Taken from the cached canvas on first use, so that canvas needs a GraphicRaycaster.
    /// </summary>
    public static GraphicRaycaster GetGraphicRaycaster() {
        if (m_Gr == null) {
            m_Gr = GetCanvas().GetComponent<GraphicRaycaster>();
        }
        return m_Gr;
    }

    public static Canvas GetCanvas() {
        if (m_Canvas == null) {
            // With several canvases, this takes whichever one FindObjectOfType returns first.
            m_Canvas = GameObject.FindObjectOfType<Canvas>();
        }
        return m_Canvas;
    }

    public static Camera GetUICamera() {
        return GetCanvas().worldCamera;
    }


    /***************** Raycast ********************/
    public static bool Raycast(Vector3 screenPos, GameObject Obj, bool all = false) {
        // GraphicRaycaster orders hits front to back, so with all false only the topmost graphic
        // counts and a covered Obj gives false. With all true, any hit in the stack matches.
        Raycast(screenPos);
        for (int i = 0; i < m_RaycastList.Count; i++) {
            if (!all) {
                if (i > 0) break;
            }
            if (m_RaycastList[i].gameObject == Obj) {
                return true;
            }
        }
        return false;
    }

    public static List<RaycastResult> Raycast(Vector3 screenPos) {
        // The list is cleared because GraphicRaycaster.Raycast appends to it.
        m_Ped.position = screenPos;
        m_RaycastList.Clear();
        GetGraphicRaycaster().Raycast(m_Ped, m_RaycastList);
        return m_RaycastList;
    }

    /// <summary>
    /// Touch
    /// </summary>
    public static bool TouchStay(GameObject Obj, bool bAll = false) {
        Vector3 TouchPos;
        return TouchStay(Obj, out TouchPos, bAll);
    }
    /// <summary>
    /// Accepts touches in the Began, Moved or Stationary phase, so it is true from the press until
    /// the lift. The first touch that hits Obj wins, and its position is returned.
    /// </summary>
    public static bool TouchStay(GameObject Obj, out Vector3 TouchPos, bool bAll = false) {
        if (Application.isMobilePlatform) {
            for (int touchId = 0; touchId < Input.touchCount; touchId++) {
                if (Input.GetTouch(touchId).phase == TouchPhase.Began ||
                    Input.GetTouch(touchId).phase == TouchPhase.Stationary ||
                    Input.GetTouch(touchId).phase == TouchPhase.Moved) {

                    if (Raycast(Input.GetTouch(touchId).position, Obj, bAll)) {
                        TouchPos = Input.GetTouch(touchId).position;
                        return true;
                    }
                }
            }
        } else {
            if (Input.GetMouseButton(0)) {
                if (Raycast(Input.mousePosition, Obj, bAll)) {
                    TouchPos = Input.mousePosition;
                    return true;
                }
            }
        }
        // Zero is written whenever nothing hit, because the out parameter must be set on every
        // path.
        TouchPos = Vector3.zero;
        return false;
    }

    public static bool TouchDown(GameObject obj, bool all = false) {
        Vector3 t = Vector3.zero;
        return TouchDown(obj, out t, all);
    }
    public static bool TouchDown(GameObject Obj, out Vector3 TouchPos, bool all = false) {
        if (Application.isMobilePlatform) {
            for (int touchId = 0; touchId < Input.touchCount; touchId++) {
                // Began appears only on the frame a finger lands, matching GetMouseButtonDown on
                // desktop.
                if (Input.GetTouch(touchId).phase == TouchPhase.Began) {

                    if (Raycast(Input.GetTouch(touchId).position, Obj, all)) {
                        TouchPos = Input.GetTouch(touchId).position;
                        return true;
                    }
                }
            }
        } else {
            if (Input.GetMouseButtonDown(0)) {
                if (Raycast(Input.mousePosition, Obj, all)) {
                    TouchPos = Input.mousePosition;
                    return true;
                }
            }
        }
        TouchPos = Vector3.zero;
        return false;
    }

    public static bool TouchUp(GameObject obj, bool all = false) {
        Vector3 t = Vector3.zero;
        return TouchUp(obj, out t, all);
    }

    public static bool TouchUp(GameObject Obj, out Vector3 TouchPos, bool all = false) {
        if (Application.isMobilePlatform) {
            for (int touchId = 0; touchId < Input.touchCount; touchId++) {
                // Canceled also counts as a release, so a touch the system interrupts still
                // reports up over Obj.
                if (Input.GetTouch(touchId).phase == TouchPhase.Canceled ||
                    Input.GetTouch(touchId).phase == TouchPhase.Ended) {

                    if (Raycast(Input.GetTouch(touchId).position, Obj, all)) {
                        TouchPos = Input.GetTouch(touchId).position;
                        return true;
                    }
                }
            }
        } else {
            if (Input.GetMouseButtonUp(0)) {
                if (Raycast(Input.mousePosition, Obj, all)) {
                    TouchPos = Input.mousePosition;
                    return true;
                }
            }
        }
        TouchPos = Vector3.zero;
        return false;
    }
}
