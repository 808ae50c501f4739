/*
 * Exposes an outline system, a RawImage, a texture and before/after render events as serialized
 * fields, with a LateUpdate hook whose body runs no code.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace TELRANOR
{
    public class OutlineSystemTesting : MonoBehaviour
    {
        [SerializeField] OutlineSystem outlineSystem;
        [SerializeField] RawImage rawImage;
        Texture outlineTexture;
        [SerializeField] UnityEvent onBeforeRenderOutline = new UnityEvent();
        [SerializeField] UnityEvent onAfterRenderOutline = new UnityEvent();

        public void LateUpdate()
        {
        }
    }
}
