using UnityEngine;

/// <summary>
/// Shifts the camera on X and Z so the view's footprint on the y = 0 ground plane stays inside
/// m_LimitBounds.
/// </summary>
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
    
    /// <summary>
    /// Returns true when the camera was moved this call.
    /// </summary>
    public bool LimitCamPos()
    {
        Vector3 pos = m_Tf.position;
        Bounds bounds = m_LimitBounds.GetBounds();

        Plane ground = new Plane(Vector3.up, 0);
        Vector3 offset1 = GeometryUtil.RayCastToPlane(CameraUtil.GetFrustrumCornerRay(new Vector2(1, 1), null), ground);
        Vector3 offset2 = GeometryUtil.RayCastToPlane(CameraUtil.GetFrustrumCornerRay(new Vector2(1, -1), null), ground);
        Vector3 offset3 = GeometryUtil.RayCastToPlane(CameraUtil.GetFrustrumCornerRay(new Vector2(-1, -1), null), ground);
        Vector3 offset4 = offset3;
        Vector3 offset5 = new Vector3(offset2.x, 0, offset1.z);

        bool isChanged = false;
        // The min side is checked first. If the footprint is wider than the bounds, only the min
        // edge is kept inside. Example: bounds min.x 0 and footprint min.x -2 moves the camera +2
        // on X.
        if (offset4.x < bounds.min.x)
        {
            pos.x += bounds.min.x - offset4.x;
            isChanged = true;
        }
        else if (offset5.x > bounds.max.x)
        {
            pos.x += bounds.max.x - offset5.x;
            isChanged = true;
        }

        if (offset4.z < bounds.min.z)
        {
            pos.z += bounds.min.z - offset4.z;
            isChanged = true;
        }
        else if (offset5.z > bounds.max.z)
        {
            pos.z += bounds.max.z - offset5.z;
            isChanged = true;
        }

        m_Tf.position = pos;
        return isChanged;
    }
}
