/*
 * Runs a repeating free-coins timer that is shown only while the player's coins are below
 * collectCost. Awake either restores the last claim time from low player data or, with no stored
 * claim, starts ready to claim. Update then counts down freeCoinsWaitTime seconds from the last
 * claim and switches to the claimable state when the time runs out. Claim pays the rolled reward,
 * stores the claim time in ticks, marks the data dirty and lets the next visible frame restart the
 * countdown.
 */
using EVROLIN;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    /// <summary>
    /// Do not modify!
    /// </summary>
    public class FreeCoinsController : MonoBehaviour
    {
        [SerializeField] private GameObject viewObject;
        [SerializeField] private FormatedText infoText;
        [SerializeField] private Button claimButton;

        [SerializeField, Space] private Color availableColor;
        [SerializeField] private Color unavailableColor;

        /// <summary>
        /// True while a reward is rolled and the button is enabled; Update skips the countdown in
        /// that state.
        /// </summary>
        private bool isWaitingForClaim;
        private int rewardValue;

        private System.DateTime lastTimeClaim;
        private System.TimeSpan waitingTime;

        private PlayerData playerData;
        private GameSettingCommon gameSettingCommon;

        public void Awake()
        {
            this.playerData = GameEntry.Instance.playerDataObject.Data;
            this.gameSettingCommon = GameEntry.Instance.gameSettingCommon;

            // Only a positive stored tick count counts as a previous claim; zero or less starts
            // ready to claim.
            if (GameEntry.Instance.lowPlayerDataObject.Data.lastTimeClaimFreeCoins > 0)
            {
                this.lastTimeClaim = new System.DateTime(GameEntry.Instance.lowPlayerDataObject.Data.lastTimeClaimFreeCoins);
                this.infoText.SetKeyContentColor(this.unavailableColor);
            }
            else
            {
                SetAsWaitingForClaim();
            }

            // The configured wait is in seconds.
            this.waitingTime = new System.TimeSpan(0, 0, GameEntry.Instance.gameSettingCommon.freeCoinsWaitTime);

            SetViewObjectVisibility();
        }

        public void Update()
        {
            // When the view is hidden nothing else is updated, so the countdown text and button
            // state refresh only while coins stay below collectCost.
            if (!SetViewObjectVisibility())
            {
                return;
            }

            if (this.isWaitingForClaim)
            {
                return;
            }

            System.TimeSpan elaspedTime = System.DateTime.Now - this.lastTimeClaim;
            // E.g. a 3600 s wait with 3500 s elapsed leaves 100 s shown; at zero or below, the
            // reward becomes claimable.
            System.TimeSpan remainingTime = this.waitingTime - elaspedTime;
            if (remainingTime.TotalSeconds <= 0)
            {
                SetAsWaitingForClaim();
            }
            else
            {
                DisplayTimeRemaining(remainingTime);
            }
        }

        public void Claim()
        {
            this.lastTimeClaim = System.DateTime.Now;

            GameEntry.Instance.playerDataObject.Data.AddCoins(this.rewardValue);
            GameEntry.Instance.lowPlayerDataObject.Data.lastTimeClaimFreeCoins = this.lastTimeClaim.Ticks;
            // Clearing this flag lets the next visible Update compute the new countdown and
            // disable the button.
            this.isWaitingForClaim = false;
            this.infoText.SetKeyContentColor(this.unavailableColor);

            GameEntry.Instance.playerDataObject.SetDirty();
            GameEntry.Instance.lowPlayerDataObject.SetDirty();

            FMod.Analytics.LogEvent("Claim_Hourly_reward", 1);
        }

        private bool SetViewObjectVisibility()
        {
            bool visible = this.playerData.Coins < this.gameSettingCommon.collectCost;
            this.viewObject.SetActive(visible);
            return visible;
        }

        private void SetAsWaitingForClaim()
        {
            this.isWaitingForClaim = true;

            this.rewardValue = GetRewardValue();

            this.claimButton.interactable = true;
            this.infoText.SetKeyContentColor(this.availableColor);
            this.infoText.SetText(NumberHelper.ToPrettyCoins(this.rewardValue));
        }

        private void DisplayTimeRemaining(System.TimeSpan timeRemaining)
        {
            this.claimButton.interactable = false;

            this.infoText.SetText(NumberHelper.ToTimeString(timeRemaining));
        }

        private int GetRewardValue()
        {
            int rewardViewRewardValue = GameEntry.Instance.gameSettingCommon.freeCoinsValue;
            // Multiplies by a random factor from Random.Range starting at 1 and truncates to int.
            rewardViewRewardValue = (int)(rewardViewRewardValue * Random.Range(1, GameEntry.Instance.gameSettingCommon.freeCoinsLuckyFactor));

            return rewardViewRewardValue;
        }
    }
}
