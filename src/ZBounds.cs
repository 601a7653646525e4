/*
 * Keeps a box in this object's local space and converts it to and from world space through
 * BoundsUtil on each get and set.
 */
using UnityEngine;

public class ZBounds : MonoBehaviour {

    private Transform m_Tf;

    public Bounds m_Bounds = new Bounds(Vector3.zero, Vector3.one);

    public Transform GetTf() {
        if (m_Tf == null) {
            m_Tf = transform;
        }
        return m_Tf;
    }

    public Bounds GetBounds() {
        Bounds b = m_Bounds;
        BoundsUtil.LocalToWorld(GetTf(), ref b);
        return b;
    }

    public void SetBounds(Bounds b) {
        BoundsUtil.WorldToLocal(GetTf(), ref b);
        m_Bounds = b;
    }
}
