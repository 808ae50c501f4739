/*
 * Declares four tutorial states, numbered 0 to 3 in order.
 */
namespace TELRANOR
{
    public enum TutorialStatus
    {
        NotStarted,
        Started,
        Completed,
        Aborted
    }
}
