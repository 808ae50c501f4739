/*
 * Each LateUpdate moves this transform to the first or last place among its siblings, so it keeps
 * that draw order even after other siblings are reordered.
 */
using UnityEngine;

namespace TELRANOR
{
    public class ExtremeSilblingIndex : MonoBehaviour
    {
        [SerializeField]
        private IndexType indexType;

        public void LateUpdate()
        {
            switch (indexType)
            {
                case IndexType.Last:
                    transform.SetAsLastSibling();
                    break;
                case IndexType.First:
                    transform.SetAsFirstSibling();
                    break;

            }
        }

        private enum IndexType
        {
            Last,
            First
        }
    }

}
