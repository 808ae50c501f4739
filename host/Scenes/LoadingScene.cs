// The Loading scene: FacebookInit (flushes the analytics held until Facebook is ready), VersionManager (kept across scenes), BetaDetector, the loading screen with its progress bar and version label.
using TELRANOR;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class LoadingScene
    {
        public static LoadingScreenController Controller;

        /// <summary>True once the scene was built and its objects are gone again.</summary>
        public static bool Unloaded => Controller is object && Controller == null;

        public static void Build()
        {
            Go("FacebookInit").Add<FMod.FacebookInit>();
            var version = Go("VersionManager").Add<VersionManager>();
            version.On("onNewVersion", Label("NewVersion", version.transform, "New version", false).gameObject, "SetActive", true);

            var canvas = Go("Canvas").transform;
            var beta = Go("BetaDetector", canvas).Add<BetaDetector>();
            beta.On("onBeta", Label("Beta", canvas, "Beta", false).gameObject, "SetActive", true);
            var label = Label("Version", canvas, "");
            label.Add<VersionDisplayer>().Set("formatedText", label.Formated("{0}"));
            Controller = Go("LoadingScreen", canvas).Add<LoadingScreenController>()
                .Set("initialWeight", 1f).Set("loadSceneWeight", 1f).Set("finalWeight", 1f);
            Controller.Child("progressBar");
        }
    }
}
