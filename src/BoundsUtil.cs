/*
 * Converts bounds between an unscaled local form and world space using only the transform's lossy
 * scale and position, with no rotation; WorldToLocal undoes LocalToWorld in reverse order.
 */
using UnityEngine;

public static class BoundsUtil
{
    /// <summary>
    /// 스케일이 적용된 바운드 반환
    /// </summary>
    /// <param name="tf">스케일이 적용될 객체</param>
    public static void LocalToWorld(Transform tf, ref Bounds bounds)
    {
        // Scale is applied before the position offset, e.g. center (1,0,0) with scale 2 at
        // position (5,0,0) becomes (7,0,0).
        bounds.center =
            new Vector3(
                bounds.center.x * tf.lossyScale.x,
                bounds.center.y * tf.lossyScale.y,
                bounds.center.z * tf.lossyScale.z);
        bounds.center += tf.position;

        bounds.size =
            new Vector3(
                bounds.size.x * tf.lossyScale.x,
                bounds.size.y * tf.lossyScale.y,
                bounds.size.z * tf.lossyScale.z);
    }

    /// <summary>
    /// 스케일이 제외된 바운드 반환
    /// </summary>
    /// <param name="tf">스케일이 적용될 객체</param>
    public static void WorldToLocal(Transform tf, ref Bounds bounds)
    {
        // Position is removed before dividing by scale, the reverse of LocalToWorld; a zero scale
        // component gives infinite or NaN values.
        bounds.center -= tf.position;

        bounds.center =
            new Vector3(
                bounds.center.x / tf.lossyScale.x,
                bounds.center.y / tf.lossyScale.y,
                bounds.center.z / tf.lossyScale.z);

        bounds.size =
            new Vector3(
                bounds.size.x / tf.lossyScale.x,
                bounds.size.y / tf.lossyScale.y,
                bounds.size.z / tf.lossyScale.z);
    }

}
