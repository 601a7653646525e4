/*
 * Computes ray origins and ray spacing for raycasting against a box collider. The collider bounds
 * are shrunk by skinWidth on every side, and the corners are stored in raycastOrigins. The spacing
 * spreads the configured ray counts evenly across the shrunk height and width. In edit mode, the
 * selected object shows short red lines where the horizontal and vertical rays start.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider2D))]
public class RaycastController : MonoBehaviour {

	public const float skinWidth = .01f;
	public const float debugLineLength = 0.16f;
	public int horizontalRayCount = 3;
	public int verticalRayCount = 3;
	
	[HideInInspector]
	public float horizontalRaySpacing;
	[HideInInspector]
	public float verticalRaySpacing;
	
	[HideInInspector]
	public BoxCollider2D collider;
	public RaycastOrigins raycastOrigins;

    public virtual void Start()
    {
        CalculateRaySpacing();
    }

    public void UpdateRaycastOrigins()
    {
        Bounds bounds = this.GetCol().bounds;
        // Expanding by a negative amount shrinks the box: -0.02 removes skinWidth from each side,
        // so the origins sit just inside the collider.
        bounds.Expand(skinWidth * -2);

        raycastOrigins.bottomLeft = new Vector2(bounds.min.x, bounds.min.y);
        raycastOrigins.bottomRight = new Vector2(bounds.max.x, bounds.min.y);
        raycastOrigins.topLeft = new Vector2(bounds.min.x, bounds.max.y);
        raycastOrigins.topRight = new Vector2(bounds.max.x, bounds.max.y);
    }

    public Collider2D GetCol()
    {
        // The BoxCollider2D is looked up on first use and cached, so this works before Start runs,
        // as in edit-mode gizmo drawing.
        if (collider == null)
               collider = GetComponent<BoxCollider2D>();

        return collider;
    }
	
	public void CalculateRaySpacing()
	{
		Bounds bounds = this.GetCol().bounds;
		bounds.Expand(skinWidth * -2);	
		
		// Rays run from one edge to the other inclusive: with a shrunk height of 1.0 and 3 rays,
		// the spacing is 0.5, giving rays at 0, 0.5 and 1.0.
		horizontalRaySpacing = bounds.size.y / (horizontalRayCount - 1);
		verticalRaySpacing = bounds.size.x / (verticalRayCount - 1);
	}
	
	public struct RaycastOrigins
	{
		public Vector2 topLeft, topRight;
		public Vector2 bottomLeft, bottomRight;	
	}

    public void OnDrawGizmosSelected()
    {
        // Nothing is drawn in play mode. In edit mode both spacing and origins are recomputed on
        // every draw, because Start has not run.
        if(Application.isPlaying)
            return;

        CalculateRaySpacing();
        UpdateRaycastOrigins();

        Gizmos.color = Color.red;

        for (int i = 0; i < horizontalRayCount; i++)
        {
            Vector2 origin = raycastOrigins.bottomRight;
            origin += Vector2.up * (horizontalRaySpacing * i);
            Gizmos.DrawLine(origin, origin + (Vector2.right * debugLineLength));
        }

        for (int i = 0; i < verticalRayCount; i++)
        {
            Vector2 origin = raycastOrigins.bottomLeft;
            origin += Vector2.right * (verticalRaySpacing * i);
            Gizmos.DrawLine(origin, origin + (Vector2.down * debugLineLength));
        }
    }
}
