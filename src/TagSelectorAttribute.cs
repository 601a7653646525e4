/*
 * Property attribute carrying one UseDefaultTagFieldDrawer flag, false by default.
 */
using UnityEngine;

public class TagSelectorAttribute : PropertyAttribute
{
    public bool UseDefaultTagFieldDrawer = false;
}
