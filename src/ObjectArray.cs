/*
 * Wraps an object array with index-checked, optionally typed access. An index at or past the end,
 * or an unset array, yields null or default.
 */
using UnityEngine;

public struct ObjectArray
{
    public void SetValue(params object[] objs)
    {
        objects = objs;
    }

    public object GetValue(int i)
    {
        if (!ExistValue(i))
        {
            return null;
        }

        return objects[i];
    }

    public T GetValue<T>(int i)
    {
        object o = GetValue(i);
        if (o != null)
        {
            // The cast throws InvalidCastException when the stored value is not a T. A stored null
            // returns default(T).
            return (T)o;
        }

        return default(T);
    }

    public bool ExistValue(int i)
    {
        if (objects != null && i < objects.Length)
        {
            return true;
        }

        return false;
    }

    public bool TryGetValue(int i, out object o)
    {
        o = null;

        // Returns true whenever the index exists, even if the value stored there is null.
        if (ExistValue(i))
        {
            o = GetValue(i);
            return true;
        }

        return false;
    }

    public bool TryGetValue<T>(int i, out T t)
    {
        t = default(T);

        object o;
        if (TryGetValue(i, out o))
        {
            t = GetValue<T>(i);
            return true;
        }

        return false;
    }

    public object[] objects;
}
