/*
 * Static sound playback built on a ZFactory of AudioClips. One AudioSource per STYPE value is
 * created on first use on its own GameObject that persists across scenes. One-shots pass through
 * an optional per-clip throttle. Looped or single playback, volume, mute, pitch and stop all act
 * on the source for the given type.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sound : ZFactory<AudioClip>
{
    /// <summary>
    /// The array is sized by the number of STYPE names and indexed by the enum's integer value, so
    /// those values must run from 0 to count-1.
    /// </summary>
    static AudioSource[] m_Audio = new AudioSource[System.Enum.GetNames(typeof(STYPE)).Length];
    static Dictionary<AudioClip, float> m_DelayDic = new Dictionary<AudioClip, float>(); 

    public override void Awake()
    {
        base.Awake();
        // The throttle dictionary is static, so it is cleared here to drop times recorded before
        // this instance woke.
        m_DelayDic.Clear();
    }

    public static AudioClip GetAudio(string key)
    {
        AudioClip sound = Get(key);
        if (sound != null)
            return sound;
        else
            return null;
    }

    public static void PlayOneShot(STYPE type, AudioClip clip, float delay = 0.0f)
    {
        // Throttle example with a delay of 0.5: a clip played at t=3.0 is skipped if asked for
        // again at 3.3, and plays at 3.6, which becomes the new reference time. The first request
        // for a clip always plays and records its time.
        if (delay != 0)
        {
            float prevTime;
            if (m_DelayDic.TryGetValue(clip, out prevTime))
            {
                if (Time.time - prevTime > delay)
                    m_DelayDic[clip] = Time.time;
                else
                    return;
            }
            else
            {
                m_DelayDic.Add(clip, Time.time);
            }
        }

        GetSource(type).PlayOneShot(clip);
    }

    public static void PlaySound(AudioClip clip, float delay = 0.0f)
    {
        PlayOneShot(STYPE.Se, clip, delay);
    }

    public static void PlaySound(string name, float delay = 0.0f)
    {
        PlaySound(GetAudio(name), delay);
    }

    public static void Play(STYPE type, AudioClip clip, bool Loop = false)
    {
        GetSource(type).clip = clip;
        GetSource(type).loop = Loop;
        GetSource(type).Play();
    }

    public static void PlayBgm(AudioClip clip, bool Loop = true)
    {
        Play(STYPE.Bgm, clip, Loop);
    }

    public static void PlayBgm(string name, bool Loop = true)
    {
        PlayBgm(GetAudio(name), Loop);
    }

    public static void SetVolume(STYPE type, float Volume)
    {
        GetSource(type).volume = Volume;
    }

    public static float GetVolume(STYPE type)
    {
        return GetSource(type).volume;
    }

    public static string GetCurrentClipName(STYPE type)
    {
        if (GetSource(type).clip != null)
            return GetSource(type).clip.name;
        else
            return string.Empty;
    }

    public static AudioClip GetCurrentClip(STYPE type)
    {
        if (GetSource(type).clip != null)
            return GetSource(type).clip;
        else
            return null;
    }

    public static void SetMute(STYPE type, bool mute)
    {
        GetSource(type).mute = mute;
    }

    public static bool IsMute(STYPE type)
    {
        return GetSource(type).mute;
    }

    public static void Stop(STYPE type)
    {
        GetSource(type).Stop();
        // Clearing the clip makes GetCurrentClipName return an empty string after Stop.
        GetSource(type).clip = null;
    }

    public static bool IsPlaying(STYPE type)
    {
        return GetSource(type).isPlaying;
    }

    public static void SetPitch(STYPE type, float scale)
    {
        GetSource(type).pitch = scale;
    }

    public static AudioSource GetSource(STYPE type)
    {
        int idx = (int)type;
        if (m_Audio[idx] == null)
        {
            // The GameObject is named after the type and kept across scene loads, so its playback
            // carries on between scenes.
            GameObject obj = new GameObject(type.ToString());
            m_Audio[idx] = obj.AddComponent<AudioSource>();
            GameObject.DontDestroyOnLoad(obj);
        }

        return m_Audio[idx];
    }
}
