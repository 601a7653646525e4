/*
 * Moves a platform built on RaycastController and carries the objects it touches. Move refreshes
 * the ray origins and casts rays against passengerMask to build a list of passenger moves. It then
 * moves the passengers flagged to go first, translates the platform, and moves the rest. Each
 * passenger is moved through its PlatformRigid component, cached in passengerDictionary on first
 * use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MovingPlatform : RaycastController
{
    /// <summary>
    /// One planned passenger move: the offset to apply, whether the passenger counts as standing on
    /// the platform, and whether it moves before the platform does.
    /// </summary>
    private struct PassengerMovement
    {
        public Transform transform;
        public Vector3 velocity;
        public bool standingOnPlatform;
        public bool moveBeforePlatform;
        public PassengerMovement(Transform _transform, Vector3 _velocity, bool _standingOnPlatform, bool _moveBeforePlatform)
        {
            transform = _transform;
            velocity = _velocity;
            standingOnPlatform = _standingOnPlatform;
            moveBeforePlatform = _moveBeforePlatform;
        }
    }

    public LayerMask passengerMask;

    /// <summary>
    /// When set, sideways motion pushes no passengers; only vertical pushes and riders on top are
    /// moved.
    /// </summary>
    public bool m_Through;

    List<PassengerMovement> passengerMovement;
    Dictionary<Transform, PlatformRigid> passengerDictionary = new Dictionary<Transform, PlatformRigid>();

    public void Move(Vector2 moveAmount)
    {
        UpdateRaycastOrigins();

        CalculatePassengerMovement(moveAmount);

        // Pushed passengers move first so they are out of the way before the platform translates.
        // Riders found by the last pass move after it.
        MovePassengers(true);
        transform.Translate(moveAmount);
        MovePassengers(false);
    }

    void MovePassengers(bool beforeMovePlatform)
    {
        foreach (PassengerMovement passenger in passengerMovement)
        {
            if (!passengerDictionary.ContainsKey(passenger.transform))
            {
                PlatformRigid controller = passenger.transform.GetComponent<PlatformRigid>();
                if (controller != null)
                {
                    passengerDictionary.Add(passenger.transform, controller);
                }
            }
            if (passenger.moveBeforePlatform == beforeMovePlatform)
            {
                passengerDictionary[passenger.transform].Move(passenger.velocity, passenger.standingOnPlatform);
            }
        }
    }

    void CalculatePassengerMovement(Vector3 velocity)
    {
        // Each transform is recorded once, so a passenger hit by several rays or passes gets only
        // the first move computed for it. The vertical pass runs first and takes priority.
        HashSet<Transform> movedPassengers = new HashSet<Transform>();
        passengerMovement = new List<PassengerMovement>();

        float directionX = Mathf.Sign(velocity.x);
        // Mathf.Sign(0) is 1, so a zero y velocity counts as upward in directionY.
        float directionY = Mathf.Sign(velocity.y);

        //竖方向移动引起的旅客
        if (velocity.y != 0)
        {
            // The ray length covers the move plus skinWidth, matching the skinWidth subtracted
            // from hit.distance below.
            float rayLength = Mathf.Abs(velocity.y) + skinWidth;

            for (int i = 0; i < verticalRayCount; i++)
            {
                Vector2 rayOrigin = (directionY == -1) ? raycastOrigins.bottomLeft : raycastOrigins.topLeft;
                rayOrigin += Vector2.right * (verticalRaySpacing * i);
                RaycastHit2D[] hits = Physics2D.RaycastAll(rayOrigin, Vector2.up * directionY, rayLength, passengerMask);

                foreach (RaycastHit2D hit in hits)
                {
                    // Hits at distance 0 are skipped, so colliders already overlapping the ray
                    // origin are not pushed.
                    if (hit && hit.distance != 0 && !movedPassengers.Contains(hit.transform))
                    {
                        movedPassengers.Add(hit.transform);
                        float pushX = (directionY == 1) ? velocity.x : 0;
                        // Only passengers above a rising platform also get its x motion. pushY is
                        // the platform's step minus the gap already between them; for example,
                        // velocity.y 0.5, hit.distance 0.2 and skinWidth 0.015 give 0.5 - 0.185 =
                        // 0.315.
                        float pushY = velocity.y - (hit.distance - skinWidth) * directionY;

                        passengerMovement.Add(new PassengerMovement(hit.transform, new Vector3(pushX, pushY), directionY == 1, true));
                    }
                }
            }
        }

        if (!m_Through)
        {
            //横方向移动引起的旅客
            if (velocity.x != 0)
            {
                float rayLength = Mathf.Abs(velocity.x) + skinWidth;

                for (int i = 0; i < horizontalRayCount; i++)
                {
                    Vector2 rayOrigin = (directionX == -1) ? raycastOrigins.bottomLeft : raycastOrigins.bottomRight;
                    rayOrigin += Vector2.up * (horizontalRaySpacing * i);
                    RaycastHit2D[] hits = Physics2D.RaycastAll(rayOrigin, Vector2.right * directionX, rayLength, passengerMask);

                    foreach (RaycastHit2D hit in hits)
                    {
                        if (hit && hit.distance != 0 && !movedPassengers.Contains(hit.transform))
                        {
                            movedPassengers.Add(hit.transform);
                            // pushX is the platform's step minus the existing gap. pushY is a
                            // fixed small downward value, and the passenger is not marked as
                            // standing on the platform.
                            float pushX = velocity.x - (hit.distance - skinWidth) * directionX;
                            float pushY = -0.0100f;

                            passengerMovement.Add(new PassengerMovement(hit.transform, new Vector3(pushX, pushY), false, true));
                        }
                    }
                }
            }
        }


        // && binds tighter than ||, so this covers a falling platform or purely sideways motion.
        // In both cases riders on top were not caught by the first pass.
        if (directionY == -1 || velocity.y == 0 && velocity.x != 0)
        {
            // A short upward ray from the top edge finds objects resting on the platform. They get
            // the platform's full offset and move after it.
            float rayLength = 0.02f;

            for (int i = 0; i < verticalRayCount; i++)
            {
                Vector2 rayOrigin = raycastOrigins.topLeft + Vector2.right * (verticalRaySpacing * i);
                RaycastHit2D[] hits = Physics2D.RaycastAll(rayOrigin, Vector2.up, rayLength, passengerMask);

                foreach (RaycastHit2D hit in hits)
                {
                    if (hit && hit.distance != 0 && !movedPassengers.Contains(hit.transform))
                    {
                        movedPassengers.Add(hit.transform);
                        float pushX = velocity.x;
                        float pushY = velocity.y;

                        passengerMovement.Add(new PassengerMovement(hit.transform, new Vector3(pushX, pushY), true, false));
                    }
                }
            }
        }
    }
}
