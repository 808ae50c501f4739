using UnityEngine;

namespace TELRANOR
{
    public class QuestCriteriaUpdater : MonoBehaviour
    {
        [SerializeField]
        QuestCriteria questCriteria = default;

        public void UpdateQuestCriteria(float value)
        {
            GameEntry.Instance.achievementsManager.UpdateValue(questCriteria, value);
        }
    }
}
