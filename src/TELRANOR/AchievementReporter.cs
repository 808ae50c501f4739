/*
 * Marked obsolete; it only calls the base LowUpdate and adds no behavior of its own.
 */
namespace TELRANOR {
    using FMod;
    using Mirifen;
    using UnityEngine.SocialPlatforms;
    using Valleto;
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
