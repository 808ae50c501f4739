/*
 * An item with an Id; ListHelper.ToDictionary keys items by it.
 */
namespace TELRANOR
{
    public interface IUnique<T>
    {
        T Id { get; }
    }
}
