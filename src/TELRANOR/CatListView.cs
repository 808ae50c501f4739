using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace TELRANOR 
{

  // The view of the list of cats.
  [RequireComponent(typeof(EnhancedScroller))]
  public class CatListView : MonoBehaviour, IEnhancedScrollerDelegate, IBeginDragHandler
  {
    // Events
    
    // When the user starts dragging.
    public event System.Action OnStartDragging = delegate {};
    

    // [Editor Arguments]
    // Top additional view height
    [SerializeField] private float topAdditionalViewHeight = 100f;
    // Bottom additional view height
    [SerializeField] private float bottomAdditionalViewHeight = 100f;
    [SerializeField] private float catThumbnailWidth = 230f;
    [SerializeField] private float catThumbnailSpacing = 5f;
    [SerializeField] private float catThumbnailHorizontalPadding = 10f;
    [SerializeField] private CatsRow catsRowPrototype;
    [SerializeField] private EnhancedScroller enhancedScroller;
    [SerializeField] private float rowHeight;
    
    [Header("Additional View")]
    [SerializeField] private EnhancedScrollerCellView additionalView;

    [Space]
    [SerializeField] private UnityEvent onStartDragging = new UnityEvent();

    // [Runtime Arguments]
    // It is computed as: (CatsListWidth + catThumbnailSpacing) / (catThumbnailWidth + catThumbnailSpacing))
    private int catsPerRow = 3;
    private List<CatData> catsData;
    private int rowsCount;
    private CatData[] tmpCatsData;
    private bool isDirty = false; // Need to reload to show sorted catsData



    public void Awake()
    {
      catsRowPrototype.gameObject.SetActive(false);
      additionalView.gameObject.SetActive(false);

      catsData = GameEntry.Instance.playerDataObject.Data.catsData;

      CatHelper.OnNewCatAdded += OnNewCatAdded;
      CatHelper.OnCatSold += CatHelper_OnCatSold;
      CatHelper.OnCatsDataReordered += CatHelper_OnCatsDataReordered;
    }

    public void OnDestroy()
    {
      CatHelper.OnNewCatAdded -= OnNewCatAdded;
      CatHelper.OnCatSold -= CatHelper_OnCatSold;
      CatHelper.OnCatsDataReordered -= CatHelper_OnCatsDataReordered;
    }

    public void OnEnable() {
      if (isDirty) {
        // Reload the scroller only when enable so that the animation can be fired
        ReloadScroller();
      }
    }

    public void Update()
    {
    }

    public void Start()
    {
      enhancedScroller.Delegate = this;

      ReloadScroller();
    }
    
    private void OnNewCatAdded(CatData catData) {
      ReloadScroller();
    }

    private void CatHelper_OnCatSold(CatData catData) {
      // Sell would delete cat data thumbnail sprite and fail to save recycling grid img cache
      ReloadScroller();
    }

    private void CatHelper_OnCatsDataReordered () {
      ReloadScroller();
    }

    
    private void SetDataForCatsRow(CatsRow catsRow, int rowIndex) {
      int catIndex = rowIndex * catsPerRow;
      
      for (int i = 0; i < catsPerRow; i ++) {

        if (catsData.Count > catIndex) {
          tmpCatsData[i] = catsData[catIndex];
        }
        else {
          tmpCatsData[i] = null;
        }

        catIndex ++;
      }


      for (int i = catsPerRow; i < tmpCatsData.Length; i ++) {
        tmpCatsData[i] = null;
      }
      
      catsRow.SetData(tmpCatsData);
    }

    private void ReloadScroller() {
      if (!gameObject.activeInHierarchy) {
        isDirty = true;
        return;
      }


      CatHelper.ApplyCurrentSortSettingIfNeeded();


      ComputeCatsPerRow();
      InitTmpCatsData();

      rowsCount = Mathf.CeilToInt((float)catsData.Count / (float)catsPerRow);

      enhancedScroller.ReloadData();
      enhancedScroller.ForceRefreshView();
      isDirty = false;
    }

    private void InitTmpCatsData() {
      // initialize tmpCatsData with size catsPerRow
      if (tmpCatsData == null || tmpCatsData.Length < catsPerRow) {
        tmpCatsData = new CatData[catsPerRow];
      }
    }

    // It is computed as: (CatsListWidth + catThumbnailSpacing) / (catThumbnailWidth + catThumbnailSpacing))
    private void ComputeCatsPerRow() {
      float listWidth = GetComponent<RectTransform>().rect.width - catThumbnailHorizontalPadding;
      catsPerRow = Mathf.FloorToInt((listWidth + catThumbnailSpacing) / (catThumbnailWidth + catThumbnailSpacing));
    }


    // IEnhancedScrollerDelegate methods
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
      // Rows plus the top and bottom additional views
      return rowsCount + 2;
    }
    
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
      // Return the size of the cell
      if (dataIndex == 0) {
        return topAdditionalViewHeight;
      }
      else if (dataIndex == rowsCount + 1) {
        return bottomAdditionalViewHeight;
      }

      return rowHeight;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
      // Get a reference to the cell we want to show
      if (dataIndex == 0 || dataIndex == rowsCount + 1) {
        EnhancedScrollerCellView cellView = scroller.GetCellView(additionalView);
        cellView.gameObject.SetActive(true);

        return cellView;
      }


      // Get a reference to the cell we want to show
      EnhancedScrollerCellView catsRowCellView = scroller.GetCellView(catsRowPrototype);

      SetDataForCatsRow(catsRowCellView as CatsRow, dataIndex  - 1); // dataIndex - 1: exclude the top frame view

      catsRowCellView.gameObject.SetActive(true);

      return catsRowCellView;
    }

    public void OnBeginDrag(PointerEventData eventData) {
      OnStartDragging();
      onStartDragging.Invoke();
    } 
  }
}
