// Scene building as the engine loads a scene: objects, components with their serialized fields, assets, wired events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    public static class Build
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>A new object under parent (a root when null), left inactive when active is false.</summary>
        public static GameObject Go(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent);
            if (!active) go.SetActive(false);
            return go;
        }

        /// <summary>Adds a component as the editor does (its Reset runs), with the serialized fields the
        /// engine's deserialiser never leaves null (strings, lists, arrays, serializable classes) filled.</summary>
        public static T Add<T>(this GameObject go) where T : Component
        {
            var c = go.GetComponent<T>();
            if (c != null) return c;
            c = go.AddComponent<T>();
            if (typeof(T).Assembly == typeof(Object).Assembly) return c;
            Fill(c, 0);
            c.GetType().GetMethod("Reset", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(c, null);
            return c;
        }

        public static T Add<T>(this Component c) where T : Component => c.gameObject.Add<T>();

        static void Fill(object o, int depth)
        {
            foreach (var f in AllFields(o.GetType()))
            {
                if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(o) != null) continue;
                var t = f.FieldType;
                object v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                    : typeof(Object).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || depth > 5 || t.GetConstructor(Type.EmptyTypes) == null ? null
                    : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsDefined(typeof(SerializableAttribute), false) ? Activator.CreateInstance(t) : null;
                if (v == null) continue;
                f.SetValue(o, v);
                if (!(v is IList)) Fill(v, depth + 1);
            }
        }

        static IEnumerable<FieldInfo> AllFields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(Fields)) yield return f;
        }

        static FieldInfo Field(object o, string name)
        {
            foreach (var f in AllFields(o.GetType())) if (f.Name == name) return f;
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>Sets a serialized field (private and inherited ones too); returns the component.</summary>
        public static T Set<T>(this T o, string field, object value)
        {
            Field(o, field).SetValue(o, value);
            return o;
        }

        public static object Get(this object o, string field) => Field(o, field).GetValue(o);

        /// <summary>Makes the object a field refers to: named after the field (collectButton -> CollectButton),
        /// holding the field's component type (or the given one), under parent (default: the owner's object); sets the field.</summary>
        public static GameObject Child(this Component owner, string field, Transform parent = null, bool active = true, Type type = null)
        {
            var go = Go(char.ToUpperInvariant(field[0]) + field.Substring(1), parent ?? owner.transform, active);
            type = type ?? Field(owner, field).FieldType;
            owner.Set(field, type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (object)AddTo(go, type));
            return go;
        }

        public static T Child<T>(this Component owner, string field, Transform parent = null, bool active = true) where T : Component =>
            owner.Child(field, parent, active, typeof(T)).GetComponent<T>();

        static Component AddTo(GameObject go, Type t) =>
            (Component)typeof(Build).GetMethod(nameof(Add), new[] { typeof(GameObject) }).MakeGenericMethod(t).Invoke(null, new object[] { go });

        public static T Asset<T>(string path) where T : ScriptableObject => StandIn.LoadAsset<T>(path);

        /// <summary>A text asset: Assets/PATH.txt.</summary>
        public static TextAsset TextFile(string path) =>
            new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(StandIn.AssetsPath, path + ".txt"))) { name = System.IO.Path.GetFileName(path) };

        /// <summary>An inspector-wired call: the event in the owner's field calls target.method (with a fixed argument).</summary>
        public static T On<T>(this T owner, string eventField, Object target, string method, object argument = null) where T : Component
        {
            ((UnityEventBase)owner.Get(eventField)).AddPersistentListener(target, method, argument);
            return owner;
        }

        public static void OnClick(this Button b, Object target, string method, object argument = null) =>
            b.onClick.AddPersistentListener(target, method, argument);

        /// <summary>A text label; with a format, a FormatedText over it too.</summary>
        public static Text Label(string name, Transform parent, string text, bool active = true)
        {
            var t = Go(name, parent, active).Add<Text>();
            t.text = text;
            return t;
        }

        /// <summary>A square render texture, as a picture maker's camera draws into.</summary>
        public static RenderTexture Texture(string name, int size) => new RenderTexture(size, size, 24) { name = name };

        public static TELRANOR.FormatedText Formated(this Text t, string format) =>
            t.Add<TELRANOR.FormatedText>().Set("format", format);

        /// <summary>A button with its label on the same object.</summary>
        public static Button Button(string name, Transform parent, string label, bool active = true)
        {
            var b = Label(name, parent, label, active).Add<Button>();
            return b;
        }
    }
}
