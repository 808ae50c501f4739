/*
 * Declares three quest criteria types, numbered 0 to 2 in order.
 */
namespace TELRANOR
{
    public enum QuestCriteriaType
    {
        Increment,
        Milestone,
        MilestonePrecise
    }
}
