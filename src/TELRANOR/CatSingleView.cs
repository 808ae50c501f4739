/*
 * Shows one selected cat in detail and lets the player swipe to neighbours, sell, share or open
 * more info. Show records the cat and its list neighbours, displays it and moves the swiper to its
 * index. When the swiper snaps it calls back into Show with the cat at that index. A Show arriving
 * before Start has run is queued and replayed after Init subscribes to the swiper.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR 
{

  // Manage a selected cat record in the cat list.
  public class CatSingleView : MonoBehaviour
  {
    // [Editor Arguments]
    [SerializeField] private CatDisplayer catDisplayer;
    [SerializeField] private CatSingleViewSwiper catSingleViewSwiper;
   
    [Space]
    [SerializeField] private CatMoreInfoPopupController catMoreInfoPopupController;


    // [Editor Arguments]
    [Space]
    [SerializeField] private UnityEvent hideDelegate = new UnityEvent();
    [SerializeField] private UnityEvent showDelegate = new UnityEvent();

    [Space]
    [SerializeField] private UnityEvent onCatSold = new UnityEvent();

    // [Runtime Arguments]
    private CatData currentCat;
    private CatData nextCat;
    private CatData previousCat;  
    private bool inited = false;

    // [Special Stack Argument] - Maintained through navigation
    private CatData queuedCat = null; // Used when this view is shown before it's inited.



    public void Start()
    {
      Init();

      if (queuedCat != null) {
        Show(queuedCat);
      }
    }

    private void Init() {
      catSingleViewSwiper.OnSnapped += CatSingleViewSwiper_OnSnapped;

      inited = true;
    }

    public void Show(CatData catData) {
      showDelegate.Invoke();

      // showDelegate has already fired so the view appears; only the latest queued cat is kept.
      if (!inited) {
        queuedCat = catData;
        return;
      }



      currentCat = catData;
      nextCat = CatHelper.GetNextCatData(catData);
      previousCat = CatHelper.GetPreviousCatData(catData) ;
      
      ViewCat(catData);
      catSingleViewSwiper.Show(CatHelper.GetCatIdInList(catData));
      
      FMod.Analytics.LogEvent("Show_SingleView", 1f, null);
    }

    public void Sell() {
      // Favourited cats are not sold; a dialog is shown instead.
      if (currentCat.IsFavourited) {
        var dialogInfo = GameEntry.Instance.gameSettingCommon.cannotSelFavoritedCatDialogInfo;
        GameEntry.Instance.modalDialogue.Show(dialogInfo);
        return;
      }

      CatHelper.SellCat(currentCat);
      onCatSold.Invoke();

      // The neighbours were captured in Show before the sale, so the view moves to the next cat,
      // falls back to the previous one, and hides when neither exists.
      if (nextCat != null) {
        Show(nextCat);
      }
      else if (previousCat != null) {
        Show(previousCat);
      }
      else {
        // no more cats
        Hide();
      }

      FMod.Analytics.LogEvent("Sell_In_SingleView", 1f, null);
    }

    public void Hide() {
      hideDelegate.Invoke();
    }

    public void ShareCatImage() {
      GameEntry.Instance.catImageSharer.Share(currentCat);
    }

    public void ShowMoreInfo() {
      catMoreInfoPopupController.Show(currentCat);
    }

    private void ViewCat(CatData catData) {
      catDisplayer.SetData(catData);
    }

    // The callback when cat single view swiper snaps to new cat
    private void CatSingleViewSwiper_OnSnapped (int catIdInList) {
      Show(GameEntry.Instance.playerDataObject.Data.catsData[catIdInList]);
    }
  }
}
