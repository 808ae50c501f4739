/*
 * Cell of the single-view swiper that hands its cat to a CatDisplayer for drawing.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace TELRANOR 
{

  public class CatSingleViewSwipeCell : EnhancedScrollerCellView
  {
    // [Editor Arguments]
    [SerializeField] private CatDisplayer catDisplayer;

    public void SetData(CatData catData) {
      catDisplayer.SetData(catData);
    }
  }
}
