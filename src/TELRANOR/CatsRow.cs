using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace TELRANOR 
{

  public class CatsRow : EnhancedScrollerCellView
  {
    // [Editor Arguments]
    [SerializeField] private CatThumbnailView catThumbnailViewPrototype;

    // [Runtime Arguments]
    private List<CatThumbnailView> catThumbnailViews = new List<CatThumbnailView>();

    
    public List<CatThumbnailView> CatThumbnailViews 
    { 
      get { return catThumbnailViews;} 
      private set { catThumbnailViews = value;}
    }

    // The size of the array could be different from catsPerRow
    public void SetData(CatData[] catsData) {
      // It is guaranteed catThumbnailViewPrototype would not be set again
      if (CatThumbnailViews.Count == 0) {
        CatThumbnailViews.Add(catThumbnailViewPrototype);
      }


      // There could be more than one nulls in catsData. validCount indicates how many cats are shown.
      int validCount = 0;
      for (int i = 0; i < catsData.Length; i ++) {
        var catData = catsData[i];

        if (catData == null) {
          break;
        }
        

        // Generate new prototype if not enough in cache 
        if (CatThumbnailViews.Count <= i) {
          CloneNewCatThumbnailView();
        }

        // Find the cached thumbnail view
        CatThumbnailView catThumbnailView = CatThumbnailViews[i];

        // Show the cached thumbnail view
        catThumbnailView.gameObject.SetActive(true);
        catThumbnailView.SetData(catData);

        validCount ++;
      }

      // Hide other cached thumbnails
      for (int i = validCount; i < CatThumbnailViews.Count; i ++) {
        CatThumbnailViews[i].gameObject.SetActive(false);
      }
    }

    // clone new and save it to catThumbnailViews for future use
    private void CloneNewCatThumbnailView() {
      CatThumbnailView viewClone = Instantiate(catThumbnailViewPrototype, catThumbnailViewPrototype.transform.parent);
      CatThumbnailViews.Add(viewClone);
    }
  }
}
