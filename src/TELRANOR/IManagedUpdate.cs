/*
 * Three update hooks matching Unity's Update, FixedUpdate and LateUpdate phases.
 */
namespace TELRANOR
{
    public interface IManagedUpdate
    {
        void ManagedUpdate();
        void ManagedFixUpdate();
        void ManagedLateUpdate();
    }
}
