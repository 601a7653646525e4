/*
 * Flips an animator to face the NavMeshAgent's horizontal direction of travel. Awake fills either
 * reference from the children if it was left unset.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavAgentFliper : MonoBehaviour
{
    public IAnimator m_Anim;
    public NavMeshAgent m_Agent;

    Transform m_Tf;

    void Awake()
    {
        m_Tf = transform;
        if (m_Anim == null)
        {
            m_Anim = GetComponentInChildren<IAnimator>();
        }
        if (m_Agent == null)
        {
            m_Agent = GetComponentInChildren<NavMeshAgent>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Agent.enabled && m_Anim.enabled)
        {
            // A zero x velocity leaves FlipX unchanged, so the facing holds when the agent stops
            // or moves straight along z.
            if (m_Agent.velocity.x > 0)
            {
                m_Anim.FlipX = false;
            }
            else if (m_Agent.velocity.x < 0)
            {
                m_Anim.FlipX = true;
            }
        }
    }
}
