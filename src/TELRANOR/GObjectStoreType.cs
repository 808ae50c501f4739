/*
 * Store kinds; FilesHelper uses FileName for textures kept as files.
 */
namespace TELRANOR
{
    public enum GObjectStoreType
    {
        None,
        UnityResource,
        FileName
    }
}
