/*
 * Confirms and then starts an in-app purchase for a lucky item. TryPurchase builds a modal
 * dialogue from the item's settings and passes a callback that runs Purchase with the same id when
 * OK is pressed. Purchase resolves the store id and then either buys the product or raises
 * onProductNotAvailable.
 */
using FMod;
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
    public class LuckyItemPurchaser : MonoBehaviour
    {
        [SerializeField] private string confirmTitle;
        /// <summary>
        /// The format arguments are {0} the cat count, {1} the colored rarity name, {2} the
        /// singular or plural word and {3} the collects count.
        /// </summary>
        [SerializeField, Multiline] private string confirmContentFormat;
        [SerializeField] private string okButton = "BUY IT!";

        [SerializeField, Space] private UnityEvent onProductNotAvailable = new UnityEvent();

        public void TryPurchase(int id)
        {
            LuckyItemInfo info = GameEntry.Instance.gameSettingCommon.GetLuckyItemInfo(id);

            string coloredRarityName = GameEntry.Instance.gameSettingCommon.GetColoredRarityName(info.rarity, false);
            string catsName = info.catsCount == 1 ? "cat" : "cats";

            ModalDialogue.DialogueInfo dialogueInfo = new ModalDialogue.DialogueInfo()
            {
                title = this.confirmTitle,
                content = string.Format(this.confirmContentFormat, info.catsCount, coloredRarityName, catsName, info.collectsCount),
                hasCloseButton = true,
                okButton = this.okButton,
            };

            GameEntry.Instance.modalDialogue.Show(dialogueInfo, () => { Purchase(id); });
        }

        private void Purchase(int id)
        {
            string sku = IAPItems.GetLuckyItemIAPId(id);

            if (!FMod.Purchaser.Instance.IsProductAvailableRightNow(sku))
            {
                // When the product is not available right now, no purchase starts and only this
                // event fires.
                this.onProductNotAvailable.Invoke();
                return;
            }

            FMod.Purchaser.Instance.BuyProduct(sku);
        }
    }
}
