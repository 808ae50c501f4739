// Stand-in for EnhancedScroller v2 (EnhancedUI): one cell per data index made from the delegate's prefabs, no virtualisation.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
    public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex, EnhancedScrollerCellView cellView);

    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    [RequireComponent(typeof(ScrollRect))]
    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate }

        public float snapWatchOffset;
        public float snapCellCenterOffset;
        public bool snapUseCellSpacing;
        public TweenType snapTweenType;
        public float snapTweenTime;
        public ScrollerSnappedDelegate scrollerSnapped;

        IEnhancedScrollerDelegate _delegate;
        bool reloadPending;
        int snappedIndex;
        readonly List<EnhancedScrollerCellView> cells = new List<EnhancedScrollerCellView>();

        /// <summary>Setting it reloads the cells on the next update.</summary>
        public IEnhancedScrollerDelegate Delegate
        {
            get { return _delegate; }
            set { _delegate = value; reloadPending = true; }
        }

        public ScrollRect ScrollRect => GetComponent<ScrollRect>();

        Transform Container => ScrollRect != null && ScrollRect.content != null ? ScrollRect.content : transform;

        void Update()
        {
            if (reloadPending) ReloadData();
        }

        public void ReloadData(float scrollPositionFactor = 0)
        {
            reloadPending = false;
            foreach (var old in cells)
            {
                if (old == null) continue;
                old.gameObject.SetActive(false);
                Destroy(old.gameObject);
            }
            cells.Clear();
            if (_delegate == null) return;
            int count = _delegate.GetNumberOfCells(this);
            for (int i = 0; i < count; i++)
            {
                var cell = _delegate.GetCellView(this, i, i);
                cell.dataIndex = cell.cellIndex = i;
                cell.gameObject.name += i; // cells carry their index: "CatsRow3"
                cells.Add(cell);
            }
            snappedIndex = Math.Min(snappedIndex, Math.Max(count - 1, 0));
        }

        /// <summary>Makes an active copy of the prefab under the scroller's content.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            var cell = Instantiate(cellPrefab, Container);
            cell.gameObject.name = cellPrefab.gameObject.name;
            cell.gameObject.SetActive(true);
            return cell;
        }

        public void RefreshActiveCellViews()
        {
            foreach (var cell in cells)
                if (cell != null && cell.gameObject.activeSelf) cell.RefreshCellView();
        }

        public void ForceRefreshView()
        {
            RefreshActiveCellViews();
        }

        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0, Action jumpComplete = null)
        {
            snappedIndex = dataIndex;
            jumpComplete?.Invoke();
        }

        /// <summary>Snaps to the cell last jumped to and reports it.</summary>
        public void Snap()
        {
            var cell = cells.Find(c => c != null && c.dataIndex == snappedIndex);
            scrollerSnapped?.Invoke(this, snappedIndex, snappedIndex, cell);
        }
    }
}
