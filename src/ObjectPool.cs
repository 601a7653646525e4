/*
 * Hands out pooled GameObjects by string key through static calls. Each key gets its own lazily
 * created PoolQueue inside one scene-wide ObjectPool, and that queue does the actual reuse. The
 * Create overloads take an object or component from the queue, then place it by position, rotation
 * or a Transform. PoolDestroy sends an object back by its name, so a pooled object's name has to
 * stay equal to its key.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    static ObjectPool m_Inst;
    Dictionary<string, PoolQueue> m_ObjDic = new Dictionary<string, PoolQueue>();
    public static ObjectPool GetInst()
    {
        // Unity's overloaded null check also catches a destroyed instance, so after a scene unload
        // the pool is looked up or built again.
        if (m_Inst == null)
        {
            m_Inst = FindObjectOfType<ObjectPool>();
            if (m_Inst == null)
            {
                GameObject newObj = new GameObject(typeof(ObjectPool).Name);
                m_Inst = newObj.AddComponent<ObjectPool>();
            }
        }
        return m_Inst;
    }
    public static GameObject Create(string key)
    {
        return GetQueue(key).Create();
    }
    public static GameObject Create(string key, Transform tf)
    {
        GameObject Obj = Create(key);
        Obj.transform.SetPositionAndRotation(tf.position, tf.rotation);
        // lossyScale is tf's world scale, so writing it as localScale gives the same size only
        // when the object has no scaled parent.
        Obj.transform.localScale = tf.lossyScale;
        return Obj;
    }
    public static GameObject Create(string key, Vector3 pos)
    {
        GameObject Obj = Create(key);
        Obj.transform.position = pos;
        return Obj;
    }
    public static GameObject Create(string key, Vector3 pos, Quaternion rot)
    {
        GameObject Obj = Create(key);
        Obj.transform.SetPositionAndRotation(pos, rot);
        return Obj;
    }
    public static T Create<T>(string key) where T : MonoBehaviour
    {
        return GetQueue(key).Create<T>();
    }
    public static T Create<T>(string key, Vector3 pos) where T : MonoBehaviour
    {
        T script = GetQueue(key).Create<T>();
        script.transform.position = pos;
        return script;
    }
    public static T Create<T>(string key, Vector3 pos, Quaternion rot) where T : MonoBehaviour
    {
        T script = GetQueue(key).Create<T>();
        script.transform.SetPositionAndRotation(pos, rot);
        return script;
    }
    public static T Create<T>(string key, Transform tf) where T : MonoBehaviour
    {
        T script = GetQueue(key).Create<T>();
        script.transform.SetPositionAndRotation(tf.position, tf.rotation);
        script.transform.localScale = tf.lossyScale;
        return script;
    }
    public static PoolQueue GetQueue(string key)
    {
        PoolQueue queue;
        // On a miss TryGetValue leaves queue null, so an unknown key registers a new empty queue
        // instead of failing.
        GetInst().m_ObjDic.TryGetValue(key, out queue);
        if (queue == null)
        {
            queue = new PoolQueue();
            queue.m_Key = key;
            GetInst().m_ObjDic.Add(key, queue);
        }
        return queue;
    }
    // 경우에 따라, Poolqueue로 다시 돌려보내는 리컬방식을 수정, 혹은 대체하기 위함.
    public static void PoolDestroy(GameObject Obj)
    {
        // An object whose name differs from the key it was created under lands in a new, separate
        // queue for that name.
        GetQueue(Obj.name).PoolDestroy(Obj);
    }
}
