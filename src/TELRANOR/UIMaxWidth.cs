/*
 * Keeps a controlled RectTransform as wide as this object but never wider than maxWidth, updating
 * whenever this object's size changes.
 */
namespace TELRANOR
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    ///<summary>
    /// Set the width to the Given maxwidth value
    ///</summary>
    [RequireComponent(typeof(RectTransform))]
    [ExecuteInEditMode]
    public class UIMaxWidth : UIBehaviour
    {
        [SerializeField] private RectTransform controledRectTransform;
        [SerializeField, HideInInspector] private RectTransform rectTransform;

        [SerializeField] private float maxWidth = 10;

        protected override void Awake()
        {
            base.Awake();
            rectTransform = GetComponent<RectTransform>();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();

            float RTWidth = rectTransform.rect.width;
            // For example, if this object is 400 wide and maxWidth is 10, the width becomes 10; if
            // this object is 6 wide, it becomes 6.
            controledRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Min(maxWidth, RTWidth));
        }
    } 
}
