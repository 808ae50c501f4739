using System;
using UnityEngine;

namespace TELRANOR
{
    [Serializable]
    public struct QuestDefinition
    {
        public string preName;
        public string name;

        public string preDescription;
        public string description;

        public Sprite icon;

        public bool isLegendary;
        public bool isHidden;

        [Header("Ids")]
        [SerializeField]
        public string idIOS;

        [SerializeField]
        public string idAndroid;

        public string Id
        {
            get
            {
                return idAndroid;
            }
        }

        [Header("Criterion")]
        public float targetValue;
        public QuestCriteria criteria;
        public QuestCriteriaType criteriaType;
    }
}
