/*
 * Random helpers that pick a point on a horizontal ring around a transform, a point inside bounds,
 * or run a probability check.
 */
using UnityEngine;

public static class RandomUtil
{
    public static Vector3 RandomDest(Transform tf, float min, float max)
    {
        Vector3 v = Random.insideUnitSphere;
        // Zeroing y keeps the direction in the XZ plane, and the point lands between min and max
        // away from the position.
        v.y = 0;
        return tf.position + v.normalized
            * Random.Range(min, max);
    }

    public static void RandomDestDrawGizmos(Transform tf, float min, float max)
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(tf.position, min);
        Gizmos.DrawWireSphere(tf.position, max);
    }

    public static Vector3 RandomByBounds(Bounds b)
    {
        return new Vector3(Random.Range(b.min.x, b.max.x),
            Random.Range(b.min.y, b.max.y),
            Random.Range(b.min.z, b.max.z));
    }

    public static bool CheckRate(float rate)
    {
        return Random.Range(0.0f, 1.0f) < rate;
    }

    /// <summary>
    /// CheckPercent(25) becomes CheckRate(0.25), which is true when a draw from 0 to 1 is below
    /// 0.25.
    /// </summary>
    public static bool CheckPercent(float percent)
    {
        return CheckRate(percent / 100.0f);
    }
}
