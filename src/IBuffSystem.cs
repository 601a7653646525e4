/*
 * Tracks active buffs by name and expires them over time. A new name takes a buff from ObjectPool,
 * while re-adding an existing name only resets its start time, so repeated adds refresh instead of
 * stacking. OnEnable selects the Co_Update state before calling the base, and that coroutine runs
 * CheckTimeout every m_UpdateDelay seconds. Every removal path returns buff objects to the pool
 * and then calls the subclass's UpdateStatus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class IBuffSystem : FSM
{
    public abstract void UpdateStatus();
    /// <summary>
    /// Read once when Co_Update starts, so later changes apply only after the coroutine restarts.
    /// </summary>
    public float m_UpdateDelay = 0.1f;

    /// <summary>
    /// Holds expired entries, since the dictionary cannot be modified while it is enumerated.
    /// </summary>
    Queue<KeyValuePair<string, IBuff>> m_DestroyQueue = new Queue<KeyValuePair<string, IBuff>>();
    Dictionary<string, IBuff> m_BuffDic = new Dictionary<string, IBuff>();


    public override void OnEnable()
    {
        m_State = "Co_Update";
        base.OnEnable();
    }
    public IBuff AddBuff(string buffName, bool bUpdate = true)
    {
        IBuff pBuff;
        if (m_BuffDic.TryGetValue(buffName, out pBuff) == false)
        {
            pBuff = ObjectPool.Create<IBuff>(buffName);
            m_BuffDic.Add(buffName, pBuff);
        }

        // Runs for new and existing buffs alike, so a re-add restarts the timeout.
        pBuff.m_StartTime = Time.time;

        if (bUpdate)
        {
            UpdateStatus();
        }

        return pBuff;
    }
    public T AddBuff<T>(string buffName, bool bUpdate = true) where T : IBuff
    {
        var pBuff = AddBuff(buffName, bUpdate);

        if (pBuff != null)
        {
            // Gives null if the buff is not a T, though the buff stays added.
            return pBuff as T;
        }

        return null;
    }

    public void RemoveBuff(string buffName)
    {
        IBuff pBuff;
        if (m_BuffDic.TryGetValue(buffName, out pBuff) == true)
        {
            ObjectPool.PoolDestroy(pBuff.gameObject);
            m_BuffDic.Remove(buffName);
            UpdateStatus();
        }
    }

    public void ClearBuff()
    {
        var pKeyList = new List<IBuff>(m_BuffDic.Values);
        for (int i = 0; i < pKeyList.Count; i++)
        {
            ObjectPool.PoolDestroy(pKeyList[i].gameObject);
        }
        m_BuffDic.Clear();
        UpdateStatus();
    }

    public List<IBuff> GetBuffList()
    {
        var pBuffs = new List<IBuff>(m_BuffDic.Values);

        // Ascending by m_Priority; List.Sort is unstable, so equal priorities have no fixed order.
        pBuffs.Sort(delegate (IBuff a, IBuff b)
        {
            return a.m_Priority.CompareTo(b.m_Priority);
        });

        return pBuffs;
    }

    public List<T> GetBuffList<T>() where T : IBuff
    {
        var pList = GetBuffList();
        var pCastList = new List<T>();
        for (int i = 0; i < pList.Count; i++)
        {
            pCastList.Add(pList[i] as T);
        }
        return pCastList;
    }

    public bool TryGetBuff(string key, out IBuff buff)
    {
        return m_BuffDic.TryGetValue(key, out buff);
    }
    public bool TryGetBuff<T>(string key, out T buff) where T : IBuff
    {
        IBuff pBuff;
        if (TryGetBuff(key, out pBuff))
        {
            buff = pBuff as T;
            return true;
        }
        buff = null;
        return false;
    }

    public bool ContainBuff(string buffName)
    {
        return m_BuffDic.ContainsKey(buffName);
    }

    void CheckTimeout()
    {
        foreach (var pBuffData in m_BuffDic)
        {
            // A negative duration means the buff never times out.
            if (pBuffData.Value.GetDuration() < 0)
            {
                continue;
            }

            // Start 10.0 and duration 2, checked at 12.05, gives 2.05 > 2, so it expires, up to
            // one polling interval late.
            if (Time.time - pBuffData.Value.m_StartTime > pBuffData.Value.GetDuration())
            {
                m_DestroyQueue.Enqueue(pBuffData);
            } 
        }

        bool bDestroy = m_DestroyQueue.Count > 0;
        while (m_DestroyQueue.Count > 0)
        {
            var pDeque = m_DestroyQueue.Dequeue();
            m_BuffDic.Remove(pDeque.Key);
            ObjectPool.PoolDestroy(pDeque.Value.gameObject);
        }

        if (bDestroy)
        {
            UpdateStatus();
        }
    }

    IEnumerator Co_Update()
    {
        var WaitUpdate = new WaitForSeconds(m_UpdateDelay);

        yield return null;

        while (true)
        {
            CheckTimeout();
            yield return WaitUpdate;
        }
    }
}
