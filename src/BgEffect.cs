/*
 * Detaches from its parent and snaps to the main camera's x and y every frame, keeping its own
 * fixed depth m_ZOrder.
 */
using UnityEngine;

public class BgEffect : MonoBehaviour
{
    public float m_ZOrder;

    private Transform m_Tf;

    private void Awake()
    {
        m_Tf = transform;
        m_Tf.parent = null;
        UpdatePos();
    }

    private void Update()
    {
        UpdatePos();
    }

    private void UpdatePos()
    {
        Vector3 pos = CameraUtil.GetMainCamera().transform.position;
        pos.z = m_ZOrder;
        m_Tf.position = pos;
    }
}
