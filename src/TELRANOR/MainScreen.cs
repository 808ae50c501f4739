/*
 * The six main screens, listed from Collect to Setting.
 */
namespace TELRANOR
{
    public enum MainScreen
    {
        Collect,
        Inventory,
        Store,
        Mail,
        Achievements,
        Setting
    }
}
