using UnityEngine;

/// <summary>
/// Runs the coroutine named by m_State as the current state. Start begins it, a re-enable after
/// Start begins it again, and StartState stops the running state and begins another.
/// </summary>
public class FSM : MonoBehaviour
{
    public string m_State;

    private bool m_bStarted;
    private Coroutine m_Co;

    public virtual void Start()
    {
        m_bStarted = true;
        StartState(m_State);
    }

    public virtual void OnEnable()
    {
        // The first enable comes before Start, which begins the state itself.
        if (m_bStarted)
        {
            StartState(m_State);
        }
    }

    public virtual void OnDisable()
    {
        StopState();
    }

    public void StartState(string state, params object[] args)
    {
        StopState();
        m_State = state;
        // An empty state starts nothing.
        if (string.IsNullOrEmpty(state))
        {
            return;
        }
        m_Co = StartCoroutine(state, args.Length > 0 ? args[0] : null);
    }

    public void StopState()
    {
        if (m_Co != null)
        {
            StopCoroutine(m_Co);
            m_Co = null;
        }
    }
}
