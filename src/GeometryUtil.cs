using UnityEngine;

public static class GeometryUtil
{
    /// <summary>
    /// The point where the ray meets the plane, taken along the ray's line.
    /// </summary>
    public static Vector3 RayCastToPlane(Ray ray, Plane plane)
    {
        float enter;
        plane.Raycast(ray, out enter);
        return ray.GetPoint(enter);
    }
}
