/*
 * Hands out ints counting up from 0, one per call, for the life of the app.
 */
namespace TELRANOR
{
    public static class UniqueIdGenerator
    {
        static int nextId = 0;

        /// <summary>
        /// Returns the value before incrementing, so the first call gives 0 and the second gives 1.
        /// </summary>
        public static int GetNextUniqueId()
        {
            var result = nextId;
            nextId++;
            return result;
        }
    }
}
