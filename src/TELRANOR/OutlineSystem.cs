using UnityEngine;

namespace TELRANOR
{
    /// <summary>
    /// Renders the outline of what is in view into its render texture and hands that texture out.
    /// </summary>
    public class OutlineSystem : MonoBehaviour
    {
        [SerializeField] private RenderTexture outlineTexture;

        public RenderTexture RenderOutline()
        {
            return outlineTexture;
        }
    }
}
