using System;

namespace TELRANOR
{
    /// <summary>
    /// As a setting, how many collects and engagement days a tale mail needs since the previous
    /// one; as saved data, the counts when the last tale mail was unlocked.
    /// </summary>
    [Serializable]
    public struct CatumLabTaleCondition
    {
        public int minCollectsCount;
        public int minEngagementDays;
    }
}
