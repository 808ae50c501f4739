// Stands in for the Unity engine: Transform (the object tree, sibling order, plain positions) and RectTransform (plain UI sizes).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        // Plain world values: a child's position is its parent's plus its own (no rotation or scale applied).
        public Vector3 position
        {
            get => parentTransform != null ? parentTransform.position + m_LocalPosition : m_LocalPosition;
            set => m_LocalPosition = parentTransform != null ? value - parentTransform.position : value;
        }
        public Quaternion rotation
        {
            get => parentTransform != null ? parentTransform.rotation * m_LocalRotation : m_LocalRotation;
            set => m_LocalRotation = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value;
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform != null ? parentTransform.root : this;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            // Only the plain summed position is kept when worldPositionStays is true; rotation and
            // scale stay local, where Unity also keeps their world values.
            var world = position;
            Engine.SetParent(this, parent);
            if (worldPositionStays) position = world;
        }

        List<Transform> Siblings => parentTransform != null ? parentTransform.children : Engine.SceneOf(gameObject).roots.ConvertAll(g => g.transform);
        public int GetSiblingIndex() => Siblings.IndexOf(this);
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) { Engine.SetRootIndex(gameObject, index); return; }
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(System.Math.Max(0, System.Math.Min(index, parentTransform.children.Count)), this);
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        [SerializeField] Vector2 m_AnchoredPosition;
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition { get => m_AnchoredPosition; set => m_AnchoredPosition = value; }
        public Vector2 sizeDelta { get => m_SizeDelta; set { if (m_SizeDelta == value) return; m_SizeDelta = value; Engine.DimensionsChanged(this); } }
        // Sizes are plain values: the rect is the size around the pivot, anchors are taken as one point.
        public Rect rect => new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);
        public Vector2 offsetMin
        {
            get => new Vector2(m_AnchoredPosition.x - m_SizeDelta.x * m_Pivot.x, m_AnchoredPosition.y - m_SizeDelta.y * m_Pivot.y);
            set => SetOffsets(value, offsetMax);
        }
        public Vector2 offsetMax
        {
            get => new Vector2(m_AnchoredPosition.x + m_SizeDelta.x * (1 - m_Pivot.x), m_AnchoredPosition.y + m_SizeDelta.y * (1 - m_Pivot.y));
            set => SetOffsets(offsetMin, value);
        }
        void SetOffsets(Vector2 min, Vector2 max)
        {
            m_AnchoredPosition = new Vector2(min.x + (max.x - min.x) * m_Pivot.x, min.y + (max.y - min.y) * m_Pivot.y);
            sizeDelta = max - min;
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size) =>
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, m_SizeDelta.y) : new Vector2(m_SizeDelta.x, size);
    }
}
