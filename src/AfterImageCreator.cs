/*
 * Spawns pooled after-image copies of a sprite, either on a fixed timer or each time the sprite
 * has moved a set distance. OnEnable picks the mode by writing the name of ByTime or ByDist into
 * the inherited m_State. Each of those coroutines calls Create, which puts the current sprite and
 * world scale on a pooled object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AfterImageCreator : FSM
{
    public enum AiType
    {
        Time,
        Dist,
    }
    public string m_AfterImage;
    public AiType m_Type;
    public float m_Delay;
    public float m_Dist;
    public SpriteRenderer m_Sr;

    private Transform m_SrTf;
    private WaitForSeconds m_WaitSec;

    private void Awake()
    {
        // Built once here, so changing m_Delay after Awake does not change the interval.
        m_WaitSec = new WaitForSeconds(m_Delay);

        if(m_Sr == null)
        {
            m_Sr = GetComponentInChildren<SpriteRenderer>();
        }
        m_SrTf = m_Sr.transform;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        switch(m_Type)
        {
            case AiType.Time:
                m_State = nameof(ByTime);
                break;
            case AiType.Dist:
                m_State = nameof(ByDist);
                break;
        }
    }


    IEnumerator ByTime()
    {
        Create(m_Sr.bounds.center);

        yield return null;

        while(true)
        {
            yield return m_WaitSec;

            Create(m_SrTf.position);
        }
    }

    IEnumerator ByDist()
    {
        Vector3 PrevPos = m_SrTf.position;
        Create(PrevPos);

        yield return null;

        while(true)
        {
            Vector3 Look = m_SrTf.position - PrevPos;      // 이동벡터
            Look.z = 0;
            Vector3 Dir = Look.normalized;

            // Emits one copy per m_Dist travelled, at most 1000 per frame; for example, a move of
            // 2.5 with m_Dist 1 places copies at 1 and 2 along Dir, and the leftover 0.5 carries
            // over to the next frame.
            for( int i = 0 ; i < 1000 ; i++)
            {
                if (Look.magnitude > m_Dist)
                {
                    PrevPos += Dir * m_Dist;
                    Create(PrevPos);
                }
                else
                {
                    break;
                }

                Look = m_SrTf.position - PrevPos;      // 이동벡터
            }

            yield return null;
        }
    }

    private void Create(Vector3 pos)
    {
        GameObject Go = ObjectPool.Create(m_AfterImage);
        if (Go == null)
        {
            return;
        }
        // Shifts the copy slightly in depth so it does not sit at exactly the source sprite's z.
        pos.z += 0.01f;
        Go.transform.position = pos;
        Go.GetComponent<SpriteRenderer>().sprite = m_Sr.sprite;
        Go.transform.localScale = m_SrTf.lossyScale;
    }
}
