/*
 * Mirrors objects horizontally by the sign of their x scale, and works out per-frame steps toward
 * a target. The flip state is read from lossyScale, so a parent's negative scale counts. Only
 * localScale is ever changed, by negating its x.
 */
using UnityEngine;

public static class TfUtil {

    public static void SetFlipX(GameObject Obj, bool bFlip) {
        SetFlipX(Obj.transform, bFlip);
    }

    /// <summary>
    /// Negates local x only when the world sign differs from the request, so repeating a call with
    /// the same bFlip changes nothing.
    /// </summary>
    public static void SetFlipX(Transform Obj, bool bFlip) {
        if (!bFlip) {
            if (Obj.lossyScale.x < 0) {
                Vector3 s = Obj.localScale;
                s.x *= -1;
                Obj.localScale = s;
            }
        }
        if (bFlip) {
            if (Obj.lossyScale.x > 0) {
                Vector3 s = Obj.localScale;
                s.x *= -1;
                Obj.localScale = s;
            }
        }
    }

    public static bool IsFlipX(GameObject Obj) {
        return IsFlipX(Obj.transform);
    }
    public static bool IsFlipX(Transform Obj) {
        bool bFlip = false;
        if (Obj.lossyScale.x < 0) {
            bFlip = true;
        }
        return bFlip;
    }
    public static int GetFlipXDir(GameObject Obj) {
        return GetFlipXDir(Obj.transform);
    }
    
    /// <summary>
    /// Gives -1 for a mirrored object and 1 otherwise, including when the x scale is zero.
    /// </summary>
    public static int GetFlipXDir(Transform tf) {
        if (tf.lossyScale.x < 0) {
            return -1;
        } else {
            return 1;
        }
    }
    
    /// <summary>
    /// Returns this frame's displacement, not a new position. The speed is the remaining gap times
    /// speed, but never below minSpeed per second. For example, a gap of 10 with speed 2 and
    /// deltaTime 0.1 gives a step of 2. When the step would pass the target, the result is zero.
    /// </summary>
    public static Vector3 SmoothMoveTo(Vector3 startPos, Vector3 endPos, float speed, float minSpeed, float deltaTime) {
        Vector3 toward = endPos - startPos;
        Vector3 velocity = toward * speed;
        if (velocity.magnitude < minSpeed) {
            velocity = toward.normalized * minSpeed;
        }
        velocity *= deltaTime;
        if (velocity.magnitude > toward.magnitude) {
            velocity = Vector3.zero;
        }
        return velocity;
    }

    public static Vector2 SmoothMoveTo(Vector2 startPos, Vector2 endPos, float speed, float minSpeed, float deltaTime) {
        Vector2 toward = endPos - startPos;
        Vector2 velocity = toward * speed;
        if (velocity.magnitude < minSpeed) {
            velocity = toward.normalized * minSpeed;
        }
        velocity *= deltaTime;
        if (velocity.magnitude > toward.magnitude) {
            velocity = Vector2.zero;
        }
        return velocity;
    }
}
