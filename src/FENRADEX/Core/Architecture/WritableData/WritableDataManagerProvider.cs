/*
 * Hands out a single shared WritableDataManager, created on the first GetManager call and returned
 * again on every later call.
 */
namespace FENRADEX.Core.Architecture.WritableData
{
    public static class WritableDataManagerProvider
    {
        private static WritableDataManager manager;

        public static WritableDataManager GetManager()
        {
            return manager ?? (manager = new WritableDataManager());
        }
    }
}
