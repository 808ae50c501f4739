/*
 * Switches between the cat list and an empty placeholder depending on whether the player owns any
 * cat. It decides once in Awake and again each time CatHelper reports a cat added or sold, and
 * unsubscribes from those static events in OnDestroy.
 */
using UnityEngine;

namespace TELRANOR 
{

  // CatListView is initially hidden if there's no cat.
  public class CatListViewRootController : MonoBehaviour
  {
    // [Editor Arguments]
    [Space]
    [SerializeField] private GameObject listView;
    [SerializeField] private GameObject emptyView;
    


    public void Awake()
    {
      UpdateSubViews();

      CatHelper.OnNewCatAdded += OnNewCatAdded;
      CatHelper.OnCatSold += CatHelper_OnCatSold;
    }

    public void OnDestroy()
    {
      CatHelper.OnNewCatAdded -= OnNewCatAdded;
      CatHelper.OnCatSold -= CatHelper_OnCatSold;
    }

    private void UpdateSubViews() {
      // Exactly one view is active: zero cats shows emptyView, one or more shows listView.
      if (GameEntry.Instance.playerDataObject.Data.catsData.Count > 0) {
        listView.gameObject.SetActive(true);
        emptyView.gameObject.SetActive(false);
      }
      else {
        listView.gameObject.SetActive(false);
        emptyView.gameObject.SetActive(true);
      }
    }
    
    private void OnNewCatAdded(CatData catData) {
      UpdateSubViews();
    }

    private void CatHelper_OnCatSold(CatData catData) {
      UpdateSubViews();
    }
  }
}
