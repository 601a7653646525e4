/*
 * Moves an object through world-space points at a fixed speed in physics steps, moving on to the
 * next target when a step reaches it. Start picks the point nearest the object as the first
 * target. m_Type decides what happens at the ends of the list: hold, turn back, or wrap.
 */
using UnityEngine;

public enum WayPointType {
    /// <summary>
    /// 시작에서 끝까지
    /// </summary>
    Clamp,
    /// <summary>
    /// 왕복
    /// </summary>
    Mirror,
    /// <summary>
    /// 시작점과 끝점을 합침
    /// </summary>
    Repeat,
}

public class WayPointMover : MonoBehaviour {

    public WayPointType m_Type;
    public Vector3[] m_WayPoint;
    public float m_MoveSpeed;
    public bool m_AutoMove;

    private int m_CurrentIndex;
    /// <summary>
    /// Direction of travel through the list: 1 goes forward and -1 goes backward. Mirror flips it
    /// at the ends.
    /// </summary>
    private int m_IndexDir = 1;
    private Transform m_Tf;


    void Awake() {
        m_Tf = transform;
    }

    void Start() {
        FindNearPoint();
    }

    void FixedUpdate() {
        if (m_AutoMove) {
            Move();
        }
    }

    public void SetDir(int dir) {
        m_IndexDir = dir;
    }

    /// <summary>
    /// Computes one fixed step and advances m_CurrentIndex as a side effect, so call it once per
    /// step. When the point is within reach, the step is exactly the remaining gap, so the object
    /// lands on the point.
    /// </summary>
    public Vector3 GetNextMoveAmount() {
        Vector3 toward = m_WayPoint[m_CurrentIndex] - m_Tf.position;
        float distance = toward.magnitude;
        Vector3 vel = toward.normalized;
        Vector3 nextVel = vel * m_MoveSpeed * Time.fixedDeltaTime;

        // For example, speed 5 and fixedDeltaTime 0.02 give 0.1 per step. At a distance of 0.08
        // the step shrinks to 0.08 and the next index is chosen.
        if (m_MoveSpeed * Time.fixedDeltaTime >= distance) {
            nextVel = vel * distance;

            switch (m_Type) {
                case WayPointType.Clamp:
                    m_CurrentIndex += m_IndexDir;
                    // Clamp keeps the end index, so once there every later step is zero.
                    if (m_CurrentIndex >= m_WayPoint.Length) {
                        m_CurrentIndex = m_WayPoint.Length - 1;
                    }
                    if (m_CurrentIndex < 0) {
                        m_CurrentIndex = 0;
                    }
                    break;
                case WayPointType.Mirror:
                    if (m_WayPoint.Length >= 2) {
                        m_CurrentIndex += m_IndexDir;
                        if (m_CurrentIndex >= m_WayPoint.Length) {
                            m_IndexDir *= -1;
                            // With four points, index 4 becomes 2 and the direction reverses, so
                            // the end point isn't targeted twice in a row. Likewise, -1 becomes 1.
                            m_CurrentIndex = m_WayPoint.Length - 2;
                        }
                        if (m_CurrentIndex < 0) {
                            m_IndexDir *= -1;

                            m_CurrentIndex = 1;
                        }
                    }
                    break;
                // Wraps at either end, so m_IndexDir -1 goes from the first point to the last.
                case WayPointType.Repeat:
                    m_CurrentIndex += m_IndexDir;
                    if (m_CurrentIndex >= m_WayPoint.Length) {
                        m_CurrentIndex = 0;
                    }
                    if (m_CurrentIndex < 0) {
                        m_CurrentIndex = m_WayPoint.Length - 1;
                    }
                    break;
            }
        }
        return nextVel;
    }

    public void Move() {
        // The step is in world space, so the object's rotation does not turn it.
        m_Tf.Translate(GetNextMoveAmount(), Space.World);
    }

    private void FindNearPoint() {
        // Ties keep the earlier index. An empty array leaves m_CurrentIndex at 0.
        float nearest = float.MaxValue;
        for (int i = 0; i < m_WayPoint.Length; i++) {
            Vector3 toward = m_WayPoint[i] - m_Tf.position;
            float dis = toward.magnitude;
            if (dis < nearest) {
                nearest = dis;
                m_CurrentIndex = i;
            }
        }
    }
}
