// Stand-in for the Unity engine: the host that Unity's player would be. It keeps the objects, builds
// scenes, steps frames in Unity's order (Start, FixedUpdate, Update, coroutines, LateUpdate,
// destroys, scene loads) and takes the input that app/ and the tests give it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        static List<GameObject> m_All = new List<GameObject>();
        static List<GameObject> m_Built = new List<GameObject>();
        static int m_Building;
        static readonly Dictionary<string, Action> m_Scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, float>> m_DestroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> m_Methods = new Dictionary<(Type, string), MethodInfo>();
        static string m_PendingScene;
        static AsyncOperation m_PendingAsync;
        static Selectable m_Pressed;
        static bool m_FirstFrame = true;

        public static long Frame { get; private set; }
        public static string ActiveSceneName { get; private set; } = string.Empty;
        public static bool QuitRequested { get; internal set; }
        // Every exception a message or coroutine of the game threw, as Unity would log it.
        public static readonly List<Exception> Errors = new List<Exception>();

        // Destroys the scene and forgets scenes, input and clock, for a fresh start in the same
        // process; what was kept with DontDestroyOnLoad stays, as it would across a scene load.
        public static void Reset()
        {
            foreach (var go in m_All.ToArray())
                if (!go.m_Destroyed && !go.transform.root.gameObject.m_DontDestroy)
                {
                    if (go.m_Live && go.m_Transform.m_Parent == null) DestroyNow(go);
                    else if (!go.m_Live) MarkDestroyed(go);
                }
            m_Built.Clear(); m_DestroyQueue.Clear(); m_Scenes.Clear(); Errors.Clear();
            m_Building = 0; m_PendingScene = null; m_PendingAsync = null; m_Pressed = null; m_FirstFrame = true;
            Frame = 0; ActiveSceneName = string.Empty; QuitRequested = false;
            Time.Reset(); Input.Reset(); Screen.Reset(); Application.Reset(); Physics2D.gravity = new Vector2(0, -9.81f);
        }

        public static void RegisterScene(string name, Action build) { m_Scenes[name] = build; }

        // Builds objects as a scene holds them: nothing is awoken until the build returns.
        public static void Build(Action build)
        {
            m_Building++;
            try { build(); }
            finally { m_Building--; }
            if (m_Building > 0) return;
            var built = m_Built.ToArray();
            m_Built.Clear();
            foreach (var go in built) if (!go.m_IsPrefab && !go.m_Destroyed) go.m_Live = true;
            // As when Unity loads a scene, screen-space canvases are laid out before any Awake or Start.
            foreach (var go in built) if (go.m_Live) go.GetComponent<Canvas>()?.Layout();
            foreach (var go in built)
                if (go.m_Live && go.m_Transform.m_Parent == null && go.activeInHierarchy) Activate(go);
        }

        // Keeps a built object out of the scene, as a prefab asset that Instantiate copies.
        public static GameObject MakePrefab(GameObject go)
        {
            go.m_IsPrefab = true; go.m_Live = false;
            foreach (Transform c in go.transform) MakePrefab(c.gameObject);
            return go;
        }

        public static void LoadScene(string name)
        {
            foreach (var go in m_All.ToArray())
                if (go.m_Live && go.m_Transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
            ActiveSceneName = name;
            if (m_Scenes.TryGetValue(name, out Action build)) Build(build);
            else Debug.LogError("Scene '" + name + "' is not registered");
        }

        internal static void RequestLoad(string name) { m_PendingScene = name; }
        internal static AsyncOperation RequestLoadAsync(string name)
        {
            m_PendingAsync = new AsyncOperation { m_Scene = name };
            return m_PendingAsync;
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) StepOne();
        }
        public static void Wait(float seconds) => Step(Mathf.Max(1, Mathf.RoundToInt(seconds / Time.m_FixedStep)));

        static void StepOne()
        {
            Frame++;
            if (m_FirstFrame) m_FirstFrame = false; else Time.Advance();
            Input.NextFrame();
            HandlePointer();
            foreach (var mb in Behaviours())
                if (!mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    if (Send(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, null);
                }
            int fixedSteps = Time.FixedStepsDue();
            for (int i = 0; i < fixedSteps; i++)
                foreach (var mb in Behaviours()) if (mb.isActiveAndEnabled && mb.m_Started) Send(mb, "FixedUpdate");
            foreach (var mb in Behaviours()) if (mb.isActiveAndEnabled && mb.m_Started) Send(mb, "Update");
            foreach (var c in Components().ToArray())
                if (!c.m_Destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) c.EngineUpdate();
            foreach (var mb in Behaviours())
                foreach (var co in mb.m_Coroutines.ToArray()) Tick(co);
            foreach (var mb in Behaviours()) if (mb.isActiveAndEnabled && mb.m_Started) Send(mb, "LateUpdate");
            foreach (var d in m_DestroyQueue.ToArray())
                if (d.Value <= Time.time)
                {
                    m_DestroyQueue.Remove(d);
                    DestroyNow(d.Key);
                }
            if (m_PendingScene != null)
            {
                string s = m_PendingScene; m_PendingScene = null;
                LoadScene(s);
            }
            if (m_PendingAsync != null)
            {
                var op = m_PendingAsync;
                // The load reaches 0.9 and, when activation is allowed, finishes inside the same
                // Step that first sees the request. Unity spreads an async load over later frames
                // before isDone turns true.
                op.m_Progress = 0.9f;
                if (op.allowSceneActivation)
                {
                    m_PendingAsync = null;
                    LoadScene(op.m_Scene);
                    op.m_Progress = 1f;
                    op.isDone = true;
                }
            }
        }

        // Presses, releases and OnMouseDown, as Unity's input and event system deliver them.
        static void HandlePointer()
        {
            if (Input.GetMouseButtonDown(0))
            {
                m_Pressed = ButtonUnder(Input.mousePosition);
                if (m_Pressed != null && m_Pressed.IsInteractable()) m_Pressed.Press(Input.mousePosition);
                Camera cam = Camera.main;
                if (cam != null)
                {
                    Vector3 p = cam.ScreenToWorldPoint(Input.mousePosition);
                    Collider2D hit = null;
                    // A Collider2D takes the click when the point lies inside its axis-aligned
                    // bounds, and where several overlap the one with the lowest z wins. Unity
                    // casts against the collider's own shape, so a rotated or round collider can
                    // take clicks near its corners here that Unity would not give it.
                    foreach (var col in Object.FindObjectsOfType<Collider2D>())
                    {
                        if (!col.enabled) continue;
                        Bounds b = col.bounds;
                        if (p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y)
                            if (hit == null || col.transform.position.z <= hit.transform.position.z) hit = col;
                    }
                    if (hit != null)
                        foreach (var mb in hit.GetComponents<MonoBehaviour>()) if (mb.isActiveAndEnabled) Send(mb, "OnMouseDown");
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                Selectable s = ButtonUnder(Input.mousePosition);
                if (s != null && s == m_Pressed && s.IsInteractable()) s.Click();
                m_Pressed = null;
            }
        }

        public static List<RaycastResult> RaycastUI(Vector2 screen)
        {
            var results = new List<RaycastResult>();
            var ped = new PointerEventData(null) { position = screen };
            foreach (var gr in Object.FindObjectsOfType<GraphicRaycaster>().OrderByDescending(g => g.GetComponent<Canvas>()?.sortingOrder ?? 0))
            {
                gr.Raycast(ped, results);
                if (results.Count > 0) break;
            }
            return results;
        }

        static Selectable ButtonUnder(Vector2 screen)
        {
            var hits = RaycastUI(screen);
            if (hits.Count == 0) return null;
            return hits[0].gameObject.GetComponentInParent<Selectable>();
        }

        // The screen point at the centre of an object: UI through its canvas, the rest through the main camera.
        public static Vector2 ScreenCentre(GameObject go)
        {
            Graphic g = go.GetComponent<Graphic>();
            if (g != null && g.canvas != null) return g.ScreenRect().center;
            Collider2D col = go.GetComponent<Collider2D>();
            Renderer r = go.GetComponent<Renderer>();
            Vector3 world = col != null ? col.bounds.center : r != null ? r.bounds.center : go.transform.position;
            return Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(world) : (Vector2)world;
        }

        public static void Quit()
        {
            foreach (var mb in Behaviours()) if (mb.isActiveAndEnabled) Send(mb, "OnApplicationQuit");
            QuitRequested = true;
        }

        public static void Pause(bool pause)
        {
            foreach (var mb in Behaviours()) if (mb.isActiveAndEnabled) Send(mb, "OnApplicationPause", pause);
        }

        public static IEnumerable<GameObject> AllObjects(bool includeInactive) =>
            m_All.Where(g => g.m_Live && !g.m_Destroyed && (includeInactive || g.activeInHierarchy)).ToArray();

        public static GameObject FindByName(string name, bool includeInactive = false) =>
            AllObjects(includeInactive).FirstOrDefault(g => g.name == name);

        internal static IEnumerable<Object> LiveObjects(Type type, bool includeInactive)
        {
            foreach (var go in AllObjects(includeInactive))
            {
                if (type == typeof(GameObject)) { yield return go; continue; }
                foreach (var c in go.m_Components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
            }
        }

        internal static GameObject[] Roots() =>
            AllObjects(true).Where(g => g.m_Transform.m_Parent == null && !g.m_DontDestroy).ToArray();

        static MonoBehaviour[] Behaviours() => LiveObjects(typeof(MonoBehaviour), true).Cast<MonoBehaviour>().ToArray();
        static IEnumerable<Component> Components() => LiveObjects(typeof(Component), false).Cast<Component>();

        internal static void Register(GameObject go)
        {
            m_All.Add(go);
            if (m_Building > 0) m_Built.Add(go);
            else go.m_Live = true;
        }

        internal static void Adopt(GameObject root)
        {
            var all = root.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
            bool parentLive = root.m_Transform.m_Parent == null || root.m_Transform.m_Parent.gameObject.m_Live;
            if (m_Building > 0 || !parentLive)
            {
                if (root.m_Transform.m_Parent != null && root.m_Transform.m_Parent.gameObject.m_IsPrefab) MakePrefab(root);
                return;
            }
            foreach (var go in all) { go.m_Live = true; m_Built.Remove(go); }
            if (root.activeInHierarchy) Activate(root);
        }

        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.m_Live && m_Building == 0 && c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !b.gameObject.m_Live || m_Building > 0 || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(mb);
            else if (mb.m_OnEnabled) { mb.m_OnEnabled = false; Send(mb, "OnDisable"); }
        }

        internal static void OnHierarchyActiveChanged(GameObject go, bool active)
        {
            if (!go.m_Live || m_Building > 0) return;
            if (active) Activate(go); else Deactivate(go);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.m_OnEnabled && mb.gameObject.activeInHierarchy && !mb.m_Destroyed)
            {
                mb.m_OnEnabled = true;
                Send(mb, "OnEnable");
            }
        }

        static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy || go.m_Destroyed) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && go.activeInHierarchy) Wake(mb);
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_OnEnabled) { mb.m_OnEnabled = false; Send(mb, "OnDisable"); }
                    mb.StopAllCoroutines();
                }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            if (obj is GameObject go && !go.m_Live || obj is Component c && !c.gameObject.m_Live) { DestroyNow(obj); return; }
            m_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.m_Live && go.activeInHierarchy) Deactivate(go);
                foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                    if (mb.m_Awoken) Send(mb, "OnDestroy");
                go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_OnEnabled) { mb.m_OnEnabled = false; Send(mb, "OnDisable"); }
                    mb.StopAllCoroutines();
                    if (mb.m_Awoken) Send(mb, "OnDestroy");
                }
                c.gameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else obj.m_Destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.m_Transform) MarkDestroyed(child.gameObject);
            foreach (var c in go.m_Components)
            {
                c.m_Destroyed = true;
                if (c is MonoBehaviour mb) mb.m_Coroutines.Clear();
            }
            go.m_Destroyed = true;
            m_All.Remove(go);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (m_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
                if (m != null) break;
            }
            return m_Methods[(type, name)] = m;
        }

        internal static object Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            var ps = m.GetParameters();
            var call = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) call[i] = i < args.Length ? args[i] : (ps[i].HasDefaultValue ? ps[i].DefaultValue : null);
            try { return m.Invoke(mb, call); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = mb, m_Root = routine, m_Name = name, m_LastFrame = Frame };
            c.m_Stack.Push(routine);
            mb.m_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            c.m_Done = true;
            c.m_Owner.m_Coroutines.Remove(c);
        }

        static void Advance(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Stack.Count == 0) { StopCoroutine(c); return; }
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); StopCoroutine(c); return; }
                if (c.m_Done) return;
                if (!more) { c.m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
                c.m_Wait = y;
                if (y is WaitForSeconds w) c.m_WaitUntil = Time.time + w.m_Seconds;
                return;
            }
        }

        static void Tick(Coroutine c)
        {
            if (c.m_Done || c.m_LastFrame == Frame) return;
            object w = c.m_Wait;
            bool ready = w is WaitForSeconds ? Time.time >= c.m_WaitUntil
                : w is Coroutine other ? other.m_Done
                : w is AsyncOperation op ? op.isDone
                : true;
            if (!ready) return;
            c.m_LastFrame = Frame;
            Advance(c);
        }
    }
}
