/*
 * Pooled sprite that drifts at a fixed velocity while its color follows a gradient over m_Duration
 * seconds, then returns itself to the pool.
 */
using UnityEngine;

public class AfterImage : MonoBehaviour
{
    public Vector3 m_Velocity;
    public float m_Duration;
    public Gradient m_Gradient;

    private SpriteRenderer m_Sr;
    private Transform m_Tf;
    private float m_Time;

    void Awake()
    {
        m_Sr = GetComponent<SpriteRenderer>();
        m_Tf = transform;
    }

    private void OnEnable()
    {
        // Reset on each enable so a reused instance restarts from the gradient's start.
        m_Time = Time.time;
        m_Sr.color = m_Gradient.Evaluate(0);
    }

    private void FixedUpdate()
    {
        // Fraction of lifetime elapsed; with m_Duration 0.5, after 0.25 s t is 0.5.
        float t = (Time.time - m_Time) / m_Duration;
        m_Sr.color = m_Gradient.Evaluate(t);
        m_Tf.Translate(m_Velocity * Time.fixedDeltaTime);
        if (t > 1)
            ObjectPool.PoolDestroy(gameObject);
    }
}
