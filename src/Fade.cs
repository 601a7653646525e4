/*
 * Keeps one Fade instance per name, created on first request and kept across scene loads, and runs
 * its subclass's UpdateFade coroutine to fade in or out. The static FadeIn and FadeOut record the
 * chosen name and duration, set the instance's direction and duration fields, then start the
 * coroutine. Wait and IsPlaying poll the most recently requested instance's m_IsPlaying, which
 * only subclasses can set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Fade : MonoBehaviour
{
    [HideInInspector]
    public float m_Duration;
    [HideInInspector]
    public bool m_IsFadeIn;

    protected bool m_IsPlaying;

    private static string m_CurrentFade;
    private static float m_CurrentDuration;
    private static Fade m_CurrentFadeObj;

    private static Dictionary<string, Fade> m_FadeDic = new Dictionary<string, Fade>();

    public static void SetFade(string FadeName)
    {
        m_CurrentFade = FadeName;
    }

    public static void FadeIn()
    {
        // Reuses the duration from the last named call; SetFade changes only the name.
        FadeIn(m_CurrentFade, m_CurrentDuration);
    }

    public static void FadeOut()
    {
        FadeOut(m_CurrentFade, m_CurrentDuration);
    }

    public static void FadeIn(string FadeName, float durtaion = 1.0f)
    {
        m_CurrentDuration = durtaion;
        m_CurrentFade = FadeName;
        m_CurrentFadeObj = GetFade(FadeName);

        if (m_CurrentFadeObj == null)
        {
            return;
        }
        m_CurrentFadeObj.m_Duration = durtaion;
        m_CurrentFadeObj.m_IsFadeIn = true;
        // Started by name, which resolves to the subclass's override of UpdateFade.
        m_CurrentFadeObj.StartCoroutine(nameof(UpdateFade));
    }

    public static void FadeOut(string FadeName, float durtaion = 1.0f)
    {
        m_CurrentDuration = durtaion;
        m_CurrentFade = FadeName;
        m_CurrentFadeObj = GetFade(FadeName);
        if (m_CurrentFadeObj == null)
        {
            return;
        }
        m_CurrentFadeObj.m_Duration = durtaion;
        m_CurrentFadeObj.m_IsFadeIn = false;
        m_CurrentFadeObj.StartCoroutine(nameof(UpdateFade));
    }
    public static IEnumerator Wait()
    {
        while(IsPlaying())
        {
            yield return null;
        }
    }

    public static bool IsPlaying()
    {
        // With no instance found, this reports not playing, so Wait ends at once.
        if(m_CurrentFadeObj != null)
        {
            return m_CurrentFadeObj.IsFadePlaying();
        }
        return false;
    }

    public bool IsFadePlaying()
    {
        return m_IsPlaying;
    }

    public static Fade GetFade(string FadeName)
    {
        Fade fade;
        //Fade 이 사전에 없으면
        if(m_FadeDic.TryGetValue(FadeName, out fade) == false)
        {
            GameObject Go = ZFactory<GameObject>.Create(FadeName);
            // When creation fails nothing is cached, so the next call tries again; an object
            // lacking a Fade component caches null under that name.
            if(Go != null)
            {
                fade = Go.GetComponent<Fade>();
                DontDestroyOnLoad(Go);
                m_FadeDic.Add(FadeName, fade);
            }
        }
        return fade;
    }

    public abstract IEnumerator UpdateFade();
}
