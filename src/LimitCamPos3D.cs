/*
 * Moves this object so that the area where the CameraUtil frustum corner rays meet the ground
 * plane y = 0 stays inside m_LimitBounds on x and z. LimitCamPos runs every frame while m_Auto is
 * set and can also be called directly. It returns whether the position was changed.
 */
using UnityEngine;

public class LimitCamPos3D : MonoBehaviour
{
    public ZBounds m_LimitBounds;
    public bool m_Auto;

    Transform m_Tf;

    void Awake()
    {
        m_Tf = transform;
    }

    void Update()
    {
        if (m_Auto)
        {
            LimitCamPos();
        }
    }
    
    public bool LimitCamPos()
    {
        Vector3 pos = m_Tf.position;
        Bounds bounds = m_LimitBounds.GetBounds();

        Plane ground = new Plane(Vector3.up, 0);
        Vector3 topRight = GeometryUtil.RayCastToPlane(CameraUtil.GetFrustrumCornerRay(new Vector2(1, 1), null), ground);
        Vector3 bottomRight = GeometryUtil.RayCastToPlane(CameraUtil.GetFrustrumCornerRay(new Vector2(1, -1), null), ground);
        Vector3 footprintMin = GeometryUtil.RayCastToPlane(CameraUtil.GetFrustrumCornerRay(new Vector2(-1, -1), null), ground);
        // The footprint box is built from three ground hits: min from the (-1,-1) corner, max x
        // from (1,-1) and max z from (1,1).
        Vector3 footprintMax = new Vector3(bottomRight.x, 0, topRight.z);

        bool isChanged = false;
        // Only one side is corrected per axis, and the min side is checked first. For example, a
        // footprint min x of -12 against a bounds min of -10 adds 2 to pos.x.
        if (footprintMin.x < bounds.min.x)
        {
            pos.x += bounds.min.x - footprintMin.x;
            isChanged = true;
        }
        else if (footprintMax.x > bounds.max.x)
        {
            pos.x += bounds.max.x - footprintMax.x;
            isChanged = true;
        }

        if (footprintMin.z < bounds.min.z)
        {
            pos.z += bounds.min.z - footprintMin.z;
            isChanged = true;
        }
        else if (footprintMax.z > bounds.max.z)
        {
            pos.z += bounds.max.z - footprintMax.z;
            isChanged = true;
        }

        m_Tf.position = pos;
        return isChanged;
    }
}
