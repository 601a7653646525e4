using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The objects of one pool key: returned ones are reused, otherwise the factory prefab of that name
/// is instantiated.
/// </summary>
public class PoolQueue
{
    public string m_Key;

    private Queue<GameObject> m_Queue = new Queue<GameObject>();

    public GameObject Create()
    {
        GameObject obj = null;
        // Objects destroyed since their return (a scene change) are skipped.
        while (obj == null && m_Queue.Count > 0)
        {
            obj = m_Queue.Dequeue();
        }
        if (obj == null)
        {
            obj = ZFactory<GameObject>.Create(m_Key);
            if (obj == null)
            {
                return null;
            }
            if (obj.GetComponent<PoolTag>() == null)
            {
                obj.AddComponent<PoolTag>();
            }
        }
        obj.SetActive(true);
        return obj;
    }

    public T Create<T>() where T : MonoBehaviour
    {
        GameObject obj = Create();
        return obj != null ? obj.GetComponent<T>() : null;
    }

    public void PoolDestroy(GameObject obj)
    {
        obj.SetActive(false);
        if (!m_Queue.Contains(obj))
        {
            m_Queue.Enqueue(obj);
        }
    }
}
