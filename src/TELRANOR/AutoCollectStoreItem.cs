/*
 * Offers a one-time purchase that sets autoCollectUnlocked in the low player data. When it is
 * already unlocked, Awake hides the item and disables the component. Otherwise Awake shows the
 * cost, Update enables the buy button while coins cover it, and TryUnlock spends the coins and
 * then unlocks and saves.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class AutoCollectStoreItem : MonoBehaviour
    {
        [SerializeField] private GameObject storeItemObject;
        [SerializeField] private Button unlockButton;

        [SerializeField] private FormatedText text;

        private PlayerData playerData;
        private GameSettingCommon gameSettingCommon;

        public void Awake()
        {
            bool unlocked = GameEntry.Instance.lowPlayerDataObject.Data.autoCollectUnlocked;
            this.storeItemObject.SetActive(!unlocked);
            // Disabling stops Update, which relies on playerData and gameSettingCommon; those are
            // assigned below only when the item is still locked.
            this.enabled = !unlocked;
            if (unlocked) return;

            this.playerData = GameEntry.Instance.playerDataObject.Data;
            this.gameSettingCommon = GameEntry.Instance.gameSettingCommon;

            this.text.SetText(NumberHelper.ToPrettyCoins(this.gameSettingCommon.autoCollectUnlockCost));
        }

        public void TryUnlock()
        {
            // Unlocks only if the spend succeeds; a failed spend leaves everything unchanged.
            if (this.playerData.TrySpendCoins(this.gameSettingCommon.autoCollectUnlockCost))
            {
                Unlock();
            }
        }

        public void Update()
        {
            this.unlockButton.interactable = this.playerData.Coins >= this.gameSettingCommon.autoCollectUnlockCost;
        }

        private void Unlock()
        {
            GameEntry.Instance.lowPlayerDataObject.Data.autoCollectUnlocked = true;

            GameEntry.Instance.lowPlayerDataObject.SetDirty();
            // Writes the unlock at once instead of leaving it as dirty data for a later save.
            GameEntry.Instance.lowPlayerDataObject.SaveIfDirty();

            this.storeItemObject.SetActive(false);
            this.enabled = false;
        }
    }
}
