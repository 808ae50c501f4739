using EnhancedUI.EnhancedScroller;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace TELRANOR
{
    [RequireComponent(typeof(EnhancedUI.EnhancedScroller.EnhancedScroller))]
    public class AchievementViewsManager : MonoBehaviour, IEnhancedScrollerDelegate
    {
        [SerializeField, HideInNormalInspector]
        EnhancedUI.EnhancedScroller.EnhancedScroller enhancedScroller = default;

        [Space]
        [SerializeField]
        AchievementView achievementViewPrototype = default;
        [SerializeField]
        EnhancedUI.EnhancedScroller.EnhancedScrollerCellView additionalView = default;

        [Space]
        [SerializeField]
        float achievementViewHeight = default;
        [SerializeField]
        float topAditionalViewHeight = default;
        [SerializeField]
        float bottomAditionalViewHeight = default;

        List<AchievementWrapper> achievements;
        List<AchievementWrapper> visibleAchievements = new List<AchievementWrapper>();
        
        public void Reset()
        {
            enhancedScroller = GetComponent<EnhancedUI.EnhancedScroller.EnhancedScroller>();
        }

        public void Awake()
        {
            achievementViewPrototype.gameObject.SetActive(false);
            additionalView.gameObject.SetActive(false);
        }

        public void Start()
        {
            if(GameEntry.Instance.achievementsManager.LoadedOfflineData)
            {
                InitTheListView();
            }
            else
            {
                AchievementsManager.OnLoadedOfflineData += AchievementsManager_OnLoadedOfflineData;
            }

            AchievementsManager.OnLoadedOnlineData += AchievementsManager_OnLoadedOnlineData;
        }

        public void OnDestroy()
        {
            AchievementsManager.OnLoadedOfflineData -= AchievementsManager_OnLoadedOfflineData;
            AchievementsManager.OnLoadedOnlineData -= AchievementsManager_OnLoadedOnlineData;
            AchievementsManager.OnAchievementCompleted -= AchievementsManager_OnAchievementCompleted;
        }

        private void AchievementsManager_OnLoadedOnlineData()
        {
            SetAchievementViewDynamicView();
        }

        private void AchievementsManager_OnLoadedOfflineData()
        {
            InitTheListView();
            AchievementsManager.OnLoadedOfflineData -= AchievementsManager_OnLoadedOfflineData;
        }

        private void SetAchievementViewDynamicView()
        {
            PrepareVisibleAchievements();

            enhancedScroller.ReloadData();
        }

        private void InitTheListView()
        {
            achievements = GameEntry.Instance.lowPlayerDataObject.Data.achievementWrappers;

            PrepareVisibleAchievements();

            enhancedScroller.Delegate = this;

            AchievementsManager.OnAchievementCompleted += AchievementsManager_OnAchievementCompleted;
        }

        private void AchievementsManager_OnAchievementCompleted(AchievementWrapper achievementWrapper)
        {
            // Really need to refresh entire list if it's hidden.
            if(achievementWrapper.QuestDefinition.isHidden)
            {
                SetAchievementViewDynamicView();
                return;
            }

            enhancedScroller.RefreshActiveCellViews();
        }

        private void PrepareVisibleAchievements()
        {
            visibleAchievements.Clear();
            for (int i = 0; i < achievements.Count; i++)
            {
                var achievement = achievements[i];
                if (!achievement.Completed)
                {
                    if(achievement.QuestDefinition.isHidden)
                    {
                        continue;
                    }
                }

                visibleAchievements.Add(achievement);
            }
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // 2 is additional: top and bottom
            return visibleAchievements.Count + 2;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            if(dataIndex == 0)
            {
                return topAditionalViewHeight;
            }

            if(dataIndex == visibleAchievements.Count + 1)
            {
                return bottomAditionalViewHeight;
            }

            return achievementViewHeight;
        }

        public EnhancedUI.EnhancedScroller.EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            EnhancedScrollerCellView cellView;

            if (dataIndex == 0 || dataIndex == visibleAchievements.Count + 1)
            {
                cellView = scroller.GetCellView(additionalView);
            }
            else
            {
                var achievement = visibleAchievements[dataIndex - 1];

                cellView = scroller.GetCellView(achievementViewPrototype);
                var achievementView = cellView as AchievementView;
                achievementView.SetData(achievement);
            }

            cellView.gameObject.SetActive(true);
            return cellView;
        }
    }
}
