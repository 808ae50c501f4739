using UnityEngine;

namespace TELRANOR
{
    public static class TransformHelper
    {
        public static void SetWidth(this RectTransform rectTransform, float width)
        {
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        }

        public static void SetHeight(this RectTransform rectTransform, float height)
        {
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        }

        public static void SetSize(this RectTransform rectTransform, Vector2 size)
        {
            rectTransform.SetWidth(size.x);
            rectTransform.SetHeight(size.y);
        }

        /// <summary>
        /// Moves a sibling of target to the place right after it, so it is drawn just over it.
        /// </summary>
        public static void SetRightUnder(this Transform transform, Transform target)
        {
            int targetIndex = target.GetSiblingIndex();
            transform.SetSiblingIndex(transform.GetSiblingIndex() < targetIndex ? targetIndex : targetIndex + 1);
        }
    }
}
