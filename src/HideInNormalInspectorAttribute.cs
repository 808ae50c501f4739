/*
 * Marks a field the inspector shows only in its debug mode, not in the normal view.
 */
using UnityEngine;

public class HideInNormalInspectorAttribute : PropertyAttribute
{
}
