// Stands in for the Unity engine's scene part: scenes are the host's registered builders (StandIn.RegisterScene), loaded on the next frames.

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }
        public int buildIndex => data?.buildIndex ?? -1;
        public string name => data?.name;
        public bool isLoaded => data != null && data.loaded && !data.isAsset;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(Engine.active);
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName, LoadSceneMode.Single, false);
        public static void LoadScene(int sceneBuildIndex)
        {
            // Here a build index is the position in StandIn.RegisterScene's order, and registering
            // a name again keeps its index.
            if (sceneBuildIndex >= 0 && sceneBuildIndex < Engine.builders.Count) LoadScene(Engine.builders[sceneBuildIndex].Key);
            else Debug.LogError($"Scene with build index {sceneBuildIndex} couldn't be loaded because it has not been added to the build settings");
        }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.RequestLoad(sceneName, mode, true);
        public static AsyncOperation UnloadSceneAsync(string sceneName) => Engine.RequestUnload(sceneName);
    }
}
