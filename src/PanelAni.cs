/*
 * Slides a UI panel between the anchored position it had at Awake and m_HidePos, and plays a sound
 * each time a slide starts. FadeIn and FadeOut set the direction and restart the single Co_Fade
 * coroutine. Co_Fade moves the panel one step per frame until the step is zero, then snaps it onto
 * the target. IsPlaying and Wait let callers poll, or yield, until the slide ends.
 */
using System.Collections;
using UnityEngine;

public class PanelAni : MonoBehaviour
{
    public float m_MoveSpeed;
    public float m_MinSpeed;
    public Vector2 m_HidePos;
    public AudioClip m_Se;
    bool m_IsPlaying = false;
    bool m_FadeIn;

    //Init
    Vector2 m_OriPos;
    RectTransform m_Rt;
    void Awake()
    {
        m_Rt = transform as RectTransform;
        m_OriPos = m_Rt.anchoredPosition;
    }
    public bool IsPlaying()
    {
        return m_IsPlaying;
    }
    public IEnumerator Wait()
    {
        while (IsPlaying())
        {
            yield return null;
        }
    }
    public void Stop()
    {
        // Stopping by name works because every start of this coroutine also uses the string name.
        StopCoroutine("Co_Fade");
        m_Rt.anchoredPosition = m_OriPos;
        m_IsPlaying = false;
    }
    public void FadeIn(bool init = true)
    {
        m_FadeIn = true;
        // With init false the slide continues from wherever the panel is now, for example turning
        // back halfway through a fade-out.
        if (init)
        {
            m_Rt.anchoredPosition = m_HidePos;
        }
        StopCoroutine("Co_Fade");
        StartCoroutine("Co_Fade");
    }
    public void FadeOut(bool init = true)
    {
        m_FadeIn = false;
        if (init)
        {
            m_Rt.anchoredPosition = m_OriPos;
        }
        StopCoroutine("Co_Fade");
        StartCoroutine("Co_Fade");
    }
    public static bool IsPlaying(PanelAni[] arr)
    {
        // Returns true if any panel is sliding; an empty array gives false.
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i].IsPlaying())
            {
                return true;
            }
        }
        return false;
    }
    IEnumerator Co_Fade()
    {
        // SE
        if (!Sound.IsMute(STYPE.Se))
        {
            Sound.PlaySound(m_Se, 0.1f);
        }
        // This is set before the first yield, so it is already true when FadeIn or FadeOut
        // returns.
        m_IsPlaying = true;
        yield return null;
        while (true)
        {
            Vector2 Delta = Vector2.zero;
            // fade in
            if (m_FadeIn)
            {
                Delta = TfUtil.SmoothMoveTo(
                m_Rt.anchoredPosition,
                m_OriPos,
                m_MoveSpeed,
                m_MinSpeed,
                Time.deltaTime);
            }
            else
            {
                Delta = TfUtil.SmoothMoveTo(
                m_Rt.anchoredPosition,
                m_HidePos,
                m_MoveSpeed,
                m_MinSpeed,
                Time.deltaTime);
            }
            // A zero step ends the loop; the snap below then closes any gap that is left.
            if (Delta == Vector2.zero)
            {
                break;
            }
            m_Rt.anchoredPosition += Delta;
            yield return null;
        }
        if (m_FadeIn)
        {
            m_Rt.anchoredPosition = m_OriPos;
        }
        else
        {
            m_Rt.anchoredPosition = m_HidePos;
        }

        m_IsPlaying = false;
    }
}
