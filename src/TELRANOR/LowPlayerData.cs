/*
 * Serializable record of lighter player progress: reward and mail timestamps, counters, tutorial
 * and auto-collect state. Init must run after each load. It stamps the install time on a first
 * launch, computes the engagement days and repairs null lists. IsFirstLaunch and EngagementDays
 * are not serialized, so only Init sets them for the current session.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    [System.Serializable]
    public class LowPlayerData
    {
        #region Serialized Fields

        [Header("Daily reward")]
        public long lastTimeClaimDailyReward = -1;

        [Header("Free coins")]
        public long lastTimeClaimFreeCoins = -1;

        [Header("Cat facts mails")]
        public int lastCatFactId = -1;

        [Header("Legendary Cats")]
        public List<string> legendaryUniqueCatIds = new List<string>();

        [Header("Dynamic luck events")]
        public List<LuckEvent> dynamicLuckEvents = new List<LuckEvent>();

        [Space]
        public long installTime = -1;

        /// <summary>
        /// Starts with eight zero entries, one counter per index.
        /// </summary>
        public List<int> raritiesCount = new List<int>() { 0, 0, 0, 0, 0, 0, 0, 0 };

        [Space]
        public List<BadgeNotificationData> badgeNotifications;

        [Space]
        public List<AchievementWrapper> achievementWrappers;

        public int lastDailyRewardIndex;
        public int lastCatFactEmailEngagementDay;

        [Header("Catum Lab Tales Mails")]
        public int catumLabUnlockedMailsCount;
        public CatumLabTaleCondition lastCatumLabTaleMailInfo;

        [Header("Auto Collect")]
        public CatRarity minAutoCollectRarity;
        public bool autoCollectUnlocked;

        [Header("Other")]
        public bool removedAds;
        public bool completedTutorial;
        public TutorialStatus tutorialStatus;

        public int collectsCount;
        public int keepsCount;
        public int sellsCount;

        public int maxConcurrentCatsCount;

        public float secondsSpent;

        #endregion

        #region Backward Compat
        [Obsolete]
        private List<int> legendaryCatIds = new List<int>();

        [Obsolete]
        private int legendaryCatSkipsCounts;
        [Obsolete]
        private LegendaryCondition lastLegendaryCatInfo;
        #endregion

        #region Properties

        /// <summary>
        /// NonSerialized, so it reflects only what Init found in this session.
        /// </summary>
        [NonSerialized] private bool isFirstLaunch;
        public bool IsFirstLaunch
        {
            get
            {
                return isFirstLaunch;
            }
            private set
            {
                isFirstLaunch = value;
            }
        }

        [NonSerialized] private int engagementDays;
        public int EngagementDays
        {
            get
            {
                return engagementDays;
            }
            private set
            {
                engagementDays = value;
            }
        }
        #endregion

        #region Methods

        public void Init()
        {
            if (installTime < 0)
            {
                installTime = DateTime.Now.Ticks;
                this.IsFirstLaunch = true;
            }
            else
            {
                this.IsFirstLaunch = false;
            }

            // Runs after the install-time stamp, so a first launch yields 0 engagement days.
            GetEngagmentDay();

            // Backward compat
            ListHelper.CorrectNullList(ref legendaryUniqueCatIds);
            ListHelper.CorrectNullList(ref dynamicLuckEvents);
            ListHelper.CorrectNullList(ref raritiesCount);
        }

        private void GetEngagmentDay()
        {
            DateTime creationTime = new DateTime(installTime);
            // Counts local calendar days, not 24-hour spans: an install at 23:50 checked at 00:10
            // the next day gives 1.
            EngagementDays = (int)(DateTime.Now.Date - creationTime.Date).TotalDays;
        }

        #endregion
    }
}
