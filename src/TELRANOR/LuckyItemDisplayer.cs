/*
 * Fills a shop label for lucky item itemId from the common game settings and Purchaser:
 * placeholder {0} of format receives the item's cat count, {1} its rarity name coloured by
 * GetColoredRarityName, and {2} the store display price. The text is built in Awake and rebuilt
 * when Purchaser raises OnInitializedEvents, so the price updates once the store is ready.
 */
using FMod;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class LuckyItemDisplayer : MonoBehaviour
    {
        [SerializeField]
        private Text text;

        [SerializeField]
        [Multiline]
        private string format;

        [SerializeField]
        private int itemId;

        public void Reset()
        {
            text = GetComponent<Text>();
        }

        public void Awake()
        {
            SetView();

            Purchaser.Instance.OnInitializedEvents += Instance_OnInitializedEvents;
        }

        public void OnDestroy()
        {
            Purchaser.Instance.OnInitializedEvents -= Instance_OnInitializedEvents;
        }

        private void SetView()
        {
            LuckyItemInfo luckyItemInfo = GameEntry.Instance.gameSettingCommon.GetLuckyItemInfo(itemId);
            string formatedPrice = Purchaser.Instance.GetProductDisplayPrice(IAPItems.GetLuckyItemIAPId(itemId));

            string rarityColoredName = GameEntry.Instance.gameSettingCommon.GetColoredRarityName(luckyItemInfo.rarity, false);

            text.text = string.Format(format, luckyItemInfo.catsCount, rarityColoredName, formatedPrice);
        }

        private void Instance_OnInitializedEvents()
        {
            SetView();
        }
    }
}
