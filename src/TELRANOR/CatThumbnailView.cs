/*
 * Shows one cat in a grid cell and keeps that cat so ShowSingleView opens the detail view on the
 * same record.
 */
using UnityEngine.Events;
using UnityEngine;

namespace TELRANOR 
{

  public class CatThumbnailView : MonoBehaviour
  {
    // [Editor Arguments]
    [SerializeField] private CatDisplayer catDisplayer;

    [Space]
    [SerializeField] private CatSingleView catSingleView;

    // [Runtime Arguments]
    public CatData CatData {get; private set;}

    
    public void SetData(CatData catData) {
      CatData = catData;
      catDisplayer.SetData(catData);
    }

    public void ShowSingleView() {
      catSingleView.Show(CatData);
    }
  }
}
