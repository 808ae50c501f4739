using System;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;
using System.Runtime.Serialization;

namespace TELRANOR
{
    [Serializable]
    public class AchievementWrapper : IUnique<string>
    {
        [NonSerialized]
        QuestDefinition questDefinition;
        double currentPercentCompleted;
        string id;


        [field: NonSerialized]
        public event Action OnUpdated;
        [field: NonSerialized]
        public event Action OnCompleted;

        public bool Completed
        {
            get
            {
                return CurrentPercentCompleted >= 100d;
            }
        }

        public double CurrentPercentCompleted
        {
            get
            {
                return currentPercentCompleted;
            }

            private set
            {
                currentPercentCompleted = value;
            }
        }

        public string Id
        {
            get
            {
                return id;
            }

            private set
            {
                id = value;
            }
        }

        public QuestDefinition QuestDefinition
        {
            get
            {
                return questDefinition;
            }

            private set
            {
                questDefinition = value;
            }
        }



        public AchievementWrapper(QuestDefinition definition, IAchievement achievement)
        {
            SetQuestDefition(definition);

            CurrentPercentCompleted = achievement.percentCompleted;
        }

        public AchievementWrapper(QuestDefinition definition, double percentCompleted = 0d)
        {
            SetQuestDefition(definition);

            CurrentPercentCompleted = percentCompleted;

            InitEvents();
        }

        [OnDeserialized]
        void OnDeserializedMethod(StreamingContext context)
        {
            InitEvents();
        }

        void InitEvents()
        {
            OnUpdated = () => { };
            OnCompleted = () => { };
        }

        public void UpdateValue(double value)
        {
            switch (QuestDefinition.criteriaType)
            {
                case QuestCriteriaType.Increment:
                    UpdateCounter(value);
                    break;
                case QuestCriteriaType.Milestone:
                    UpdateMilestone(value);
                    break;
                case QuestCriteriaType.MilestonePrecise:
                    UpdateMilestonePrecise(value);
                    break;
                default:
                    break;
            }

            OnUpdated();

            if (Completed)
            {
                OnCompleted();
            }
        }

        void UpdateCounter(double value)
        {
            var percent = value / QuestDefinition.targetValue * 100d;

            CurrentPercentCompleted += percent;

            if (Social.localUser.authenticated)
            {
                Social.ReportProgress(questDefinition.Id, currentPercentCompleted,
                    null);
            }
        }

        void UpdateMilestone(double value)
        {
            var percent = (value) / QuestDefinition.targetValue * 100d;

            CurrentPercentCompleted = Math.Max(percent, CurrentPercentCompleted);

            if (Social.localUser.authenticated)
            {
                Social.ReportProgress(questDefinition.Id, currentPercentCompleted,
                    null);
            }
        }

        void UpdateMilestonePrecise(double value)
        {
            var percent = (1d - Math.Abs(value - QuestDefinition.targetValue) / QuestDefinition.targetValue) * 100d;

            CurrentPercentCompleted = Math.Max(percent, CurrentPercentCompleted);

            if (Social.localUser.authenticated)
            {
                Social.ReportProgress(questDefinition.Id, currentPercentCompleted,
                    null);
            }
        }

        public void SetQuestDefition(QuestDefinition definition)
        {
            QuestDefinition = definition;

            id = QuestDefinition.Id;

            InitEvents();
        }

        public void SetProgress(double progress)
        {
            currentPercentCompleted = progress;
        }
    }
}
