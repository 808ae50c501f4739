// Stands in for the Unity UI: ScrollRect, scroll positions as plain values that a drag moves by the content's hidden size.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField] RectTransform m_Content, m_Viewport;
        [SerializeField] bool m_Horizontal = true, m_Vertical = true;
        [SerializeField] float m_HorizontalNormalizedPosition, m_VerticalNormalizedPosition = 1;

        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
        public bool vertical { get => m_Vertical; set => m_Vertical = value; }
        public Vector2 velocity { get; set; }
        public float horizontalNormalizedPosition { get => m_HorizontalNormalizedPosition; set => m_HorizontalNormalizedPosition = value; }
        public float verticalNormalizedPosition { get => m_VerticalNormalizedPosition; set => m_VerticalNormalizedPosition = value; }

        public virtual void OnBeginDrag(PointerEventData eventData) => velocity = Vector2.zero;
        public virtual void OnEndDrag(PointerEventData eventData) { }
        /// <summary>
        /// Unity moves the content on a drag, elastically past the ends by default; this stub
        /// leaves the content still and only changes the stored positions, clamped to 0..1.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (m_Content == null) return;
            var view = (m_Viewport != null ? m_Viewport : (RectTransform)transform).rect;
            float hiddenX = m_Content.rect.width - view.width, hiddenY = m_Content.rect.height - view.height;
            if (m_Horizontal && hiddenX > 0) m_HorizontalNormalizedPosition = Mathf.Clamp01(m_HorizontalNormalizedPosition - eventData.delta.x / hiddenX);
            if (m_Vertical && hiddenY > 0) m_VerticalNormalizedPosition = Mathf.Clamp01(m_VerticalNormalizedPosition - eventData.delta.y / hiddenY);
        }
    }
}
