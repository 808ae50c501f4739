using EnhancedUI.EnhancedScroller;
using FMod;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SocialPlatforms;

namespace TELRANOR
{
    public class AchievementView : EnhancedScrollerCellView
    {
        [Header("AchievementView")]
        [SerializeField]
        Text textName = default;
        [SerializeField]
        Image icon = default;
        [SerializeField]
        Text textDescription = default;

        [Space]
        [SerializeField]
        GameObject lockedObject = null;
        [SerializeField]
        GameObject unlockedObject = null;

        [Space]
        [SerializeField]
        Image lockedImage = default;
        [SerializeField]
        Image unlockedImage = default;
        [SerializeField]
        Sprite lockedSpriteNormal = default;
        [SerializeField]
        Sprite unlockedSpriteNormal = default;
        [SerializeField]
        Sprite lockedSpriteLegendary = default;
        [SerializeField]
        Sprite unlockedSpriteLegendary = default;

        AchievementWrapper achievementWrapper;

        public void SetData(AchievementWrapper achievementWrapper)
        {
            if (this.achievementWrapper != null)
            {
                this.achievementWrapper.OnCompleted -= AchievementWrapper_OnCompleted;
            }
            achievementWrapper.OnCompleted += AchievementWrapper_OnCompleted;

            this.achievementWrapper = achievementWrapper;

            SetOneTimeView();
            SetDynamicView();
        }

        public void SetDynamicView()
        {
            if(achievementWrapper.Completed)
            {
                SetUnlockedView();
            }
            else
            {
                SetLockedView();
            }
        }

        public override void RefreshCellView()
        {
            base.RefreshCellView();

            SetDynamicView();
        }

        private void AchievementWrapper_OnCompleted()
        {
            SetDynamicView();
        }

        void SetLockedView()
        {
            lockedObject.SetActive(true);
            unlockedObject.SetActive(false);

            textName.text = achievementWrapper.QuestDefinition.preName.ToUpper();
            textDescription.text = achievementWrapper.QuestDefinition.preDescription;

            lockedImage.sprite = achievementWrapper.QuestDefinition.isLegendary ? lockedSpriteLegendary : lockedSpriteNormal;
        }

        void SetUnlockedView()
        {
            lockedObject.SetActive(false);
            unlockedObject.SetActive(true);

            textName.text = achievementWrapper.QuestDefinition.name.ToUpper();
            textDescription.text = achievementWrapper.QuestDefinition.description;

            unlockedImage.sprite = achievementWrapper.QuestDefinition.isLegendary ? unlockedSpriteLegendary : unlockedSpriteNormal;
        }

        void SetOneTimeView()
        {
            icon.sprite = achievementWrapper.QuestDefinition.icon;
        }
    }
}
