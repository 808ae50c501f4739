/*
 * Unlocks the next assistant tale mail on Awake when the player has progressed enough since the
 * previous one. ShouldUnlockNextMail compares the engagement days and collects gained since a
 * stored snapshot against the settings entry at index catumLabUnlockedMailsCount. UnlockNextMail
 * uses the same count to build the mail id, then increments it and records a new snapshot.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TELRANOR
{
    public class CatumLabTalesMailsDeliver : MonoBehaviour
    {
        private const string MailIdFormat = "CatLadyAssistant_{0:00}";

        public void Awake()
        {
            TryUnlockNextMail();
        }

        private void TryUnlockNextMail()
        {
            if (ShouldUnlockNextMail())
            {
                UnlockNextMail();
            }
        }

        private void UnlockNextMail()
        {
            // With a count of 0 the id is "CatLadyAssistant_00", so mail ids and condition entries
            // both start at index zero.
            var mailId = string.Format(MailIdFormat, GameEntry.Instance.lowPlayerDataObject.Data.catumLabUnlockedMailsCount);
            var mailInfo = MailHelper.TryGetMailInfo(mailId);

            if (mailInfo == null)
            {
                return;
            }

            MailHelper.UnlockMail(mailInfo);
            var lowPlayerData = GameEntry.Instance.lowPlayerDataObject.Data;
            lowPlayerData.catumLabUnlockedMailsCount++;
            // The snapshot stores absolute totals at unlock time rather than thresholds, so the
            // next check measures progress from this moment.
            lowPlayerData.lastCatumLabTaleMailInfo = new CatumLabTaleCondition()
            {
                minCollectsCount = lowPlayerData.collectsCount,
                minEngagementDays = lowPlayerData.EngagementDays
            };
            GameEntry.Instance.lowPlayerDataObject.SetDirty();
        }

        private bool ShouldUnlockNextMail()
        {
            var lowPlayerData = GameEntry.Instance.lowPlayerDataObject.Data;
            if (!lowPlayerData.completedTutorial)
            {
                return false;
            }
            List<CatumLabTaleCondition> mailConditions = GameEntry.Instance.gameSettingCommon.catumLabTaleConditions;

            // Once every configured condition has been used, no further mails unlock.
            if (mailConditions.Count <= lowPlayerData.catumLabUnlockedMailsCount)
            {
                return false;
            }

            var nextMailCondition = mailConditions[lowPlayerData.catumLabUnlockedMailsCount];

            var previousConditionInfo = lowPlayerData.lastCatumLabTaleMailInfo;

            var engagementDays = lowPlayerData.EngagementDays;
            // Example: snapshot day 3, now day 5, condition 2 days gives a delta of 2, which
            // passes; snapshot collects 40, now 70, condition 25 gives a delta of 30, which also
            // passes, so the mail unlocks.
            var engagementDaysDelta = engagementDays - previousConditionInfo.minEngagementDays;
            if (engagementDaysDelta < nextMailCondition.minEngagementDays)
            {
                return false;
            }

            var collectsCountDelta = lowPlayerData.collectsCount - previousConditionInfo.minCollectsCount;
            if (collectsCountDelta < nextMailCondition.minCollectsCount)
            {
                return false;
            }

            return true;
        }
    }
}
