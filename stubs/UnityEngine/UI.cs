// Stand-in for the Unity engine: UnityEvent, the UI (canvas, graphics, raycaster, buttons, sliders,
// toggles, layout), the event system's data and TextMeshPro's texts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object m_Target;
        public string m_MethodName;
    }

    // Persistent calls are the inspector's wiring and are copied with the object; runtime listeners are not.
    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] protected List<Delegate> m_Listeners = new List<Delegate>();

        public void AddPersistentListener(Delegate call)
        {
            m_PersistentCalls.Add(new PersistentCall { m_Target = (Object)call.Target, m_MethodName = call.Method.Name });
        }
        public void RemoveAllListeners() { m_Listeners.Clear(); }

        protected void InvokeAll(params object[] args)
        {
            foreach (var p in m_PersistentCalls.ToArray())
            {
                if (p.m_Target == null) continue;
                MethodInfo m = p.m_Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == p.m_MethodName && x.GetParameters().Length <= args.Length);
                try { m?.Invoke(p.m_Target, args.Take(m.GetParameters().Length).ToArray()); }
                catch (TargetInvocationException e) { Host.Report(e.InnerException); }
            }
            foreach (var d in m_Listeners.ToArray()) d.DynamicInvoke(args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Listeners.Add(call); }
        public void Invoke() { InvokeAll(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
        public void Invoke(T0 arg0) { InvokeAll(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped here. Unity's event data keeps it and reads the
        /// current input module and selection from it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public int depth;
        public Vector2 screenPosition;
    }

    public class EventSystem : MonoBehaviour
    {
    }

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void Start() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    /// <summary>
    /// Lacks ScreenSpaceOverlay, which Unity's RenderMode also has. It also lives in the UI
    /// namespace instead of UnityEngine.
    /// </summary>
    public enum RenderMode { ScreenSpaceCamera, WorldSpace }
}

namespace UnityEngine
{
    // A screen-space canvas: the engine sizes and places it to cover the screen in front of its camera.
    public class Canvas : Behaviour
    {
        public UI.RenderMode renderMode = UI.RenderMode.ScreenSpaceCamera;
        public Camera worldCamera;
        public float planeDistance = 10;
        public int sortingOrder;

        internal void Layout()
        {
            var rt = transform as RectTransform;
            if (rt != null) rt.sizeDelta = new Vector2(Screen.width, Screen.height);
            if (renderMode == UI.RenderMode.ScreenSpaceCamera && worldCamera != null && worldCamera.orthographic)
            {
                transform.position = worldCamera.transform.position + worldCamera.transform.forward * planeDistance;
                transform.rotation = worldCamera.transform.rotation;
                float s = worldCamera.orthographicSize * 2 / Screen.height;
                transform.localScale = new Vector3(s, s, s);
            }
            else if (renderMode != UI.RenderMode.WorldSpace)
            {
                // A camera-space canvas reaches here with a perspective camera or with no camera,
                // and is laid out in screen pixels. Unity places it at planeDistance in front of a
                // perspective camera and treats it as overlay only when no camera is set.
                transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                transform.localScale = Vector3.one;
            }
        }
        internal override void EngineUpdate() { Layout(); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] internal Color m_Color = Color.white;
        public Material material;
        public bool raycastTarget = true;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        /// <summary>
        /// Without a material, this makes and keeps a new shaderless one. Unity's Graphic falls
        /// back to its default UI material and leaves the field empty.
        /// </summary>
        public Material materialForRendering => material ?? (material = new Material((Shader)null));
        public Canvas canvas => transform.GetComponentInParent<Canvas>();
        public RectTransform rectTransform => transform as RectTransform;

        // The rect on the screen, through the canvas's camera.
        public Rect ScreenRect()
        {
            var rt = rectTransform;
            Canvas c = canvas;
            if (c != null) c.Layout();
            var corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            Camera cam = c != null && c.renderMode == RenderMode.ScreenSpaceCamera ? c.worldCamera : null;
            Vector3 a = cam != null ? cam.WorldToScreenPoint(corners[0]) : corners[0];
            Vector3 b = cam != null ? cam.WorldToScreenPoint(corners[2]) : corners[2];
            return new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Filled }
        public Sprite sprite;
        public Type type;
        [SerializeField] float m_FillAmount = 1;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Text : MaskableGraphic
    {
        public string text = string.Empty;
    }

    public class Outline : MonoBehaviour
    {
        public Color effectColor = Color.black;
    }

    // Gives the active, enabled raycast-target graphics of its canvas under a screen point, topmost first.
    public class GraphicRaycaster : Behaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            // As Unity's raycaster, nothing is hit at a point outside the camera's view.
            if (!new Rect(0, 0, Screen.width, Screen.height).Contains(eventData.position)) return;
            var all = GetComponentsInChildren<Graphic>();
            for (int i = all.Length - 1; i >= 0; i--)
            {
                Graphic g = all[i];
                if (!g.enabled || !g.raycastTarget || g.rectTransform == null) continue;
                // The test uses the axis-aligned box between two opposite corners, so a rotated
                // graphic is hit anywhere in that box. Unity tests the rotated rectangle itself.
                if (g.ScreenRect().Contains(eventData.position))
                    resultAppendList.Add(new RaycastResult { gameObject = g.gameObject, depth = i, screenPosition = eventData.position });
            }
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public bool IsInteractable() => interactable && isActiveAndEnabled;
        internal virtual void Press(Vector2 screen) { }
        internal virtual void Click() { }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// Invokes onClick with no check. Unity's button does nothing when it is inactive or not
        /// interactable.
        /// </summary>
        internal override void Click() { onClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;
        [SerializeField] bool m_IsOn = true;
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                // Shows or hides the check mark by enabling it. Unity's toggle keeps it enabled
                // and fades its alpha instead.
                if (graphic != null) graphic.enabled = value;
                onValueChanged.Invoke(value);
            }
        }
        internal override void Click() { isOn = !isOn; }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        public bool wholeNumbers;
        [SerializeField] float m_Value;
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
        // A press sets the value from the pointer's place along the slider, left to right.
        internal override void Press(Vector2 screen)
        {
            Rect r = GetComponent<Graphic>().ScreenRect();
            value = Mathf.Lerp(minValue, maxValue, (screen.x - r.xMin) / r.width);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        // 0 at the content's left edge against the viewport's, 1 at its right edge.
        public float horizontalNormalizedPosition
        {
            get
            {
                var view = viewport != null ? viewport : transform as RectTransform;
                float hidden = content.sizeDelta.x - view.rect.width;
                return hidden <= 0 ? 0 : Mathf.Clamp01((view.rect.xMin - (content.anchoredPosition.x - content.sizeDelta.x * content.pivot.x)) / hidden);
            }
            set
            {
                var view = viewport != null ? viewport : transform as RectTransform;
                float hidden = Mathf.Max(0, content.sizeDelta.x - view.rect.width);
                var p = content.anchoredPosition;
                p.x = view.rect.xMin - value * hidden + content.sizeDelta.x * content.pivot.x;
                content.anchoredPosition = p;
            }
        }
    }

    public class LayoutGroup : UIBehaviour { }

    // Lays its active children out in cells from the top left, row by row (or in constrained rows).
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public Constraint constraint;
        public int constraintCount = 1;

        public void SetLayout()
        {
            var rt = transform as RectTransform;
            var children = new List<RectTransform>();
            // Only activeSelf filters children here. Unity's grid also skips children whose
            // LayoutElement asks to ignore layout, and applies padding, alignment and start
            // corner, none of which exist here.
            foreach (Transform c in transform) if (c.gameObject.activeSelf && c is RectTransform r) children.Add(r);
            int n = children.Count;
            if (n == 0) return;
            int cols;
            if (constraint == Constraint.FixedColumnCount) cols = Mathf.Max(1, constraintCount);
            else if (constraint == Constraint.FixedRowCount) cols = Mathf.CeilToInt(n / (float)Mathf.Max(1, constraintCount));
            else cols = Mathf.Max(1, Mathf.FloorToInt((rt.rect.width + spacing.x) / (cellSize.x + spacing.x)));
            for (int i = 0; i < n; i++)
            {
                int col = i % cols, row = i / cols;
                children[i].sizeDelta = cellSize;
                children[i].anchoredPosition = new Vector2(
                    rt.rect.xMin + cellSize.x / 2 + col * (cellSize.x + spacing.x),
                    rt.rect.yMax - cellSize.y / 2 - row * (cellSize.y + spacing.y));
            }
        }
        internal override void EngineUpdate() { SetLayout(); }
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;

    public class TMP_Text : MaskableGraphic
    {
        [SerializeField] string m_Text = string.Empty;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public float alpha { get { return color.a; } set { var c = color; c.a = value; color = c; } }
    }

    public class TextMeshProUGUI : TMP_Text { }

    // A world-space text.
    public class TextMeshPro : TMP_Text { }
}
