/*
 * Drives a colour over time from a gradient and passes each sample to UpdateColor, which does
 * nothing here so subclasses apply it. Co_Update, run through the base state machine, moves a 0 to
 * 1 time in direction m_Dir and at either end stops, wraps or reverses. Play, Stop and auto-play
 * on enable set time and direction, and m_IsPlaying lets callers wait with Wait.
 */
using UnityEngine;

public class ColorAnim : FSM
{
    public enum PlayType
    {
        Clamp,          // 한번 재생하고 멈춤
        Loop,           // 진행방향으로 루프 됨
        Mirror,         // 거울처럼 뒤집혀서 루프 됨
    }

    public float m_Duration;                                // 재생 시간
    public Gradient m_Gradient;                             // 그라디언트
    public PlayType m_Type;                                 // 재생 타입
    public bool m_AutoPlay = true;                          // 재생하기 자동 실행.
    public Color m_OriginColor = Color.white;               // 원래 색깔

    private float m_Time;
    protected bool m_IsPlaying;
    private int m_Dir = 1;

    public override void OnEnable()
    {
        // FSM's OnEnable starts m_State after the first Start; an empty state waits for Play.
        if (m_AutoPlay)
        {
            m_Dir = 1;
            m_Time = 0;
            m_State = "Co_Update";
        }
        else
        {
            m_State = string.Empty;
        }

        base.OnEnable();
    }

    public void Play(bool reverse = false)
    {
        if (reverse)
        {
            m_Dir = -1;
            // Reverse play starts at the end of the gradient and runs backwards.
            m_Time = 1;
        }

        else
        {
            m_Dir = 1;
            m_Time = 0;
        }

        StartState("Co_Update");
    }

    public void Stop(bool resetColor = true)
    {
        if (resetColor)
        {
            ResetColor();
        }
        StopState();
        m_IsPlaying = false;
    }

    public void ResetColor()
    {
        UpdateColor(m_OriginColor);
    }

    private System.Collections.IEnumerator Co_Update()
    {
        m_IsPlaying = true;

        while (true)
        {
            // With m_Duration 2 and a 0.5 s frame, time moves by 0.25 per frame.
            m_Time += Time.deltaTime * m_Dir / m_Duration;
            // The sample is clamped, so an overshoot still shows the end colour before the end
            // case is handled.
            UpdateColor(m_Gradient.Evaluate(Mathf.Clamp01(m_Time)));

            if (m_Time > 1 || m_Time < 0)
            {
                switch (m_Type)
                {
                    case PlayType.Clamp:
                        // Clearing m_IsPlaying lets Wait finish.
                        m_IsPlaying = false;
                        yield break;

                    case PlayType.Loop:
                        // Subtracting m_Dir * 10 throws time far past the opposite end before
                        // clamping, so forward play restarts at 0 and reverse at 1; e.g. 1.02 - 10
                        // clamps to 0.
                        m_Time = Mathf.Clamp01(m_Time - m_Dir * 10);
                        break;

                    case PlayType.Mirror:
                        // Clamping and flipping the direction makes playback bounce, e.g. 1.03
                        // becomes 1 and then decreases.
                        m_Time = Mathf.Clamp01(m_Time);
                        m_Dir *= -1;
                        break;
                }
            }

            yield return null;
        }
    }

    public bool IsPlaying()
    {
        return m_IsPlaying;
    }

    public System.Collections.IEnumerator Wait()
    {
        while (IsPlaying())
        {
            yield return null;
        }
    }

    public virtual void UpdateColor(Color c) { }
}
