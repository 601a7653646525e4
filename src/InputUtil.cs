/*
 * Static helpers that filter Unity's current touches by phase. "Down" means Began, "stay" means
 * Began, Stationary or Moved, and "up" means Ended or Canceled. Each group comes in three forms:
 * one returns the first matching touch in touch-index order, one returns every match as an array,
 * and one looks for a given fingerId. Nothing is stored between calls; each call reads Input for
 * the current frame.
 */
using System.Collections.Generic;
using UnityEngine;

public static class InputUtil
{
    public static bool GetTouchDown(out Touch touch)
    {
        // The out parameter must be assigned on every path, so on false the caller gets a default
        // Touch rather than a real one.
        touch = new Touch();
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase != TouchPhase.Began)
            {
                continue;
            }

            // Returns on the first match, so when several fingers land in the same frame only the
            // one with the lowest touch index is reported.
            touch = Input.GetTouch(i);
            return true;
        }

        return false;
    }

    public static bool GetTouchStay(out Touch touch)
    {
        touch = new Touch();
        for (int i = 0; i < Input.touchCount; i++)
        {
            // The nested checks accept a touch whose phase is Began, Stationary or Moved and skip
            // any other phase. A touch that starts this frame therefore counts as both down and
            // stay.
            if (Input.GetTouch(i).phase != TouchPhase.Began)
            {
                if (Input.GetTouch(i).phase != TouchPhase.Stationary)
                {
                    if (Input.GetTouch(i).phase != TouchPhase.Moved)
                    {
                        continue;
                    }
                }
            }

            touch = Input.GetTouch(i);
            return true;
        }

        return false;
    }

    public static bool GetTouchUp(out Touch touch)
    {
        touch = new Touch();
        for (int i = 0; i < Input.touchCount; i++)
        {
            // Canceled is grouped with Ended, so a touch the system aborts is reported as released
            // too.
            if (Input.GetTouch(i).phase != TouchPhase.Ended)
            {
                if (Input.GetTouch(i).phase != TouchPhase.Canceled)
                {
                    continue;
                }
            }

            touch = Input.GetTouch(i);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Collects every touch that began this frame. For example, two fingers landing together give a
    /// two-element array, where the out-parameter overload would return only the first.
    /// </summary>
    public static Touch[] GetTouchDown()
    {
        List<Touch> touches = new List<Touch>();
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase != TouchPhase.Began)
            {
                continue;
            }

            touches.Add(Input.GetTouch(i));
        }

        // Both branches return an array, so with no matches the caller gets an empty array, never
        // null.
        if (touches.Count != 0)
        {
            return touches.ToArray();
        }

        return new Touch[0];
    }

    public static Touch[] GetTouchStay()
    {
        List<Touch> touches = new List<Touch>();
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase != TouchPhase.Began)
            {
                if (Input.GetTouch(i).phase != TouchPhase.Stationary)
                {
                    if (Input.GetTouch(i).phase != TouchPhase.Moved)
                    {
                        continue;
                    }
                }
            }

            touches.Add(Input.GetTouch(i));
        }

        if (touches.Count != 0)
        {
            return touches.ToArray();
        }

        return new Touch[0];
    }

    public static Touch[] GetTouchUp()
    {
        List<Touch> touches = new List<Touch>();
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase != TouchPhase.Ended)
            {
                if (Input.GetTouch(i).phase != TouchPhase.Canceled)
                {
                    continue;
                }
            }

            touches.Add(Input.GetTouch(i));
        }

        if (touches.Count != 0)
        {
            return touches.ToArray();
        }

        return new Touch[0];
    }

    public static bool GetTouchDown(out Touch touch, int id)
    {
        touch = new Touch();
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase != TouchPhase.Began)
            {
                continue;
            }

            // The phase filter runs first, so a finger with the given id that is in some other
            // phase is skipped and the method returns false.
            if (Input.GetTouch(i).fingerId == id)
            {
                touch = Input.GetTouch(i);
                return true;
            }
        }

        return false;
    }

    public static bool GetTouchStay(out Touch touch, int id)
    {
        touch = new Touch();
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase != TouchPhase.Began)
            {
                if (Input.GetTouch(i).phase != TouchPhase.Stationary)
                {
                    if (Input.GetTouch(i).phase != TouchPhase.Moved)
                    {
                        continue;
                    }
                }
            }

            // The id is compared to fingerId, which stays the same for a finger across frames,
            // unlike the index passed to GetTouch.
            if (Input.GetTouch(i).fingerId == id)
            {
                touch = Input.GetTouch(i);
                return true;
            }
        }

        return false;
    }

    public static bool GetTouchUp(out Touch touch, int id)
    {
        touch = new Touch();
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase != TouchPhase.Ended)
            {
                if (Input.GetTouch(i).phase != TouchPhase.Canceled)
                {
                    continue;
                }
            }

            if (Input.GetTouch(i).fingerId == id)
            {
                touch = Input.GetTouch(i);
                return true;
            }
        }

        return false;
    }
}
