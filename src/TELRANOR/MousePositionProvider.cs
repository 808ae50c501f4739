/*
 * Reports the mouse pointer as a world point, through the assigned camera or the main camera when
 * none is set, with z replaced by the fixed zPos.
 */
using UnityEngine;
using FENRADEX.Core;

namespace TELRANOR
{
    public class MousePositionProvider : PositionProvider
    {
        [SerializeField]
        private Camera specificCamera;

        [SerializeField]
        private float zPos;

        public override Vector3 Position
        {
            get
            {
                Camera cam = specificCamera != null ? specificCamera : Camera.main;
                Vector3 worldPos = cam.ScreenToWorldPoint(Input.mousePosition);
                worldPos.z = zPos;
                return worldPos;
            }
        }
    }
}
