/*
 * Thin wrappers over SceneManager. LoadSceneAsync stores its AsyncOperation in m_Ao, which
 * IsLoading, GetProgress and SetSceneActivation then read, so those three must only be called
 * after it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneUtil
{
    public static AsyncOperation m_Ao;

    public static string GetActiveSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }

    public static void LoadScene(string SceneName, LoadSceneMode mode = LoadSceneMode.Single)
    {
        SceneManager.LoadScene(SceneName, mode);
    }

    public static void LoadSceneAsync(string SceneName, LoadSceneMode mode = LoadSceneMode.Single)
    {
        m_Ao = SceneManager.LoadSceneAsync(SceneName, mode);
    }

    public static void ResetScene()
    {
        LoadScene(GetActiveSceneName());
    }

    public static bool IsLoading()
    {
        // While scene activation is held back, Unity's load progress stops at 0.9, so a value
        // below 0.9 means the load is still running.
        return m_Ao.progress < 0.9f;
    }

    public static float GetProgress()
    {
        return m_Ao.progress;
    }

    public static void SetSceneActivation(bool active)
    {
        m_Ao.allowSceneActivation = active;
    }
}
