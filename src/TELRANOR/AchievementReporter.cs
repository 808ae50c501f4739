/*
 * Marked obsolete; it only calls the base LowUpdate and adds no behavior of its own.
 */
namespace TELRANOR {
    using FMod;
    using UnityEngine.SocialPlatforms;
    using UnityEngine;
    using UnityEngine.Profiling;
    using UnityEngine.SceneManagement;

    [System.Obsolete()]
    public class AchievementReporter : LowUpdater {
        protected override void LowUpdate() {
            base.LowUpdate();
        }
    }
}
