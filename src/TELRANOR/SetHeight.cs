/*
 * Keeps this RectTransform's height at the reference height plus an offset, every frame, even in
 * the editor.
 */
using UnityEngine;

namespace TELRANOR
{
    [ExecuteInEditMode]
    public class SetHeight : MonoBehaviour
    {
        [SerializeField]
        private RectTransform refTrans = null;

        [SerializeField]
        private float delta = 0f;

        private void Update()
        {
            var trans = GetComponent<RectTransform>();
            var sizeDelta = trans.sizeDelta;
            // Example: reference height 100 and delta 20 give 120.
            sizeDelta.y = refTrans.sizeDelta.y + delta;
            trans.sizeDelta = sizeDelta;
        }
    }
}
