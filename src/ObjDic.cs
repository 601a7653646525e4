/*
 * Base class for a per-type registry. Each enabled, non-local instance is listed under its
 * GameObject name in a static dictionary. Because statics in a generic class are separate for each
 * closed type, every subclass T gets its own dictionary for GetObj to search.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjDic<T> : MonoBehaviour where T : ObjDic<T>
{
    protected static Dictionary<string, T> m_Dic = new Dictionary<string, T>();

    public bool m_Local;

    public void OnEnable()
    {
        if (!m_Local)
        {
            // Dictionary.Add throws if another enabled instance of the same T already uses this
            // name.
            m_Dic.Add(name, this as T);
        }
    }

    public void OnDisable()
    {
        if (!m_Local)
        {
            m_Dic.Remove(name);
        }
    }

    public void ChangeName(string cName)
    {
        // The key and the GameObject name change together, so OnDisable removes the right entry;
        // a local or disabled object has no entry and only changes its name.
        if (!m_Local && isActiveAndEnabled)
        {
            m_Dic.Remove(name);
            m_Dic.Add(cName, this as T);
        }
        name = cName;
    }

    public static void ChangeName(string key, string cName)
    {
        T t;
        if (m_Dic.TryGetValue(key, out t))
        {
            t.ChangeName(cName);
        }
    }

    public static T GetObj(string key)
    {
        // Outside play mode the dictionary is bypassed and scene objects of type T are searched by
        // name instead, returning the first match.
        if (Application.isPlaying)
        {
            T t;
            m_Dic.TryGetValue(key, out t);
            return t;
        }
        else
        {
            T[] ts = FindObjectsOfType<T>();
            for (int i = 0; i < ts.Length; i++)
            {
                if (ts[i].name == key)
                {
                    return ts[i];
                }
            }
        }

        return null;
    }
}
