/*
 * Tracks achievement progress locally and merges it with the platform's achievement data. Awake
 * loads or creates the achievement wrappers kept in the saved player data and syncs them with the
 * quest definitions. It then files the unfinished ones into one list per QuestCriteria. Start
 * loads online progress after a delay once the user is authenticated, then rebuilds those lists.
 * UpdateValue feeds a value to every unfinished achievement of a criteria and removes the ones it
 * completes.
 */
namespace TELRANOR {
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using FMod;
    using System.Linq;
    using UnityEngine.SocialPlatforms;
    using System;

    public class AchievementsManager : MonoBehaviour {
        /// <summary>
        /// Each event starts with an empty delegate, so it can be raised without a null check.
        /// </summary>
        public static event Action OnLoadedOfflineData = delegate { };
        public static event Action OnLoadedOnlineData = delegate { };
        public static event Action<AchievementWrapper> OnAchievementCompleted = delegate { };

        public bool LoadedOfflineData {
            get {
                return loadedOfflineData;
            }
            private set {
                loadedOfflineData = value;
            }
        }

        [Header("Test")]
        [SerializeField]
        private QuestCriteria test_QuestCriteria;
        [SerializeField]
        private double test_value;

        /// <summary>
        /// Every achievement by id, completed or not; used to match online entries.
        /// </summary>
        private Dictionary<string, AchievementWrapper> allAchievements;
        /// <summary>
        /// For each criteria, only the achievements not yet completed.
        /// </summary>
        private Dictionary<QuestCriteria, List<AchievementWrapper>> activeAchievementsDictionary;
        private bool loadedOfflineData;

        /// <summary>
        /// Real-time seconds to wait before loading online achievements, unaffected by timeScale.
        /// </summary>
        [SerializeField]
        private float loadOnlineAchievementsDelayTime = 1f;

        public void Awake() {
            // Order matters: the lists must exist and the wrappers must be loaded before the
            // unfinished ones can be filed.
            InitializeActiveAchievementsDictionary();
            LoadOfflineAchievements();
            UpdateActiveAchievementsDictionary();
        }

        public void Start() {
            if (Social.localUser.authenticated) {
                UseIOSAchievementCompletionBanner();
                StartCoroutine(LoadOnlineAchievementsDelay());
            }
            else {
                UseIOSAchievementCompletionBanner();
                // Subscribing before TryAuthenticate catches success even when another component's
                // attempt is already running; a failed attempt leaves the handler waiting for a
                // later success.
                LoginToSocialPlatform.OnUserAuthenticated += OnUserAuthenticated;
                LoginToSocialPlatform.TryAuthenticate();
            }
        }

        public void UpdateValue(QuestCriteria criteria, double value) {

            var listAchievements = activeAchievementsDictionary[criteria];
            int achievementsUpdated = 0;
            // Iterates backwards so that RemoveAt does not skip the next element.
            for (int i = listAchievements.Count - 1; i >= 0; i--) {
                var achie = listAchievements[i];
                achie.UpdateValue(value);
                achievementsUpdated++;
                if (achie.Completed) {
                    listAchievements.RemoveAt(i);
                    OnAchievementCompleted(achie);
                }
            }
            // Every visited achievement counts, so any non-empty list marks the data dirty even if
            // no value changed.
            if (achievementsUpdated > 0) {
                GameEntry.Instance.lowPlayerDataObject.SetDirty();
            }
        }

        private void InitializeActiveAchievementsDictionary() {
            activeAchievementsDictionary = new Dictionary<QuestCriteria, List<AchievementWrapper>>();
            foreach (QuestCriteria criteria in Enum.GetValues(typeof(QuestCriteria)).Cast<QuestCriteria>()) {
                activeAchievementsDictionary.Add(criteria, new List<AchievementWrapper>());
            }
        }

        private void OnUserAuthenticated() {
            // Unsubscribes first, so later authentications do not reload again.
            LoginToSocialPlatform.OnUserAuthenticated -= OnUserAuthenticated;
            StartCoroutine(LoadOnlineAchievementsDelay());
        }

        IEnumerator LoadOnlineAchievementsDelay() {
            yield return new WaitForSecondsRealtime(loadOnlineAchievementsDelayTime);
            LoadOnlineAchievements();
        }

        void LoadOnlineAchievements() {
            Social.LoadAchievements(OnOnlineAchievementsLoaded);
        }

        void OnOnlineAchievementsLoaded(IAchievement[] achievements) {
            UpdateAchievementsFromOnlineData(achievements);
            // Rebuilt so each list again holds only wrappers whose Completed is false after the
            // online progress.
            UpdateActiveAchievementsDictionary();
            OnLoadedOnlineData();
        }

        public static void UseIOSAchievementCompletionBanner() {
        }

        void UpdateAchievementsFromOnlineData(IAchievement[] onlineAchievements) {
            foreach (var onlineAch in onlineAchievements) {
                AchievementWrapper achievement = null;
                if (DevMode.IsOn) Debug.LogFormat("Online achievement: {0} -- {1}", onlineAch.id, onlineAch.percentCompleted);
                // Online ids with no local wrapper are ignored; matched ones keep the higher of
                // their own progress and percentCompleted, which runs 0 to 100.
                if (allAchievements.TryGetValue(onlineAch.id, out achievement)) {
                    achievement.SetProgress(Math.Max(achievement.CurrentPercentCompleted, onlineAch.percentCompleted));
                    if (DevMode.IsOn) Debug.Log("Matched offline achievement");
                }
                else {
                }
            }
        }

        private void LoadOfflineAchievements() {
            // The wrappers live in the saved player data, so this method edits that list in place
            // and progress persists with it.
            var achievementWrappers = GameEntry.Instance.lowPlayerDataObject.Data.achievementWrappers;
            var questDefinitions = QuestDefinitionsSetting.QuestDefinitions;

            if (achievementWrappers == null) {
                achievementWrappers = new List<AchievementWrapper>();
                GameEntry.Instance.lowPlayerDataObject.Data.achievementWrappers = achievementWrappers;
            }
            // An empty list gets one new wrapper per definition, in definition order.
            if (achievementWrappers.Count == 0) {
                for (int i = 0; i < questDefinitions.Count; i++) {
                    achievementWrappers.Add(new AchievementWrapper(questDefinitions[i]));
                    GameEntry.Instance.lowPlayerDataObject.SetDirty();
                }
            }
            else {
                // ensure sync list
                if (VersionManager.Instance.HasLastVersion) {
                    SyncAchievementWrapperWithDefinitions(achievementWrappers, questDefinitions);
                }
                else {// just update quest definition
                    // Pairs wrappers and definitions by index, so the saved list needs at least as
                    // many entries, in the same order.
                    for (int i = 0; i < questDefinitions.Count; i++) {
                        achievementWrappers[i].SetQuestDefition(questDefinitions[i]);
                    }
                }
            }
            allAchievements = achievementWrappers.ToDictionary();
            loadedOfflineData = true;
            // Raised synchronously from Awake, so only handlers already subscribed receive it;
            // LoadedOfflineData lets later readers check.
            OnLoadedOfflineData();
        }

        private void SyncAchievementWrapperWithDefinitions(List<AchievementWrapper> currentAchievements, List<QuestDefinition> questDefinitions) {
            List<AchievementWrapper> tempNewList = new List<AchievementWrapper>();
            var oldAchievementsDic = currentAchievements.ToDictionary();

            for (int i = 0; i < questDefinitions.Count; i++) {
                var questDefinition = questDefinitions[i];
                AchievementWrapper currentAchievementWrapper = null;
                // Example: saved A and B with definitions B and C gives B with its old progress,
                // then a new C; A is dropped.
                if (!oldAchievementsDic.TryGetValue(questDefinition.Id, out currentAchievementWrapper)) {
                    currentAchievementWrapper = new AchievementWrapper(questDefinition);
                }
                else {
                    currentAchievementWrapper.SetQuestDefition(questDefinition);
                }
                tempNewList.Add(currentAchievementWrapper);
            }
            // The list is refilled rather than replaced, because the player data holds this same
            // list object.
            currentAchievements.Clear();
            for (int i = 0; i < tempNewList.Count; i++) {
                currentAchievements.Add(tempNewList[i]);
            }
        }

        private void UpdateActiveAchievementsDictionary() {
            foreach (QuestCriteria criteria in Enum.GetValues(typeof(QuestCriteria)).Cast<QuestCriteria>()) {
                activeAchievementsDictionary[criteria].Clear();
            }
            var activeAchievements = GameEntry.Instance.lowPlayerDataObject.Data.achievementWrappers;
            if (activeAchievements != null) {
                foreach (var achie in activeAchievements) {
                    if (!achie.Completed)
                        activeAchievementsDictionary[achie.QuestDefinition.criteria].Add(achie);
                }
            }
        }

    }
}
