using UnityEngine;

public static class CameraUtil
{
    /// <summary>
    /// 카메라의 크기 반환
    /// </summary>
    /// <returns>바운드</returns>
    public static Bounds GetBounds(Camera cam = null)
    {
        if (cam == null)
        {
            cam = GetMainCamera();
        }

        Vector3 size = Vector3.zero;
        // Orthographic only: orthographicSize is half the height. Example: size 5 at 16:9 gives 10
        // by about 17.78.
        size.y = cam.orthographicSize * 2;
        size.x = size.y * cam.aspect;
        // Infinite depth makes Contains tests ignore z.
        size.z = float.MaxValue;
        return new Bounds(cam.transform.position, size);
    }

    private static Camera m_UICamera;
    /// <summary>
    /// UI카메라 반환
    /// </summary>
    /// <returns>UI카메라</returns>
    public static Camera GetUICamera()
    {
        if (m_UICamera == null)
        {
            // Takes the worldCamera of whichever Canvas is found first and caches it.
            Canvas canvas = GameObject.FindObjectOfType<Canvas>();
            m_UICamera = canvas.worldCamera;
        }
        return m_UICamera;
    }

    private static Camera m_MainCamera;
    /// <summary>
    /// MainCamera 얻기
    /// </summary>
    /// <returns>Main Camera</returns>
    public static Camera GetMainCamera()
    {
        // Caches the camera because Camera.main does a lookup; a destroyed camera compares equal
        // to null and is fetched again.
        if (m_MainCamera == null)
        {
            m_MainCamera = Camera.main;
        }
        return m_MainCamera;
    }

    /// <summary>
    /// 마우스 위치 반환
    /// </summary>
    /// <returns>마우스포지션</returns>
    public static Vector3 GetMousePos(Camera cam = null)
    {
        if (cam == null)
        {
            cam = GetMainCamera();
        }
        // With a perspective camera, z=0 from mousePosition maps to the camera position; this
        // suits orthographic cameras.
        return cam.ScreenToWorldPoint(Input.mousePosition);
    }

    /// <summary>
    /// 시야각 절두식 모서리 레이 반환
    /// </summary>
    /// <param name="cam">시야각</param>
    /// <param name="corner">모서리 방향</param>
    /// <returns>시야각 모서리 레이</returns>
    public static Ray GetFrustrumCornerRay(Vector2 corner, Camera cam = null)
    {
        if (cam == null)
        {
            cam = GetMainCamera();
        }

        float dist = 1;
        float tanXY = dist * Mathf.Tan(cam.fieldOfView * .5f * Mathf.Deg2Rad);

        // Horizontal half-extent at distance 1 equals the vertical half-extent times aspect.
        float tanXZ = tanXY * cam.aspect;

        Vector3 vec = cam.transform.rotation * new Vector3(tanXZ * corner.x, tanXY * corner.y, dist);
        return new Ray(cam.transform.position, vec.normalized);
    }

    /// <summary>
    /// 월드 포지션상의 포인트를 다른 카메라로 투영된 포인트 반환
    /// </summary>
    /// <param name="point">형변환할 포인트.</param>
    /// <param name="originCam">형변환할 카메라</param>
    /// <param name="destCam">투영될 카메라</param>
    /// <returns>형변환 된 포인트</returns>
    public static Vector3 ConvertPoint(Vector3 point, Camera originCam, Camera destCam)
    {
        // Goes through viewport space, so the point keeps its relative screen position, and its
        // viewport z becomes the depth in destCam.
        Vector3 viewPoint = originCam.WorldToViewportPoint(point);
        return destCam.ViewportToWorldPoint(viewPoint);
    }
}
