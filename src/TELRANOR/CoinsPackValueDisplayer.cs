/*
 * Fills a shop label for coin pack packId: placeholder {0} of format receives the pack's coin
 * amount from the game settings and {1} its store display price from Purchaser. The label is
 * rebuilt every time the object is enabled and again when Purchaser raises OnInitializedEvents, so
 * a price read before the store finished initializing gets replaced.
 */
using FMod;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class CoinsPackValueDisplayer : MonoBehaviour
    {
        [SerializeField]
        private Text text;

        [SerializeField]
        [Multiline]
        private string format;

        [SerializeField]
        private int packId;

        public void Reset()
        {
            text = GetComponent<Text>();
        }

        public void Awake()
        {
            Purchaser.Instance.OnInitializedEvents += Instance_OnInitializedEvents;
        }

        public void OnDestroy()
        {
            Purchaser.Instance.OnInitializedEvents -= Instance_OnInitializedEvents;
        }

        public void OnEnable()
        {
            SetView();
        }

        private void SetView()
        {
            string coinsValue = NumberHelper.ToPrettyCoins(GameEntry.Instance.gameSettingCommon.coinsPacksValues[packId], true);
            string formatedPrice = Purchaser.Instance.GetProductDisplayPrice(IAPItems.GetCoinsPackIAPId(packId));

            text.text = string.Format(format, coinsValue, formatedPrice);
        }

        private void Instance_OnInitializedEvents()
        {
            SetView();
        }
    }
}
