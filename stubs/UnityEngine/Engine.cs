// Stands in for the Unity engine: its player loop (lifecycle messages by name, frames, coroutines, Invoke, scenes, destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal sealed class SceneData
    {
        public string name;
        public int buildIndex = -1;
        public bool loaded = true, isAsset;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    internal sealed class SceneOp : AsyncOperation
    {
        public string sceneName;
        public LoadSceneMode mode;
        public SceneData unload;
    }

    internal static class Engine
    {
        internal static readonly List<KeyValuePair<string, Action>> builders = new List<KeyValuePair<string, Action>>();
        internal static readonly List<SceneData> scenes = new List<SceneData>();
        internal static readonly SceneData assets = new SceneData { name = "(assets)", isAsset = true, loaded = false };
        internal static readonly SceneData ddol = new SceneData { name = "DontDestroyOnLoad" };
        internal static SceneData active, building;
        static int buildDepth;
        static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>(), behaviours = new List<MonoBehaviour>(), pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Tuple<MonoBehaviour, string, float, int>> invokes = new List<Tuple<MonoBehaviour, string, float, int>>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<SceneOp> sceneOps = new List<SceneOp>();
        static List<Action> nextFrame = new List<Action>();
        internal static int frame;
        static bool inFrame, endOfFrame;

        internal static SceneData CurrentScene => building ?? active ?? (active = AddScene("Untitled", -1));
        static SceneData AddScene(string name, int index) { var s = new SceneData { name = name, buildIndex = index }; scenes.Add(s); return s; }
        internal static SceneData SceneOf(GameObject go) => go.transform.root.gameObject.rootScene;
        internal static bool IsLive(GameObject go) => !go.destroyed && SceneOf(go) is SceneData s && !s.isAsset;
        internal static IEnumerable<GameObject> Roots() => scenes.SelectMany(s => s.roots).Concat(ddol.roots).ToList();

        // ---- objects and components ----
        internal static void CreateGameObject(GameObject go, Type transformType, SceneData scene = null)
        {
            NewComponent(go, transformType);
            go.rootScene = scene ?? CurrentScene;
            go.rootScene.roots.Add(go);
        }

        internal static Component NewComponent(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            return c;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(go.transform is RectTransform)) ToRectTransform(go);
                return go.transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in r.types) if (go.GetComponent(t) == null) AddComponent(go, t);
            var c = NewComponent(go, type);
            if (c is MonoBehaviour mb && IsLive(go))
            {
                if (buildDepth > 0) { mb.deferred = true; deferred.Add(mb); }
                else AwakeAndEnable(mb);
            }
            return c;
        }

        // A copied tree has been placed: it wakes as a scene's objects do (deferred while a scene is being built).
        internal static void Placed(GameObject go)
        {
            if (!IsLive(go)) return;
            if (buildDepth > 0)
                foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true)) { mb.deferred = true; deferred.Add(mb); }
            else if (go.activeInHierarchy) Activate(go);
        }

        static void ToRectTransform(GameObject go)
        {
            var old = go.transform;
            var rt = new RectTransform { owner = go, parentTransform = old.parentTransform, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            rt.children.AddRange(old.children);
            foreach (var child in rt.children) child.parentTransform = rt;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
            go.components[0] = rt;
            old.destroyed = true;
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.active == value) return;
            bool was = go.activeInHierarchy && IsLive(go);
            go.active = value;
            Changed(go, was);
        }

        static void Changed(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy && IsLive(go);
            if (now && !was) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.deferred && !mb.destroyed) AwakeAndEnable(mb);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.active) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    Disable(mb);
                }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.active) Deactivate(child.gameObject);
        }

        static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.owner.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.m_Enabled && !mb.enableSent && !mb.destroyed && mb.owner.activeInHierarchy)
            {
                mb.enableSent = true;
                Send(mb, "OnEnable");
                if (!mb.started && !mb.queuedStart) { mb.queuedStart = true; pendingStart.Add(mb); }
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableSent) return;
            mb.enableSent = false;
            Send(mb, "OnDisable");
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.m_Enabled == value) return;
            b.m_Enabled = value;
            if (b is MonoBehaviour mb && mb.awoken && !mb.deferred && IsLive(mb.owner))
            {
                if (value) AwakeAndEnable(mb);
                else Disable(mb);
            }
        }

        internal static void SetParent(Transform t, Transform parent)
        {
            if (parent == t.parentTransform) return;
            for (var p = parent; p != null; p = p.parentTransform) if (p == t) return;
            var go = t.gameObject;
            bool was = go.activeInHierarchy && IsLive(go);
            var scene = SceneOf(go);
            if (t.parentTransform != null) t.parentTransform.children.Remove(t);
            else scene.roots.Remove(go);
            t.parentTransform = parent;
            go.rootScene = null;
            if (parent != null) parent.children.Add(t);
            else { go.rootScene = scene; scene.roots.Add(go); }
            Changed(go, was);
        }

        internal static void SetRootIndex(GameObject go, int index)
        {
            var roots = SceneOf(go).roots;
            roots.Remove(go);
            roots.Insert(Math.Max(0, Math.Min(index, roots.Count)), go);
        }

        internal static void DimensionsChanged(RectTransform rt)
        {
            if (rt.owner == null) return;
            foreach (var c in rt.owner.components.ToArray())
                if (c is MonoBehaviour mb && mb.enableSent) Send(mb, "OnRectTransformDimensionsChange");
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null || !IsLive(go)) return;
            if (go.transform.parentTransform != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            SceneOf(go).roots.Remove(go);
            go.rootScene = ddol;
            ddol.roots.Add(go);
        }

        // ---- messages ----
        static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = Tuple.Create(type, name, parameters);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length == parameters);
            return methods[key] = m;
        }

        // Calls the message if the object's type has it (public or private, declared or inherited); an exception is logged, as the engine does.
        internal static bool Send(Object target, string name, params object[] args)
        {
            var m = FindMethod(target.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                var result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                // Any message whose method returns an IEnumerator is run as a coroutine in this
                // stub; Unity runs only some messages, such as Start, as coroutines.
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        // ---- scenes ----
        internal static void Build(SceneData scene, Action build)
        {
            var previous = building;
            building = scene;
            buildDepth++;
            try { build(); }
            finally { building = previous; buildDepth--; }
            if (buildDepth == 0) FlushDeferred();
        }

        static void FlushDeferred()
        {
            while (deferred.Count > 0)
            {
                var list = deferred.ToArray();
                deferred.Clear();
                foreach (var mb in list) mb.deferred = false;
                foreach (var mb in list) if (!mb.destroyed && IsLive(mb.owner)) AwakeAndEnable(mb);
            }
        }

        internal static AsyncOperation RequestLoad(string name, LoadSceneMode mode, bool async)
        {
            var op = new SceneOp { sceneName = name, mode = mode };
            if (!async) op.progress = 0.9f;
            sceneOps.Add(op);
            return op;
        }

        internal static AsyncOperation RequestUnload(string name)
        {
            var scene = scenes.Find(s => s.name == name);
            if (scene == null) { Debug.LogError("Scene to unload is invalid: " + name); return null; }
            // Any loaded scene can be unloaded in this stub, even the last one; Unity refuses to
            // unload the last loaded scene and logs an error.
            var op = new SceneOp { unload = scene };
            sceneOps.Add(op);
            return op;
        }

        static void ProcessSceneOps()
        {
            foreach (var op in sceneOps.ToArray())
            {
                if (op.unload != null) UnloadNow(op.unload);
                else if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.45f); continue; }
                else if (!op.allowSceneActivation) continue;
                else LoadNow(op.sceneName, op.mode);
                sceneOps.Remove(op);
                op.progress = 1;
                op.isDone = true;
            }
        }

        internal static void LoadNow(string name, LoadSceneMode mode)
        {
            int index = builders.FindIndex(b => b.Key == name);
            if (index < 0) { Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings"); return; }
            if (mode == LoadSceneMode.Single) foreach (var s in scenes.ToArray()) UnloadNow(s);
            if (active != null && active.buildIndex < 0 && active.roots.Count == 0) { scenes.Remove(active); active = null; }
            var scene = AddScene(name, index);
            if (active == null) active = scene;
            Build(scene, builders[index].Value);
        }

        static void UnloadNow(SceneData scene)
        {
            scenes.Remove(scene);
            scene.loaded = false;
            foreach (var go in scene.roots.ToArray()) DestroyTree(go, true);
            if (active == scene) active = scenes.FirstOrDefault();
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, bool immediate)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj.assetPath != null) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
            if (immediate) DestroyNow(obj);
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                case GameObject go: DestroyTree(go, true); break;
                case Transform _: Debug.LogError("Destroying the transform component is not permitted."); break;
                case Component c: DestroyComponent(c); c.owner.components.Remove(c); break;
                default:
                    if (obj is ScriptableObject) { Send(obj, "OnDisable"); Send(obj, "OnDestroy"); }
                    obj.destroyed = true;
                    break;
            }
        }

        static void DestroyTree(GameObject go, bool detach)
        {
            if (go.destroyed) return;
            var scene = SceneOf(go);
            foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject, false);
            foreach (var c in go.components.ToArray()) DestroyComponent(c);
            if (detach)
            {
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                else scene?.roots.Remove(go);
            }
            go.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                Disable(mb);
                if (mb.awoken) Send(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.destroyed || !mb.owner.activeInHierarchy || !IsLive(mb.owner))
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{mb.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var c in coroutines.ToArray())
                if (c.owner == mb) { c.done = true; coroutines.Remove(c); }
        }

        // Runs a coroutine on to its next wait and records what it waits for.
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (c.done) return;
                if (!more) { Finish(c); return; }
                object y = c.routine.Current;
                c.until = null;
                c.endOfFrame = false;
                c.minFrame = frame + 1;
                switch (y)
                {
                    case WaitForSeconds w:
                        float end = Time.time + w.seconds;
                        c.until = () => Time.time >= end;
                        return;
                    case WaitForEndOfFrame _:
                        c.endOfFrame = true;
                        c.minFrame = inFrame && !endOfFrame ? frame : frame + 1;
                        return;
                    case AsyncOperation op:
                        c.until = () => op.isDone;
                        return;
                    case CustomYieldInstruction custom:
                        c.until = () => !custom.keepWaiting;
                        return;
                    case Coroutine child:
                        if (child.done) continue;
                        child.waiters.Add(c);
                        c.waitingOn = child;
                        return;
                    case IEnumerator nested:
                        var inner = new Coroutine { owner = c.owner, routine = nested };
                        coroutines.Add(inner);
                        Step(inner);
                        if (inner.done) continue;
                        inner.waiters.Add(c);
                        c.waitingOn = inner;
                        return;
                    default:
                        return;
                }
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
            foreach (var w in c.waiters)
                if (!w.done && w.waitingOn == c) { w.waitingOn = null; Step(w); }
        }

        static void RunCoroutines(bool atEndOfFrame)
        {
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.waitingOn == null && c.endOfFrame == atEndOfFrame && c.minFrame <= frame && (c.until == null || c.until()))
                    Step(c);
        }

        internal static void Invoke(MonoBehaviour mb, string method, float time) =>
            invokes.Add(Tuple.Create(mb, method, Time.time + time, frame + 1));

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.Item1.destroyed) { invokes.Remove(i); continue; }
                if (frame < i.Item4 || Time.time < i.Item3) continue;
                invokes.Remove(i);
                if (!Send(i.Item1, i.Item2)) Debug.LogError($"Trying to Invoke method: {i.Item1.GetType().Name}.{i.Item2} couldn't be called.");
            }
        }

        internal static void NextFrame(Action action) => nextFrame.Add(action);

        // ---- the frame ----
        internal static void Frame(float deltaTime)
        {
            frame++;
            inFrame = true;
            Time.Advance(deltaTime);
            ProcessSceneOps();
            var actions = nextFrame;
            nextFrame = new List<Action>();
            foreach (var a in actions)
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
            RunStarts();
            // Only Update and LateUpdate are sent each frame; FixedUpdate, which Unity calls on
            // its fixed physics step, is never sent in this stub.
            foreach (var mb in behaviours.ToArray()) if (mb.started && mb.enableSent && !mb.destroyed) Send(mb, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (var mb in behaviours.ToArray()) if (mb.started && mb.enableSent && !mb.destroyed) Send(mb, "LateUpdate");
            endOfFrame = true;
            RunCoroutines(true);
            endOfFrame = false;
            while (pendingDestroy.Count > 0)
            {
                var obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
            inFrame = false;
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var mb in pendingStart.ToArray())
                {
                    if (mb.destroyed) { pendingStart.Remove(mb); continue; }
                    if (!mb.enableSent || mb.started) continue;
                    pendingStart.Remove(mb);
                    mb.queuedStart = false;
                    mb.started = true;
                    any = true;
                    Send(mb, "Start");
                }
            }
        }

        internal static void Focus(bool focus)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.enableSent && !mb.destroyed) { Send(mb, "OnApplicationFocus", focus); Send(mb, "OnApplicationPause", !focus); }
        }

        internal static void Quit()
        {
            // Quitting only sends OnApplicationQuit and saves PlayerPrefs in this stub; objects
            // get no OnDisable or OnDestroy, whereas Unity destroys the loaded objects as the
            // player shuts down.
            foreach (var mb in behaviours.ToArray())
                if (mb.awoken && !mb.destroyed) Send(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }
}
