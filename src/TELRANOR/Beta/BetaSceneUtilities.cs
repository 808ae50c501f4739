/*
 * Wipes all saved progress: every writable data entry through its manager, then all PlayerPrefs,
 * and writes the emptied prefs to disk at once.
 */
using FENRADEX.Core.Architecture.WritableData;
using UnityEngine;

namespace TELRANOR.Beta
{
    public class BetaSceneUtilities : MonoBehaviour
    {
        public void ClearAllData()
        {
            WritableDataManagerProvider.GetManager().DeleteAllData();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }
    }
}
