/*
 * Shows the store display price of one configured item in a text field. It writes the price on
 * Awake and again each time Purchaser raises OnInitializedEvents. It unsubscribes in OnDestroy so
 * the Purchaser does not call back into a destroyed view.
 */
using UnityEngine;

namespace TELRANOR
{
    public class IAPItemPriceView : MonoBehaviour
    {
        [SerializeField] private IAPItems.Item item = IAPItems.Item.RemoveAds;
        [SerializeField] private FormatedText  formatedText;


        public void Awake()
        {
            SetView();
            FMod.Purchaser.Instance.OnInitializedEvents += Instance_OnInitializedEvents;
        }

        public void OnDestroy()
        {
            FMod.Purchaser.Instance.OnInitializedEvents -= Instance_OnInitializedEvents;
        }

        private void Instance_OnInitializedEvents()
        {
            SetView();
        }

        private void SetView()
        {
            formatedText.SetText(FMod.Purchaser.Instance.GetProductDisplayPrice(IAPItems.GetItemId(item)));
        }
    }
}
