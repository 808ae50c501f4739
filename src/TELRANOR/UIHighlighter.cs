namespace TELRANOR
{
    using UnityEngine;

    /// <summary>
    /// Highlight a Object By re positioning it to the given target and simply resetting it the opposite way. 
    /// Can be used for Sorting in Canvas ie UI Comments
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class UIHighlighter : MonoBehaviour
    {
        [SerializeField] private RectTransform fogTransform;
        private Transform parentTransform;
        private int siblingIndex;

        public void Hightlight()
        {
            parentTransform = transform.parent;
            siblingIndex = transform.GetSiblingIndex();

            transform.SetParent(fogTransform.parent);
            transform.SetRightUnder(fogTransform);
        }

        public void Unhightlight()
        {
            transform.SetParent(parentTransform);
            transform.SetSiblingIndex(siblingIndex);
        }
    }
}
