/*
 * Applies completed store purchases and shows one confirmation dialog at a time. Each product id
 * is routed to removing ads, adding a coin pack or activating a lucky item. The handler marks
 * itself busy, and the dialog's callbacks clear the flag. Purchases that complete while it is busy
 * are queued, and Update hands out one queued id per frame once the flag clears.
 */
using UnityEngine;
using FMod;
using TMPro;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace TELRANOR
{
    public class PurchaseResultHandler : MonoBehaviour
    {
        /// <summary>
        /// Raised after ad removal is saved and before its dialog opens.
        /// </summary>
        public static event Action OnRemovedAds = delegate { };

        [SerializeField] private ModalDialogue.DialogueInfo removedAdsDialogInfo = ModalDialogue.DialogueInfo.Default;

        [Space]
        [SerializeField] private ModalDialogue.DialogueInfo addedCatBitsDialogInfo  = ModalDialogue.DialogueInfo.Default;

        [Space]
        [SerializeField] private ModalDialogue.DialogueInfo luckyItemDialogInfo = ModalDialogue.DialogueInfo.Default;

        [Space]
        [SerializeField] private UnityEvent onAddedCoins = new UnityEvent();

        /// <summary>
        /// True from the start of processing until a dialog callback clears it; while it is set,
        /// new purchases go to the queue.
        /// </summary>
        private bool isProcessingPurchasedProduct;
        private List<string> purchasedQueue = new List<string>();


        public void Awake()
        {
            Purchaser.Instance.OnPurchaseCompleted += Instance_OnPurchaseCompleted;
        }

        public void Update()
        {
            if (purchasedQueue.Count > 0 && !isProcessingPurchasedProduct)
            {
                // Takes the last queued id, so queued purchases are handled newest first.
                var productId = purchasedQueue[purchasedQueue.Count - 1];
                purchasedQueue.RemoveAt(purchasedQueue.Count - 1);
                ProcessPurchasedProduct(productId);
            }
        }

        private void Instance_OnPurchaseCompleted(string productId)
        {
            if (!isProcessingPurchasedProduct)
            {
                ProcessPurchasedProduct(productId);
            }
            else
            {
                purchasedQueue.Add(productId);
            }
        }

        private void ProcessPurchasedProduct(string productId)
        {
            isProcessingPurchasedProduct = true;

            switch (productId)
            {
                case IAPItems.RemoveAdsId:      RemoveAds(); break;
                case IAPItems.CoinsPack_1_Id:   AddCoinsPack(0); break;
                case IAPItems.CoinsPack_2_Id:   AddCoinsPack(1); break;
                case IAPItems.CoinsPack_3_Id:   AddCoinsPack(2); break;
                case IAPItems.LuckyPack_1_Id:   ActivateLuckyItem(0); break;
                case IAPItems.LuckyPack_2_Id:   ActivateLuckyItem(1); break;
                case IAPItems.LuckyPack_3_Id:   ActivateLuckyItem(2); break;
                case IAPItems.LuckyPack_4_Id:   ActivateLuckyItem(3); break;
                default:
                    if (DevMode.IsOn)
                    {
                        Debug.LogErrorFormat("No handler for item: {0}", productId);
                    }
                    break;
            }
        }


        private void RemoveAds()
        {
            //remove ads.
            AdmobInterstitialController.EnableAds = false;
            GameEntry.Instance.lowPlayerDataObject.Data.removedAds = true;
            GameEntry.Instance.lowPlayerDataObject.SetDirty();
            // Saves at once rather than waiting for a later save, so the purchase is stored before
            // the dialog opens.
            GameEntry.Instance.lowPlayerDataObject.SaveIfDirty();
            OnRemovedAds.Invoke();
            // Both callbacks clear the busy flag, so whichever one the dialog calls ends
            // processing.
            GameEntry.Instance.modalDialogue.Show(removedAdsDialogInfo, FinishProcessingAPurchasedProduct, FinishProcessingAPurchasedProduct);
        }

        private void AddCoinsPack(int packId)
        {
            var coinsPacksCount = GameEntry.Instance.gameSettingCommon.coinsPacksValues[packId];
            GameEntry.Instance.playerDataObject.Data.AddCoins(coinsPacksCount);
            GameEntry.Instance.playerDataObject.SetDirty();
            GameEntry.Instance.playerDataObject.SaveIfDirty();
            onAddedCoins.Invoke();

            var pretyCatBits = NumberHelper.ToPrettyCoins(coinsPacksCount, true);

            var dialogInfo = addedCatBitsDialogInfo;
            // The dialog text is a format string whose {0} receives the pretty-printed amount
            // taken from coinsPacksValues[packId].
            dialogInfo.content = string.Format(dialogInfo.content, pretyCatBits);
            GameEntry.Instance.modalDialogue.Show(dialogInfo, FinishProcessingAPurchasedProduct, FinishProcessingAPurchasedProduct);
        }

        private void ActivateLuckyItem(int id)
        {
            // Queues the item's luck events before the dialog opens; the dialog only names the
            // granted rarity.
            DynamicLuckHelper.ActivateLuckyItem(id);

            var luckyItemInfo = GameEntry.Instance.gameSettingCommon.GetLuckyItemInfo(id);
            var rarityColoredName = GameEntry.Instance.gameSettingCommon.GetColoredRarityName(luckyItemInfo.rarity, false);

            var dialogInfo = luckyItemDialogInfo;
            dialogInfo.content = string.Format(dialogInfo.content, rarityColoredName);
            GameEntry.Instance.modalDialogue.Show(dialogInfo, FinishProcessingAPurchasedProduct, FinishProcessingAPurchasedProduct);
        }

        private void FinishProcessingAPurchasedProduct()
        {
            isProcessingPurchasedProduct = false;
        }
    }
}
