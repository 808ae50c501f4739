/*
 * Pages horizontally through the player's cats, one full-width cell per cat, and reports which
 * list index the scroller settles on. The first Show initializes it by binding the live cats list,
 * the scroller delegate and snap callback, and the new-cat event. Each Show then sizes cells to
 * the swiper's width, reloads and jumps immediately to the index. After a drag, OnEndDrag either
 * tweens one cat over or lets the scroller snap; both paths end in OnFinishedSnap. A cat added
 * while disabled is deferred through a dirty flag until OnEnable.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

// Used as the swiper layer inside each cat single view
namespace TELRANOR 
{

  [RequireComponent(typeof(EnhancedScroller))]
  public class CatSingleViewSwiper : MonoBehaviour, IEnhancedScrollerDelegate, IEndDragHandler
  {
    // Events
    public delegate void SnappingHandler(int catIdInList);
    public event SnappingHandler OnSnapped = delegate {};



    // [Editor Arguments]
    [SerializeField][HideInInspector] private EnhancedScroller enhancedScroller;
    [SerializeField] private CatSingleViewSwipeCell catSingleViewSwipeCell;

    [Space]
    [SerializeField] private float jumpSpeedThreshold = 300f;

    [Space]
    [SerializeField] private UnityEvent onSnapToNewCat = new UnityEvent();

    // [Runtime Arguments]
    private List<CatData> catsData;
    private int currentCatIdInList = -1;
    private float cellSize;
    private bool inited = false;
    private bool isCatListDirty = false;

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, filling the hidden
    /// scroller reference from the required component.
    /// </summary>
    public void Reset() {
      enhancedScroller = GetComponent<EnhancedScroller>();
    }

    public void OnDestroy() {
      CatHelper.OnNewCatAdded -= OnNewCatAdded;
    }

    public void OnEnable() {
      if (isCatListDirty) {
        Show(currentCatIdInList);
      }
    }

    public void Show(int catIdInList) {
      if (!inited) {
        Init();
      }

      // Cell width equals the view's width so each page shows exactly one cat; it is read on every
      // Show so a resized view is picked up.
      cellSize = GetComponent<RectTransform>().rect.width;
      enhancedScroller.ReloadData();

      enhancedScroller.JumpToDataIndex(catIdInList, 
                                        enhancedScroller.snapWatchOffset,
                                        enhancedScroller.snapCellCenterOffset,
                                        enhancedScroller.snapUseCellSpacing,
                                        EnhancedScroller.TweenType.immediate, 
                                        0f);

      // Stored after the jump; later snaps are compared against this index.
      currentCatIdInList = catIdInList;
    }

    private void Init() {
      catSingleViewSwipeCell.gameObject.SetActive(false);

      catsData = GameEntry.Instance.playerDataObject.Data.catsData;

      enhancedScroller.Delegate = this;
      enhancedScroller.scrollerSnapped = OnScrollerSnapped;

      CatHelper.OnNewCatAdded += OnNewCatAdded; // invoked when pullout new cat

      inited = true;
    }

    private void OnScrollerSnapped (EnhancedScroller scroller, int cellIndex, int dataIndex, EnhancedScrollerCellView cellView) {
      OnFinishedSnap(dataIndex);
    }

    // Called when pullout new cat
    private void OnNewCatAdded(CatData catData) {
      // While inactive the reload is postponed and OnEnable replays Show for the same index.
      if (!isActiveAndEnabled) {
        isCatListDirty = true;
        return;
      }

      // Reloading at the same index makes the scroller count the newly added cat.
      Show(currentCatIdInList);
    }

    private void SnapTo(int catIdInList) {
      enhancedScroller.JumpToDataIndex(catIdInList, 
                                        enhancedScroller.snapWatchOffset,
                                        enhancedScroller.snapCellCenterOffset,
                                        enhancedScroller.snapUseCellSpacing,
                                        enhancedScroller.snapTweenType, 
                                        enhancedScroller.snapTweenTime,
                                        () => {
                                          OnFinishedSnap(catIdInList);
                                        });
    }

    private void OnFinishedSnap(int catIdInList) {
      // Computed before raising OnSnapped because the listener calls back into Show, which
      // overwrites currentCatIdInList.
      bool snappedToNewCat = (catIdInList != currentCatIdInList);
      
      OnSnapped(catIdInList);
      if (snappedToNewCat) {
        onSnapToNewCat.Invoke();
      }
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
      // Get a reference to the cell we want to show
      CatSingleViewSwipeCell cellView = scroller.GetCellView(catSingleViewSwipeCell) as CatSingleViewSwipeCell;
      cellView.SetData(catsData[dataIndex]);
      cellView.gameObject.SetActive(true);

      return cellView;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
      return cellSize;
    }

    public int GetNumberOfCells(EnhancedScroller scroller) {
      return catsData.Count;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
      // Dragging past either end, at the first cat with position 0 or the last with position 1,
      // ends without any snap.
      if (currentCatIdInList == 0 && enhancedScroller.ScrollRect.horizontalNormalizedPosition <= 0f) {
        return;
      }
      else if (currentCatIdInList == catsData.Count - 1 && enhancedScroller.ScrollRect.horizontalNormalizedPosition >= 1f) {
        return;
      }



      float xVelocity = enhancedScroller.ScrollRect.velocity.x;
      // A fast flick moves exactly one cat, clamped to the list: with threshold 300, a velocity of
      // 450 at index 3 snaps to 2 and -450 snaps to 4. Slower drags let the scroller snap to the
      // nearest cell, which reports through OnScrollerSnapped.
      if (Mathf.Abs(xVelocity) > jumpSpeedThreshold) {
        if (xVelocity > 0f) {
          SnapTo(Mathf.Max(currentCatIdInList - 1, 0));
        }
        else {
          SnapTo(Mathf.Min(currentCatIdInList + 1, catsData.Count - 1));
        }
      }
      else {
        enhancedScroller.Snap();
      }
    }
  }
}
