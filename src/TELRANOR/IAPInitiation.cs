/*
 * Starts store purchases and restores from UI events by forwarding them to the Purchaser
 * singleton. BuyPresetItem turns the serialized item into its store id through IAPItems.GetItemId.
 */
using FMod;
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
    public class IAPInitiation : MonoBehaviour
    {
        [SerializeField] private IAPItems.Item      item                     = IAPItems.Item.RemoveAds;
        [SerializeField] private UnityEvent onProductNotAvailable            = new UnityEvent();


        public void BuyPresetItem()
        {
            BuyItem(IAPItems.GetItemId(item));
        }

        public void BuyItem(string itemId)
        {
            Purchaser.Instance.BuyProduct(itemId);
        }

        public void RestoreIAP()
        {
            Purchaser.Instance.RestorePurchases();
        }
    }
}
