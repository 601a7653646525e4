using UnityEngine;

/// <summary>
/// Common face of the game's animators. m_State is the state last played; Stop clears it so the
/// next Play of the same state starts it again.
/// </summary>
public abstract class IAnimator : MonoBehaviour
{
    public string m_State;

    public virtual void Awake()
    {
    }

    public abstract bool IsPlaying(int layer = 0);
    public abstract float GetNormalizedTime(int layer = 0);
    public abstract void Play(string state, int layer = 0);
    public abstract void Play(string state, int layer, float normalizedTime);
    public abstract void SetColor(Color color);
    public abstract bool FlipX { get; set; }
    public abstract bool FlipY { get; set; }
    public abstract float Speed { get; set; }

    public virtual void Stop()
    {
        m_State = string.Empty;
    }
}
