using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 슈터
/// 발사 머신
/// </summary>
public abstract class Shooter : MonoBehaviour
{
    public string m_Bullet;     //발사 오브젝트 이름
    public float m_Delay;       //발사간 딜레이 시간

    public UnityEvent m_ShotEvent = new UnityEvent();

    protected Transform m_Tf;   //트랜스폼 캐시
    /// <summary>
    /// Time between shots. CanShot stays false until it has passed since the last Reset.
    /// </summary>
    Delay m_ShotDelay = new Delay(false);   //발사간 딜레이
    protected List<GameObject> m_SpawnList = new List<GameObject>();  //발사된 오브젝트 리스트
    
    /// <summary>
    /// 발사 오브젝트 생성
    /// 내부에서 정의해줘야 됨
    /// </summary>
    public abstract void CreateBullet();

    public virtual void Awake()
    {
        m_Tf = transform;
        // The Inspector value is copied only in Awake, so later changes to m_Delay are not picked
        // up.
        m_ShotDelay.m_Delay = m_Delay;
    }

    /// <summary>
    /// 정면방향이 좌측인가 
    /// </summary>
    public bool FlipX
    {
        get
        {
            // An offset of exactly 0 always reads as facing right, and it cannot be flipped.
            if (m_Tf.localPosition.x < 0)
                return true;
            else
                return false;
        }

        set
        {
            Vector3 pos = m_Tf.localPosition;

            //정면 좌측
            if (value)
                pos.x = Mathf.Abs(pos.x) * -1f;

            //우측
            else
                pos.x = Mathf.Abs(pos.x);

            m_Tf.localPosition = pos;
        }
    }

    /// <summary>
    /// 정면방향이 하단인가
    /// </summary>
    public bool FlipY
    {
        get
        {
            if (m_Tf.localPosition.y < 0)
                return true;
            else
                return false;
        }

        set
        {
            Vector3 pos = m_Tf.localPosition;

            //하단
            if (value)
                pos.y = Mathf.Abs(pos.y) * -1f;

            //상단
            else
                pos.y = Mathf.Abs(pos.y);

            m_Tf.localPosition = pos;
        }
    }

    /// <summary>
    /// 발사
    /// </summary>
    public void Shot()
    {
        // Cleared before creating bullets, so the list holds only this shot. Subclasses should
        // register each bullet with AddSpawnObj.
        m_SpawnList.Clear();
        CreateBullet();
        m_ShotEvent.Invoke();
        // The delay restarts after listeners have run.
        m_ShotDelay.Reset();
    }

    /// <summary>
    /// 이번턴에 발사된 오브젝트 리스트
    /// </summary>
    public List<GameObject> GetSpawnList()
    {
        return m_SpawnList;
    }

    /// <summary>
    /// 이번턴에 발사된 오브젝트에 붙어있는 T 컴포넌트
    /// </summary>
    public List<T> GetSpawnList<T>() where T : MonoBehaviour
    {
        List<T> l = new List<T>();
        for (int i = 0; i < m_SpawnList.Count; i++)
            l.Add(m_SpawnList[i].GetComponent<T>());

        return l;
    }

    /// <summary>
    /// 발사된 오브젝트 리스트에 오브젝트 등록    
    /// </summary>
    public void AddSpawnObj(GameObject obj)
    {
        m_SpawnList.Add(obj);
    }

    /// <summary>
    /// 발사 가능 여부
    /// </summary>
    public bool CanShot()
    {
        if (m_ShotDelay.DelayCheck())
            return true;
        else
            return false;
    }
}
