/*
 * Flashes a renderer on damage by swapping in a separate material built from m_Shader with the
 * original texture, fading its _Brightness from m_Brightness to 0.5, then restoring the original
 * material.
 */
using UnityEngine;

public class DamageEffect : FSM
{
    public float m_Brightness;
    public float m_Duration;
    public Shader m_Shader;
    public Renderer m_Renderer;

    private Material m_OriMat;
    private Material m_HSBMat;

    public virtual void Awake()
    {
        if (m_Renderer == null)
        {
            m_Renderer = GetComponentInChildren<Renderer>();
        }

        m_OriMat = m_Renderer.sharedMaterial;
        m_HSBMat = new Material(m_Shader);
        m_HSBMat.mainTexture = m_OriMat.mainTexture;
    }

    public override void OnEnable()
    {
        m_State = string.Empty;
        // Restores the original material in case the object was disabled mid-flash, and clears the
        // state so nothing plays on enable.
        m_Renderer.sharedMaterial = m_OriMat;
        base.OnEnable();
    }

    void OnDestroy()
    {
        // The flash material is created in Awake and owned here, so it is destroyed with the
        // component.
        Destroy(m_HSBMat);
    }

    public void OnDamage()
    {
        // StartState stops a running flash, so calling again restarts it.
        StartState("Co_Update");
    }

    private System.Collections.IEnumerator Co_Update()
    {
        m_Renderer.sharedMaterial = m_HSBMat;
        float t = 0;

        while (true)
        {
            m_HSBMat.SetFloat("_Brightness", Mathf.Lerp(m_Brightness, 0.5f, t));

            // Checked before t grows, so the last value set has t just over 1, which Lerp clamps
            // to 0.5.
            if (t > 1)
            {
                break;
            }
            t += Time.deltaTime / m_Duration;
            yield return null;
        }

        m_Renderer.sharedMaterial = m_OriMat;
    }
}
