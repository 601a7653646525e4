/*
 * Helpers for NavMeshAgent: stopping the agent by targeting its own position, and a stop test
 * based on flat distance to the destination.
 */
using UnityEngine;
using UnityEngine.AI;

public static class AiUtil
{
    public static void Stop(NavMeshAgent agent)
    {
        agent.SetDestination(agent.transform.position);
    }
    public static bool IsStop(NavMeshAgent agent)
    {
        if (GetRemainDist(agent) <= agent.stoppingDistance)
        {
            return true;
        }
        return false;
    }

    public static float GetRemainDist(NavMeshAgent agent)
    {
        // Straight-line distance with height dropped, not the length of the path.
        Vector3 Dist = agent.destination - agent.transform.position;
        Dist.y = 0;

        return Dist.magnitude;
    }
}
