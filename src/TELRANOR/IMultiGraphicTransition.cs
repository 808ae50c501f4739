namespace TELRANOR
{
    /// <summary>
    /// Marks a selectable that tints extra graphics along with its target graphic.
    /// </summary>
    public interface IMultiGraphicTransition
    {
    }
}
