/*
 * Holds bullet settings and provides a swept collision test plus hit and destroy events. On enable
 * a coroutine watches lifetime and camera visibility and raises the destroy event; CheckCollision
 * casts the collider's shape from the previous position to the current one and raises the hit
 * event with the result. All listeners are removed on disable, so subscribers must add them again
 * after each enable.
 */
using UnityEngine;
using UnityEngine.Events;

public class Bullet : MonoBehaviour
{
    public LayerMask m_TargetLayer;
    public float m_LifeTime = 1;
    public float m_Atk;
    public float m_MoveSpeed;

    public HitEvent m_HitEvent = new HitEvent();
    public UnityEvent m_DestroyEvent = new UnityEvent();

    // 카메라 밖으로 나가면 삭제됨.
    public bool m_CamOutDestroy;

    public ColType m_ColType;
    public enum ColType
    {
        Box,
        Circle,
    }

    public RaycastHit2D[] m_Hits;

    protected Renderer m_Renderer;
    protected Transform m_Tf;
    protected Collider2D m_Col;

    public virtual void Awake()
    {
        m_Col = GetComponent<Collider2D>();
        if (m_Col != null)
        {
            m_Col.enabled = false;
        }

        m_Tf = transform;
        m_Renderer = GetComponentInChildren<Renderer>();
    }

    public virtual void OnEnable()
    {
        StartCoroutine("CheckDestroy");
    }

    public virtual void OnDisable()
    {
        StopAllCoroutines();

        m_HitEvent.RemoveAllListeners();
        m_DestroyEvent.RemoveAllListeners();
    }

    private Bounds GetBounds()
    {
        // A disabled Collider2D reports empty bounds, so it is enabled only long enough to read
        // them and then disabled again.
        m_Col.enabled = true;
        Bounds bound = m_Col.bounds;
        m_Col.enabled = false;
        return bound;
    }

    private System.Collections.IEnumerator CheckDestroy()
    {
        float time = Time.time;
        // Waits one frame before the first check, so a bullet with m_CamOutDestroy is not judged
        // invisible before it has been drawn.
        yield return null;

        while (true)
        {
            if (Time.time - time > m_LifeTime || (m_CamOutDestroy && !IsVisible()))
            {
                // Only raises the event and keeps looping, so it fires every frame until a
                // listener disables or removes the object.
                DestroyBullet();
            }
            yield return null;
        }
    }

    public bool IsVisible()
    {
        return m_Renderer.isVisible;
    }

    public bool CheckCollision(Vector3 prevPos)
    {
        Vector3 dir = m_Tf.position - prevPos;
        dir.z = 0;

        Bounds bounds = GetBounds();
        // The cast starts at the bounds as they were at prevPos and moves along dir to the current position.
        bounds.center -= dir;

        switch (m_ColType)
        {
            case ColType.Box:
                m_Hits = Physics2D.BoxCastAll(bounds.center, bounds.size, m_Tf.eulerAngles.z, dir.normalized, dir.magnitude, m_TargetLayer);
                break;

            case ColType.Circle:
                // The circle radius is half the height of the bounds.
                m_Hits = Physics2D.CircleCastAll(bounds.center, bounds.extents.y, dir.normalized, dir.magnitude, m_TargetLayer);
                break;
        }

        // The hit event fires even when nothing was hit; listeners read m_Hits.
        m_HitEvent.Invoke(this);
        return m_Hits.Length != 0;
    }

    #region Event
    public void DestroyBullet()
    {
        m_DestroyEvent.Invoke();
    }

    public class HitEvent : UnityEvent<Bullet> { }
    #endregion
}
