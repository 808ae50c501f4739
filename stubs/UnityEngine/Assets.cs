// Stands in for the Unity engine's asset loading: ScriptableObjects from Assets/<path>.json, art from .png/.txt or blank placeholders, Resources.Load.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static class Assets
    {
        static string root;
        static readonly Dictionary<string, ScriptableObject> loaded = new Dictionary<string, ScriptableObject>();
        static readonly Dictionary<string, Object> art = new Dictionary<string, Object>();

        // GAME_ASSETS_DIR, else the first folder holding Assets/ walking up from the current directory, then from the program's.
        internal static string Root
        {
            get
            {
                if (root != null) return root;
                var env = Environment.GetEnvironmentVariable("GAME_ASSETS_DIR");
                if (!string.IsNullOrEmpty(env)) return root = Path.GetFullPath(env);
                foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return root = Path.Combine(d.FullName, "Assets");
                return root = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
            }
        }

        static string File(string path) => Path.Combine(Root, path.Replace('\\', '/').TrimStart('/'));

        internal static ScriptableObject LoadAsset(string path)
        {
            if (loaded.TryGetValue(path, out var so)) return so;
            var file = File(path) + ".json";
            if (!System.IO.File.Exists(file)) { Debug.LogError("Asset not found: " + file); return null; }
            var json = JObject.Parse(System.IO.File.ReadAllText(file));
            var typeName = (string)json["$script"];
            var type = FindType(typeName);
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type)) { Debug.LogError($"Asset {path}: unknown script '{typeName}'"); return null; }
            json.Remove("$script");
            so = ScriptableObject.CreateRaw(type);
            so.name = Path.GetFileName(path);
            so.assetPath = path;
            loaded[path] = so;
            EngineJson.Populate(json, so);
            Engine.Send(so, "Awake");
            Engine.Send(so, "OnEnable");
            return so;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static Type FindType(string fullName)
        {
            if (fullName == null) return null;
            if (!types.TryGetValue(fullName, out var t))
                types[fullName] = t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(x => x != null);
            return t;
        }

        internal static bool IsArt(Type t) => t == typeof(Sprite) || t == typeof(Texture) || t == typeof(Texture2D) || t == typeof(AudioClip)
            || t == typeof(Material) || t == typeof(Shader) || t == typeof(TextAsset);

        // What an asset field's path stands for: a ScriptableObject asset, art (file or blank placeholder), or nothing for scene objects.
        internal static Object Reference(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (typeof(ScriptableObject).IsAssignableFrom(type)) { var so = LoadAsset(path); return type.IsInstanceOfType(so) ? so : null; }
            return IsArt(type) ? Art(path, type) : null;
        }

        // Art by path under Assets/ without extension: a .png (textures, sprites) or .txt (text) if present, else a blank placeholder.
        internal static Object Art(string path, Type type)
        {
            var key = type.Name + ":" + path;
            if (art.TryGetValue(key, out var found)) return found;
            string file = File(path), name = Path.GetFileName(path);
            Object result;
            if (type == typeof(TextAsset))
                result = new TextAsset(System.IO.File.Exists(file + ".txt") ? System.IO.File.ReadAllText(file + ".txt") : "");
            else if (type == typeof(Sprite) || type == typeof(Texture) || type == typeof(Texture2D))
            {
                var tex = new Texture2D(8, 8) { name = name, assetPath = path };
                if (System.IO.File.Exists(file + ".png")) tex.LoadImage(System.IO.File.ReadAllBytes(file + ".png"));
                result = type == typeof(Sprite) ? new Sprite(tex) : (Object)tex;
            }
            else if (type == typeof(Material)) result = new Material((Shader)null);
            else result = (Object)Activator.CreateInstance(type, true);
            result.name = name;
            result.assetPath = path;
            return art[key] = result;
        }

        internal static bool Exists(string path, string extension) => System.IO.File.Exists(File(path) + extension);
    }

    public static class Resources
    {
        // Assets/Resources/<path>: .json a ScriptableObject, .txt a TextAsset, .png a texture or sprite; art with no file is a blank placeholder.
        public static T Load<T>(string path) where T : Object
        {
            var full = "Resources/" + path;
            if (Assets.Exists(full, ".json") && (typeof(T).IsAssignableFrom(typeof(ScriptableObject)) || typeof(ScriptableObject).IsAssignableFrom(typeof(T))))
                return Assets.LoadAsset(full) as T;
            if (typeof(T) == typeof(Object)) return (Assets.Exists(full, ".txt") ? Assets.Art(full, typeof(TextAsset)) : Assets.Exists(full, ".png") ? Assets.Art(full, typeof(Texture2D)) : null) as T;
            // A type that counts as art gets a blank placeholder in this stub when no file is
            // found under Resources, so it never gives null; Unity's Resources.Load gives null
            // when nothing is at the path.
            return Assets.IsArt(typeof(T)) ? (T)Assets.Art(full, typeof(T)) : null;
        }
    }
}
