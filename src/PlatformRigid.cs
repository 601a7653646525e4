using UnityEngine;

/// <summary>
/// A passenger that a MovingPlatform carries or pushes.
/// </summary>
public class PlatformRigid : MonoBehaviour
{
    public void Move(Vector3 velocity, bool standingOnPlatform)
    {
        transform.Translate(velocity, Space.World);
    }
}
