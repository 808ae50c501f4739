/*
 * Base for components that each report a position as a Vector3.
 */
using UnityEngine;

namespace FENRADEX.Core
{
    public abstract class PositionProvider : MonoBehaviour
    {
        public abstract Vector3 Position { get; }
    }
}
