/*
 * An item with a Weight, as IntegerRange supplies for Weighter.PickOne.
 */
namespace TELRANOR
{
    public interface IWeighted
    {
        float Weight { get; }
    }
}
