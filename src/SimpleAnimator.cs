/*
 * Frame-by-frame sprite animation. SimpleAniClip holds an ordered sprite array, a per-frame delay
 * and a loop flag. SimpleAnimator maps state names to clips, advances a normalized time in
 * FixedUpdate and picks the sprite from it. Play switches the clip and sets the time. The Play
 * overload without a time ignores requests for the current state, so repeated calls don't restart
 * it. Non-looping clips clamp at either end and then report that they are not playing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SimpleAniClip : MonoBehaviour
{
    public bool m_Loop = true;
    public float m_Delay = 0.1f;
    public Sprite[] m_Sprite = new Sprite[0];

    public void AddSprite(Sprite sprite)
    {
        m_Sprite = ArrayUtil.AddArray<Sprite>(m_Sprite, sprite);
    }

    public void IntSort()
    {
        // Orders by the first run of digits in each sprite name, so "run_2" comes before "run_10".
        // If either name has no digits, the pair compares equal.
        Array.Sort(m_Sprite, (a, b) => {
            int val1;
            int val2;
            if (int.TryParse(System.Text.RegularExpressions.Regex.Match(a.name, "\\d+").Value, out val1)
                && int.TryParse(System.Text.RegularExpressions.Regex.Match(b.name, "\\d+").Value, out val2))
                return val1.CompareTo(val2);
            return 0;
        });
    }

    //스프라이트 이름으로 정렬
    public void StringSort()
    {
        // Plain string comparison puts "run_10" before "run_2", unlike IntSort.
        Array.Sort(m_Sprite, (a, b) => {
            return a.name.CompareTo(b.name);
        });
    }
}

public class SimpleAnimator : IAnimator
{    
    public SpriteRenderer m_Sr;
    public float m_Speed = 1.0f;
    public ZAniState[] m_States;    //상태

    Dictionary<string, SimpleAniClip> m_ClipDic = new Dictionary<string, SimpleAniClip>();  //상태별 클립 딕셔너리
    SimpleAniClip m_CurrentClip;    //현재 클립
    float m_NormalizeTime;          //정규화된 시간
    bool m_IsPlaying;

    public override void Awake()
    {
        base.Awake();
        if (m_Sr == null)
            m_Sr = GetComponentInChildren<SpriteRenderer>();

        // Dictionary.Add throws on a duplicate state name, so each state in m_States must be
        // unique.
        for (int i = 0; i < m_States.Length; i++)
            m_ClipDic.Add(m_States[i].state, m_States[i].clip);
    }

    void Start()
    {
        // Starts whatever state m_State holds, from time 0.
        Play(m_State, 0, 0.0f);     //초기상태 플레이
    }

    void FixedUpdate()
    {
        if (m_CurrentClip != null)
        {
            // GetDelay gives the share of the clip played per second: 8 sprites at a 0.1 delay
            // give 1/8/0.1 = 1.25, so one pass takes 0.8 seconds at speed 1.
            m_NormalizeTime += GetDelay() * m_Speed * Time.fixedDeltaTime;
            UpdateFrame();
        }
    }

    private float GetDelay()
    {
        return 1.0f / m_CurrentClip.m_Sprite.Length / m_CurrentClip.m_Delay;
    }

    public override bool IsPlaying(int layer = 0)
    {
        return m_IsPlaying;
    }

    public override float GetNormalizedTime(int layer = 0)
    {
        return m_NormalizeTime;
    }

    public override void Play(string state, int layer, float normalizedTime)
    {
        SimpleAniClip clip;
        if (m_ClipDic.TryGetValue(state, out clip))
        {
            m_State = state;
            m_CurrentClip = clip;
            m_IsPlaying = true;
            m_NormalizeTime = normalizedTime;
            UpdateFrame();
        }
        else
        {
            // An unknown state clears m_State but leaves the previous clip and time running.
            m_State = string.Empty;
        }
    }

    public override void Play(string state, int layer = 0)
    {
       if(m_State != state)
            Play(state, layer, 0.0f);
    }

    // Animation Event
    public void EventPlay(string state)
    {
        // Plays only while the object is active in the hierarchy.
        if (gameObject.activeInHierarchy)
            Play(state, 0, 0.0f);
    }

    public override bool FlipX
    {
        get { return m_Sr.flipX; }
        set { m_Sr.flipX = value; }
    }

    public override bool FlipY
    {
        get { return m_Sr.flipY; }
        set { m_Sr.flipY = value;}
    }

    public override void Stop()
    {
        m_State = string.Empty;
        m_CurrentClip = null;
        m_IsPlaying = false;
    }

    public override float Speed
    {
        get { return m_Speed; }
        set { m_Speed = value; }
    }

    public override void SetColor(Color color)
    {
        m_Sr.color = color;
    }

    void UpdateFrame()
    {
        if (m_CurrentClip == null)
            return;

        SetSprite(m_CurrentClip.m_Sprite);
    }

    void SetSprite(Sprite[] arr)
    {
        if (arr.Length == 0)
            return;

        if (m_CurrentClip.m_Loop)
        {
            // Looping wraps straight to the other end; any overshoot is not carried over.
            if (m_NormalizeTime > 1.0f)
                m_NormalizeTime = 0.0f;
            else if (m_NormalizeTime < 0.0f)
                m_NormalizeTime = 1.0f;

        }
        else
        {
            if (m_NormalizeTime > 1.0f)
            {
                m_NormalizeTime = 1.0f;
                m_IsPlaying = false;
            }
            else if (m_NormalizeTime < 0.0f)
            {
                m_NormalizeTime = 0.0f;
                m_IsPlaying = false;
            }
        }

        // The time is scaled by the sprite count, rounded and clamped. With 4 sprites, time 0.3
        // gives round(1.2) = 1, and time 0.9 gives round(3.6) = 4, clamped to 3.
        int idx = Mathf.Clamp(Mathf.RoundToInt(Mathf.Lerp(0f, m_CurrentClip.m_Sprite.Length, m_NormalizeTime)), 0, m_CurrentClip.m_Sprite.Length - 1);
        m_Sr.sprite = arr[idx];
    }

    public void AddState(SimpleAniClip clip)
    {
        ZAniState state;
        state = new ZAniState();
        state.clip = clip;
        // Text after the first '@' in the clip name becomes the state name, so "Hero@Run" gives
        // "Run". Without an '@', the whole name is used.
        int idx = clip.name.IndexOf('@');
        if (idx == -1)
            state.state = clip.name;
        else
            state.state = clip.name.Substring(idx + 1);

        m_States = ArrayUtil.AddArray<ZAniState>(m_States, state);
    }
}
