/*
 * Asset holding a legendary cat's display name and gene, loaded by LegendaryCatDataManager.
 */
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "LegendaryCatData", menuName = "TELRANOR/Legendary Cat/LegendaryCatData")]
    public class LegendaryCatData : ScriptableObject
    {
        public string catName;

        public Gene gene;
    }
}
