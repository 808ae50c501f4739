// Stand-in for EnhancedScroller v2 (EnhancedUI): one cell per data index made from the delegate's prefabs, no virtualisation;
// the scroll position is the ScrollRect's normalized position over the cells' total size.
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
        public enum ScrollDirectionEnum { Vertical, Horizontal }

        public ScrollDirectionEnum scrollDirection;
        public float snapWatchOffset = 0.5f;
        public float snapCellCenterOffset = 0.5f;
        public bool snapUseCellSpacing;
        public TweenType snapTweenType;
        public float snapTweenTime;
        public ScrollerSnappedDelegate scrollerSnapped;

        IEnhancedScrollerDelegate _delegate;
        bool reloadPending;
        readonly List<EnhancedScrollerCellView> cells = new List<EnhancedScrollerCellView>();
        readonly List<float> sizes = new List<float>();
        float totalSize;

        /// <summary>Setting it reloads the cells on the next update.</summary>
        public IEnhancedScrollerDelegate Delegate
        {
            get { return _delegate; }
            set { _delegate = value; reloadPending = true; }
        }

        public ScrollRect ScrollRect => GetComponent<ScrollRect>();

        bool Horizontal => scrollDirection == ScrollDirectionEnum.Horizontal;

        float ViewSize
        {
            get
            {
                var rect = (ScrollRect.viewport != null ? ScrollRect.viewport : (RectTransform)transform).rect;
                return Horizontal ? rect.width : rect.height;
            }
        }

        float Hidden => Math.Max(0, totalSize - ViewSize);

        /// <summary>Distance scrolled from the first cell.</summary>
        float ScrollPosition
        {
            get { return Hidden * (Horizontal ? ScrollRect.horizontalNormalizedPosition : 1 - ScrollRect.verticalNormalizedPosition); }
            set
            {
                float f = Hidden > 0 ? Mathf.Clamp01(value / Hidden) : 0;
                if (Horizontal) ScrollRect.horizontalNormalizedPosition = f;
                else ScrollRect.verticalNormalizedPosition = 1 - f;
            }
        }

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
                // Old cells are destroyed on every reload, whereas EnhancedScroller keeps its cell
                // views in a recycle pool for reuse.
                Destroy(old.gameObject);
            }
            cells.Clear();
            sizes.Clear();
            totalSize = 0;
            if (_delegate != null)
            {
                int count = _delegate.GetNumberOfCells(this);
                for (int i = 0; i < count; i++)
                {
                    sizes.Add(_delegate.GetCellViewSize(this, i));
                    totalSize += sizes[i];
                    var cell = _delegate.GetCellView(this, i, i);
                    cell.gameObject.name += i; // cells carry their index: "CatsRow3"
                    cells.Add(cell);
                }
            }
            ScrollRect.horizontal = Horizontal;
            ScrollRect.vertical = !Horizontal;
            if (ScrollRect.content != null)
                ScrollRect.content.SetSizeWithCurrentAnchors(Horizontal ? RectTransform.Axis.Horizontal : RectTransform.Axis.Vertical, totalSize);
            ScrollPosition = scrollPositionFactor * Hidden;
        }

        /// <summary>Makes an active copy of the prefab under the scroller's content.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            // A new copy is made on each call; EnhancedScroller first hands back a recycled cell
            // view with the same cellIdentifier as the prefab.
            var cell = Instantiate(cellPrefab, ScrollRect.content != null ? ScrollRect.content : transform);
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

        /// <summary>Scrolls so that the point cellOffset (0..1) of the cell lies at scrollerOffset (0..1) of the view.</summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0, Action jumpComplete = null)
        {
            if (dataIndex >= 0 && dataIndex < sizes.Count)
            {
                float start = 0;
                for (int i = 0; i < dataIndex; i++) start += sizes[i];
                // useSpacing and the tween arguments change nothing here, as this stub has no
                // spacing, padding or tweening, all of which EnhancedScroller applies.
                ScrollPosition = start + cellOffset * sizes[dataIndex] - scrollerOffset * ViewSize;
            }
            jumpComplete?.Invoke();
        }

        /// <summary>Snaps to the cell under the watch point (snapWatchOffset of the view) and reports it.</summary>
        public void Snap()
        {
            if (sizes.Count == 0) return;
            float watch = ScrollPosition + snapWatchOffset * ViewSize, start = 0;
            int index = 0;
            while (index < sizes.Count - 1 && start + sizes[index] <= watch) start += sizes[index++];
            JumpToDataIndex(index, snapWatchOffset, snapCellCenterOffset);
            // Cell and data index are always equal here since there is no looping, unlike
            // EnhancedScroller with loop on.
            scrollerSnapped?.Invoke(this, index, index, cells[index]);
        }
    }
}
