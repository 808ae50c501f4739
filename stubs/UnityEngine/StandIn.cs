// Stands in for the Unity engine's player: the calls a host program makes to run the game without the engine.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class StandIn
    {
        public static void RegisterScene(string name, Action build)
        {
            int i = Engine.builders.FindIndex(b => b.Key == name);
            var entry = new KeyValuePair<string, Action>(name, build);
            if (i >= 0) Engine.builders[i] = entry; else Engine.builders.Add(entry);
        }
        public static void LoadScene(string name) => Engine.LoadNow(name, LoadSceneMode.Additive);
        public static void Frame(float deltaTime) => Engine.Frame(deltaTime);
        public static void Focus(bool focus) => Engine.Focus(focus);
        public static void Quit() => Engine.Quit();
        public static IEnumerable<GameObject> Roots() => Engine.Roots();
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(true) { name = name };
            Engine.CreateGameObject(go, typeof(Transform), Engine.assets);
            return go;
        }
        public static string AssetsPath => Assets.Root;
        public static ScriptableObject LoadAsset(string path) => Assets.LoadAsset(path);
        public static T LoadAsset<T>(string path) where T : ScriptableObject => Assets.LoadAsset(path) as T;
    }
}
