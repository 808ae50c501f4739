using UnityEngine;

namespace TELRANOR
{
    /// <summary>
    /// Holds the outline's render texture and hands it out.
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
