using UnityEngine;
using UnityEngine.Events;

public class AutoSave : MonoBehaviour
{
    // 종료 되기 전 세이브할 게임정보
    public UnityAction m_SaveAction;

    // 인스턴스
    private static AutoSave m_Inst;

    /// <summary>
    /// 인스턴스 반환
    /// </summary>
    public static AutoSave GetInst()
    {
        if (m_Inst == null)
        {
            // Cached after the first scene lookup; returns null when no AutoSave exists.
            m_Inst = FindObjectOfType<AutoSave>();
        }
        return m_Inst;
    }

    /// <summary>
    /// 종료시 데이터 저장.
    /// </summary>
    public void OnApplicationQuit()
    {
        if (m_SaveAction != null)
        {
            m_SaveAction();
        }

        GameState.Save();
    }

    /// <summary>
    /// Mobile platforms can kill a paused app without a quit call, so saving also happens on pause.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            m_SaveAction?.Invoke();
            GameState.Save();
        }
    }
}
