using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class PanelUtil
{
    /// <summary>
    /// Shows the named panel and ends when the panel has hidden itself.
    /// </summary>
    public static IEnumerator UpdatePanel(string name)
    {
        GameObject panel = Finder.Find<Transform>(name).gameObject;
        panel.SetActive(true);
        yield return null;
        while (panel.activeSelf)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Makes the grid hold count copies of node, named node name plus index, and returns them in
    /// order.
    /// </summary>
    public static GameObject[] UpdateGrid(GridLayoutGroup grid, GameObject node, int count)
    {
        Transform tf = grid.transform;
        for (int i = tf.childCount - 1; i >= 0; --i)
        {
            if (tf.GetChild(i).gameObject != node)
            {
                Object.DestroyImmediate(tf.GetChild(i).gameObject);
            }
        }
        GameObject[] objs = new GameObject[count];
        for (int i = 0; i < count; ++i)
        {
            objs[i] = Object.Instantiate(node, tf);
            objs[i].name = node.name + i;
            objs[i].SetActive(true);
        }
        return objs;
    }
}
