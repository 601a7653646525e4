/*
 * Keeps one registry per type of objects keyed by name, filled from m_Objects when the instance is
 * first found during play. Entries are cloned on request.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZFactory<T> : MonoBehaviour where T : Object {

    public T[] m_Objects;

    protected Dictionary<string, T> m_Dic = new Dictionary<string, T>();

    private static ZFactory<T> m_Inst;

    public static ZFactory<T> GetInst() {
        if (m_Inst == null) {
            m_Inst = FindObjectOfType<ZFactory<T>>();

            if (Application.isPlaying) {
                if (m_Inst != null) {
                    m_Inst.Init();
                }
            }
        }
        return m_Inst;
    }

    public void Init() {
        m_Dic.Clear();
        if (m_Objects == null) return;

        foreach (var obj in m_Objects) {
            // Add throws on a repeated name, so every entry in m_Objects needs a distinct name.
            m_Dic.Add(obj.name, obj);
        }
    }
    public virtual void Awake() {
        GetInst();
    }


    public static Dictionary<string, T> GetDic() {
        return GetInst().m_Dic;
    }

    public static T Get(string key) {
        T result;
        if (GetInst().m_Dic.TryGetValue(key, out result)) {
            return result;
        }
        return null;
    }

    public static T Create(string key) {
        T origin = Get(key);
        if (origin != null) {
            T obj = Instantiate(origin);
            // Instantiate appends "(Clone)" to names, so the original name is restored for later
            // name-based lookups.
            obj.name = origin.name;
            return obj;
        }
        return null;
    }
}
