// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int m_NextId;
        [NonSerialized] internal int m_Id = ++m_NextId;
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] string m_Name = string.Empty;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public override string ToString() => name + " (" + GetType().Name + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && m_Destroyed);
        public override int GetHashCode() => m_Id;

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent);
        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            Host.ScheduleDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj) { if (obj != null) Host.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Here a child object, or a component on one, gets the root of its hierarchy marked.
            // Unity accepts only root GameObjects, or components on them, and warns when given
            // anything else.
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var o in Host.LiveObjects(typeof(T), false)) return (T)o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => Host.LiveObjects(typeof(T), false).Cast<T>().ToArray();
    }


    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_DontDestroy;
        [NonSerialized] internal bool m_IsPrefab;
        [NonSerialized] internal bool m_Live;
        [NonSerialized] internal Transform m_Transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)))
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Host.Register(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            bool after = activeInHierarchy;
            if (before != after) Host.OnHierarchyActiveChanged(this, after);
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
                return m_Transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            Host.OnComponentAdded(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => m_Components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_Transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_Transform.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_Transform.GetComponentInParent<T>();

        /// <summary>
        /// In this stub a tag that no live object carries, or that is not defined at all, gives
        /// null; FindGameObjectsWithTag gives an empty array. Unity throws instead when the tag is
        /// not defined in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.LiveObjects(typeof(GameObject), false).Cast<GameObject>().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public override string name { get { return m_GameObject?.name; } set { m_GameObject.name = value; } }
        public bool CompareTag(string t) => m_GameObject.tag == t;
        // Work the engine does for its own components every frame (animators, agents).
        internal virtual void EngineUpdate() { }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Host.OnEnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal IEnumerator m_Root;
        internal string m_Name;
        internal object m_Wait;
        internal float m_WaitUntil;
        internal bool m_Done;
        internal long m_LastFrame;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_Started;
        [NonSerialized] internal bool m_OnEnabled;
        [NonSerialized] internal List<Coroutine> m_Coroutines = new List<Coroutine>();


        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + GetType().Name);
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { value };
            return Host.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }
        public void StopCoroutine(string methodName) { foreach (var c in m_Coroutines.ToArray()) if (c.m_Name == methodName) Host.StopCoroutine(c); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Host.StopCoroutine(routine); }
        public void StopAllCoroutines() { foreach (var c in m_Coroutines.ToArray()) Host.StopCoroutine(c); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        /// <summary>
        /// This only runs the constructor through reflection. Unity's CreateInstance also sends
        /// Awake and OnEnable to the new instance, so set-up placed in those methods does not run
        /// here.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
