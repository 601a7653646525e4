/*
 * Keeps ints, floats and strings in three in-memory dictionaries by key, plus int listeners by
 * key. Save writes all three to a tab-separated text file. Load clears everything, listeners
 * included, and refills the values from that file. Only int writes notify listeners: both AddInt
 * overloads go through SetInt, while SetFloat and SetString notify no one. The three types have
 * separate key spaces, so one key can hold both an int and a float.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The saved game values by key, typed as GSType, kept in one file under persistentDataPath.
/// Int listeners hear every SetInt and AddInt of their key.
/// </summary>
public static class GameState
{
    private static Dictionary<string, int> m_Int = new Dictionary<string, int>();
    private static Dictionary<string, float> m_Float = new Dictionary<string, float>();
    private static Dictionary<string, string> m_String = new Dictionary<string, string>();
    /// <summary>
    /// Each key holds one multicast delegate, combined with + and -.
    /// </summary>
    private static Dictionary<string, UnityAction<int>> m_IntAction = new Dictionary<string, UnityAction<int>>();

    private static string GetPath()
    {
        return Path.Combine(Application.persistentDataPath, "GameState.txt");
    }

    public static int GetInt(string key, int def = 0)
    {
        int value;
        // A missing key returns def without storing it.
        return m_Int.TryGetValue(key, out value) ? value : def;
    }

    public static void SetInt(string key, int value)
    {
        m_Int[key] = value;
        UnityAction<int> action;
        // The null check is needed because removing a key's last listener leaves null stored for
        // that key.
        if (m_IntAction.TryGetValue(key, out action) && action != null)
        {
            action(value);
        }
    }

    public static void AddInt(string key, int value = 1)
    {
        // A missing key counts as 0, so AddInt("Gold", 5) on an empty state stores 5.
        SetInt(key, GetInt(key) + value);
    }

    public static void AddInt(string key, int value, int min, int max)
    {
        // Summed in long so adding to a value near the cap cannot overflow before the clamp.
        long sum = (long)GetInt(key) + value;
        // For example, 2147483000 plus 1000 with max int.MaxValue gives 2147484000 as a long,
        // which is clamped to 2147483647.
        SetInt(key, (int)System.Math.Max(min, System.Math.Min(max, sum)));
    }

    public static float GetFloat(string key, float def = 0f)
    {
        float value;
        return m_Float.TryGetValue(key, out value) ? value : def;
    }

    public static void SetFloat(string key, float value)
    {
        m_Float[key] = value;
    }

    public static string GetString(string key, string def = "")
    {
        string value;
        return m_String.TryGetValue(key, out value) ? value : def;
    }

    public static void SetString(string key, string value)
    {
        m_String[key] = value;
    }

    public static void SetIntAction(string key, UnityAction<int> action)
    {
        UnityAction<int> old;
        m_IntAction.TryGetValue(key, out old);
        // Combining with a null old delegate gives just the action. Adding the same action twice
        // makes it run twice on each change.
        m_IntAction[key] = old + action;
    }

    public static void RemoveIntAction(string key, UnityAction<int> action)
    {
        UnityAction<int> old;
        if (m_IntAction.TryGetValue(key, out old))
        {
            // Subtraction removes the last matching registration; once none are left, null is
            // stored.
            m_IntAction[key] = old - action;
        }
    }

    /// <summary>
    /// One line a value: type, key and value split by tabs.
    /// </summary>
    public static void Save()
    {
        var lines = new List<string>();
        foreach (var pair in m_Int)
            lines.Add(GSType.Int + "\t" + pair.Key + "\t" + pair.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        foreach (var pair in m_Float)
            lines.Add(GSType.Float + "\t" + pair.Key + "\t" + pair.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        foreach (var pair in m_String)
            lines.Add(GSType.String + "\t" + pair.Key + "\t" + pair.Value);
        // The whole file is rewritten with the current values on each save.
        File.WriteAllLines(GetPath(), lines);
    }

    /// <summary>
    /// Starts a session from the saved file: earlier values and listeners are dropped.
    /// </summary>
    public static void Load()
    {
        m_Int.Clear();
        m_Float.Clear();
        m_String.Clear();
        // Listeners are cleared too, so anything registered before Load must register again.
        m_IntAction.Clear();
        if (!File.Exists(GetPath()))
        {
            return;
        }
        foreach (string line in File.ReadAllLines(GetPath()))
        {
            string[] part = line.Split('\t');
            // Lines with fewer than three fields are skipped.
            if (part.Length < 3)
            {
                continue;
            }
            // An unknown type name, or a number that does not parse, throws here and ends the
            // load, keeping the values read before that line.
            switch ((GSType)System.Enum.Parse(typeof(GSType), part[0]))
            {
                case GSType.Int:
                    m_Int[part[1]] = int.Parse(part[2], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case GSType.Float:
                    m_Float[part[1]] = float.Parse(part[2], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case GSType.String:
                    m_String[part[1]] = part[2];
                    break;
            }
        }
    }
}
