/*
 * Reads the version the last launch saved under VersionKey. test_forceTriggerNewVersion makes it
 * report one even when none differs from the current version.
 */
using UnityEngine;

namespace TELRANOR
{
    public partial class VersionManager
    {
        /// <summary>
        /// True when the stored version differs from CurrentVersion (or the test flag is set); without
        /// a stored version, lastVersionInfo is the current one.
        /// </summary>
        private bool GetLastVersion(out VersionInfo lastVersionInfo)
        {
            string lastVersion = PlayerPrefs.GetString(VersionKey, string.Empty);
            bool hasStored = !string.IsNullOrEmpty(lastVersion);

            lastVersionInfo = hasStored ? new VersionInfo(lastVersion) : CurrentVersionInfo;
            return test_forceTriggerNewVersion || (hasStored && lastVersion != CurrentVersion);
        }
    }
}
