/*
 * Inspector attribute carrying a snap step and an angle range for a property drawer to read; the
 * defaults are a step of 1 over -180 to 180.
 */
using UnityEngine;

public class AngleAttribute : PropertyAttribute
{
    public readonly float snap;
    public readonly float min;
    public readonly float max;

    public AngleAttribute()
    {
        snap = 1f;
        min = -180f;
        max = 180f;
    }

    public AngleAttribute(float snap)
    {
        this.snap = snap;
        this.min = -180f;
        this.max = 180f;
    }
    
    public AngleAttribute(float snap, float min, float max)
    {
        this.snap = snap;
        this.min = min;
        this.max = max;
    }
}
