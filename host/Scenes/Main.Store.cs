// The store screen (coin packs, lucky items, remove ads, restore) over FMod.Purchaser, and the interstitial ads of the collect flow.
using FMod;
using TELRANOR;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host.Scenes
{
    public static partial class MainScene
    {
        /// <summary>
        /// Builds a dialog info with the given title and content and an "OK" button. The content
        /// may hold a {0} for the handler to fill.
        /// </summary>
        static ModalDialogue.DialogueInfo Dialog(string title, string content) =>
            new ModalDialogue.DialogueInfo { title = title, content = content, okButton = "OK" };

        static partial void StoreScreen()
        {
            Go("Purchaser").Add<Purchaser>(); // first: the store's views subscribe to it in their Awake
            var store = Go("StoreScreen", canvas).transform;
            // Pack i buys IAPItems.Item.CoinsPack_1 + i by enum arithmetic. For example, i = 2
            // gives the value two past CoinsPack_1, and packId i reads the matching pack's value.
            for (int i = 0; i < 3; i++)
            {
                var pack = Button("CoinsPack" + i, store, "");
                pack.Add<CoinsPackValueDisplayer>().Set("format", "{0} for {1}").Set("packId", i);
                pack.OnClick(pack.Add<IAPInitiation>().Set("item", IAPItems.Item.CoinsPack_1 + i), "BuyPresetItem");
            }

            // The confirm format has four placeholders, which the purchaser fills.
            var lucky = Go("LuckyItems", store).Add<LuckyItemPurchaser>().Set("confirmTitle", "Lucky item")
                .Set("confirmContentFormat", "{0} {1} {2} within your next {3} collects?");
            // The same index i ties each button's displayer itemId to the index passed to
            // TryPurchase.
            for (int i = 0; i < 4; i++)
            {
                var item = Button("LuckyItem" + i, lucky.transform, "");
                item.Add<LuckyItemDisplayer>().Set("format", "{0} {1}: {2}").Set("itemId", i);
                item.Add<LuckyItemButtonController>().Set("button", item);
                item.OnClick(lucky, "TryPurchase", i);
            }

            var removeAds = Go("RemoveAds", store).Add<RemoveAdsButtonController>();
            var removeButton = Button("RemoveAdsButton", removeAds.transform, "Remove ads");
            removeButton.Add<IAPItemPriceView>().Child<FormatedText>("formatedText").Set("format", "{0}");
            removeButton.OnClick(removeButton.Add<IAPInitiation>(), "BuyPresetItem");
            // The remove-ads button is shown only while ads are enabled and is hidden as soon as
            // they are disabled.
            removeAds.On("onAdsEnabled", removeButton.gameObject, "SetActive", true).On("onAdsDisabled", removeButton.gameObject, "SetActive", false);

            var restore = Button("RestoreButton", store, "Restore purchases");
            restore.OnClick(restore.Add<IAPInitiation>(), "RestoreIAP");

            Go("PurchaseResultHandler").Add<PurchaseResultHandler>()
                .Set("removedAdsDialogInfo", Dialog("Ads removed", "Thank you! No more ads."))
                .Set("addedCatBitsDialogInfo", Dialog("Coins added", "{0} added to your coins."))
                .Set("luckyItemDialogInfo", Dialog("Lucky item", "Coming in your next collects: rarity {0}."));

            var ads = Go("InterstitialAds");
            // Qualified with TELRANOR to pick that namespace's type among the imported ones. The
            // minimum blocking rarity is set to D.
            var checker = ads.Add<TELRANOR.ShouldShowAdsChecker>().Set("minCatRarityToBlock", CatRarity.D);
            // onAdsShown calls back into the checker, so the checker records when an ad was last
            // shown.
            var controller = ads.Add<AdmobInterstitialController>().Set("shouldShowAdsChecker", checker)
                .Set("interstitialAds", ads.Add<UnityInterstialAds>()).On("onAdsShown", checker, "SetLastTimeShowAds");
            // Passing true also searches inactive objects. This requires Collect to have built the
            // CollectorView before this runs.
            canvas.GetComponentInChildren<CollectorView>(true).On("onCollected", controller, "OnCollected");
        }
    }
}
