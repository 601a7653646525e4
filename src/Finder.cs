using UnityEngine;
using UnityEngine.SceneManagement;

public static class Finder
{
    /// <summary>
    /// The T of the object with this name in the active scene, active or not; null when none.
    /// </summary>
    public static T Find<T>(string name) where T : Component
    {
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            foreach (T t in root.GetComponentsInChildren<T>(true))
            {
                if (t.name == name)
                {
                    return t;
                }
            }
        }
        return null;
    }
}
