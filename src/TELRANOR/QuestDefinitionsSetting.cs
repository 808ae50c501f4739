using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "QuestDefinitionsSetting", menuName = "TELRANOR/QuestDefinitionsSetting")]
    public class QuestDefinitionsSetting : ScriptableObject
    {
        static QuestDefinitionsSetting instance;

        [SerializeField]
        List<QuestDefinition> questDefinitions = new List<QuestDefinition>();

        public static int QuestDefinitionsCount
        {
            get
            {
                GetInstanceIfNeeded();

                return instance.questDefinitions.Count;
            }
        }

        public static List<QuestDefinition> QuestDefinitions
        {
            get
            {
                GetInstanceIfNeeded();

                return instance.questDefinitions;
            }
        }

        public static QuestDefinition GetQuestDefinition(int listOrder)
        {
            GetInstanceIfNeeded();
            return instance.questDefinitions[listOrder];
        }

        static void GetInstanceIfNeeded()
        {
            if (instance == null)
            {
                instance = GameEntry.Instance.questDefinitionsSetting;
            }
        }
    }

}
