/*
 * Exposes a static flag that turns true once the application starts quitting.
 */
using UnityEngine;

public class QuitChecker : MonoBehaviour
{
    public static bool m_IsQuitting;

    void Start()
    {
        m_IsQuitting = false;
    }

    void OnApplicationQuit()
    {
        m_IsQuitting = true;
    }
}
