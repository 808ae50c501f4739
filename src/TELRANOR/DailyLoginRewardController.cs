/*
 * Computes a daily login reward once in Awake and shows a claim view while the reward is positive
 * and the player's coins are below collectCost. Each configured day reward is split into two
 * halves, one claimable before noon and one after noon on the same day. Consecutive days advance
 * an index into dailyRewards up to its last entry, and a gap of a day or more resets it to zero.
 * ClaimReward pays out, records the claim time and index in low player data, marks both data
 * objects dirty and hides the view.
 */
using EVROLIN;
using UnityEngine;

namespace TELRANOR
{
    public class DailyLoginRewardController : MonoBehaviour
    {
        [SerializeField] private GameObject viewObject;
        [SerializeField] private FormatedText rewardPromptText;

        [SerializeField, Space, Multiline] private string promptFormat_1 = "Daily reward (1/2)\r\n{0}";
        [SerializeField, Multiline] private string promptFormat_2 = "Daily reward (2/2)\r\n{0}";

        [Header("Test")]
        [SerializeField] private int test_Day;
        [SerializeField] private int test_Hour;

        private int rewardValue;
        private int rewardIndex;

        private PlayerData playerData;
        private GameSettingCommon gameSettingCommon;

        public void Awake()
        {
            // Runs before playerData and gameSettingCommon are cached; DetermineReward reads
            // GameEntry directly, so it does not need them.
            CheckDailyReward();

            this.playerData = GameEntry.Instance.playerDataObject.Data;
            this.gameSettingCommon = GameEntry.Instance.gameSettingCommon;
        }

        public void Update()
        {
            this.viewObject.SetActive(this.rewardValue > 0 && this.playerData.Coins < this.gameSettingCommon.collectCost);
        }

        public void ClaimReward()
        {
            GameEntry.Instance.playerDataObject.Data.AddCoins(this.rewardValue);

            GameEntry.Instance.lowPlayerDataObject.Data.lastTimeClaimDailyReward = GetNowDateTime().Ticks;
            GameEntry.Instance.lowPlayerDataObject.Data.lastDailyRewardIndex = this.rewardIndex;

            // A non-positive value keeps the view hidden in Update until the next Awake recomputes
            // the reward.
            this.rewardValue = -1;

            GameEntry.Instance.playerDataObject.SetDirty();
            GameEntry.Instance.lowPlayerDataObject.SetDirty();

            this.viewObject.gameObject.SetActive(false);

            FMod.Analytics.LogEvent("Claim_Daily_reward", 1);
        }

        private void DetermineReward()
        {
            DetermineRawReward();
            if (this.rewardValue > 0)
            {
                // Multiplies by a random factor from Random.Range starting at 1 and truncates to
                // int, e.g. 100 × 1.37 becomes 137.
                this.rewardValue = (int)(this.rewardValue * Random.Range(1, GameEntry.Instance.gameSettingCommon.dailyRewardLuckyFactor));
            }
        }

        private void DetermineRawReward()
        {
            long lastTimeClaimTicks = GameEntry.Instance.lowPlayerDataObject.Data.lastTimeClaimDailyReward;
            // A negative stored tick count means no claim was recorded, so the first half of entry
            // zero is offered.
            if (lastTimeClaimTicks < 0)
            {
                this.rewardValue = (int)(GameEntry.Instance.gameSettingCommon.dailyRewards[0] / 2.0f);
                this.rewardIndex = 0;
                return;
            }

            System.DateTime lastTimeClaim = new System.DateTime(lastTimeClaimTicks);
            System.DateTime nowTime = GetNowDateTime();
            // A stored claim dated after today yields no reward.
            if (lastTimeClaim.Date > nowTime.Date)
            {
                this.rewardValue = -1;
                return;
            }

            if (lastTimeClaim.Date == nowTime.Date)
            {
                // A morning claim followed by an afternoon visit gives the second half at the same
                // index. E.g. a claim at 09:00, now 15:00 and dailyRewards[1] = 200 give 100.
                if (lastTimeClaim.Hour < 12 && nowTime.Hour >= 12)
                {
                    this.rewardIndex = GameEntry.Instance.lowPlayerDataObject.Data.lastDailyRewardIndex;
                    this.rewardValue = (int)(GameEntry.Instance.gameSettingCommon.dailyRewards[this.rewardIndex] / 2.0f);
                }
                else
                {
                    // Same day, already claimed.
                    this.rewardValue = -1;
                }

                return;
            }

            // Claimed yesterday, so the index advances and is clamped to the last entry. E.g. with
            // three entries and a last index of 2, it stays 2.
            if (lastTimeClaim.Date.AddDays(1) == nowTime.Date)
            {
                // Give bonus.
                int lastIndex = GameEntry.Instance.gameSettingCommon.dailyRewards.Count - 1;
                this.rewardIndex = GameEntry.Instance.lowPlayerDataObject.Data.lastDailyRewardIndex + 1;
                if (this.rewardIndex > lastIndex)
                {
                    this.rewardIndex = lastIndex;
                }

                this.rewardValue = (int)(GameEntry.Instance.gameSettingCommon.dailyRewards[this.rewardIndex] / 2.0f);
            }
            else
            {
                // Miss a day or more.
                this.rewardIndex = 0;
                this.rewardValue = (int)(GameEntry.Instance.gameSettingCommon.dailyRewards[0] / 2.0f);
            }
        }

        private System.DateTime GetNowDateTime()
        {
            return System.DateTime.Now;
        }

        private void SetPromptText()
        {
            // Before noon the first prompt format is used; from noon on, the second.
            string format = GetNowDateTime().Hour < 12 ? this.promptFormat_1 : this.promptFormat_2;
            string prettyValue = NumberHelper.ToPrettyCoins(this.rewardValue);
            this.rewardPromptText.SetText(format, prettyValue);
        }

        [ContextMenu("CheckDailyReward")]
        private void CheckDailyReward()
        {
            DetermineReward();
            if (this.rewardValue > 0)
            {
                SetPromptText();
            }
        }
    }
}
