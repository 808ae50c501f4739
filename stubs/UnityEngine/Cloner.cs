// Stands in for the Unity engine: Object.Instantiate, a copy by the engine's serialization rule with references into the copy re-pointed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, Tuple<Vector3, Quaternion> place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy;
                if (original is ScriptableObject)
                {
                    copy = ScriptableObject.CreateRaw(original.GetType());
                    CopyFields(original, copy, map);
                    AfterDeserialize(copy);
                }
                else copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.assetPath = null;
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject) { Engine.Send(copy, "Awake"); Engine.Send(copy, "OnEnable"); }
                return copy;
            }
            var go = CopyTree(srcGo, map);
            foreach (var pair in map)
                if (pair.Key is Component c) { CopyFields(c, pair.Value, map); AfterDeserialize(pair.Value); }
            go.name = srcGo.name + "(Clone)";
            if (parent != null)
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            else
            {
                go.rootScene = Engine.CurrentScene;
                go.rootScene.roots.Add(go);
            }
            if (place != null) { go.transform.position = place.Item1; go.transform.rotation = place.Item2; }
            Engine.Placed(go);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(true) { name = src.name, active = src.active };
            map[src] = go;
            foreach (var c in src.components)
                if (!c.destroyed) map[c] = Engine.NewComponent(go, c.GetType());
            foreach (var child in src.transform.children)
            {
                var copy = CopyTree(child.gameObject, map);
                copy.transform.parentTransform = go.transform;
                go.transform.children.Add(copy.transform);
            }
            return go;
        }

        static void AfterDeserialize(object o) { if (o is ISerializationCallbackReceiver r) r.OnAfterDeserialize(); }

        // The engine's rule: public or [SerializeField] instance fields, not static, readonly or [NonSerialized], of a serializable type.
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))
                        list.Add(f);
            return fieldCache[type] = list;
        }

        internal static bool IsSerializable(Type t, bool element = false)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
            if (t.IsArray) return !element && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), true);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return !element && IsSerializable(t.GetGenericArguments()[0], true);
            if (typeof(UnityEventBase).IsAssignableFrom(t) || (t.IsValueType && t.Namespace == "UnityEngine")) return true;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var c) ? c : o;
                case string _: return v;
                case UnityEventBase e: return e.CloneFor(map);
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in l) list.Add(CopyValue(item, map));
                    return list;
            }
            var t = v.GetType();
            // A struct comes back as the same boxed value. A custom [Serializable] struct
            // therefore keeps its list and class fields shared with the original, and its Object
            // fields are not re-pointed into the copy. Unity's serialization copies those fields
            // and re-points the references.
            if (t.IsValueType) return v;
            var copy = (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t));
            CopyFields(v, copy, map);
            AfterDeserialize(copy);
            return copy;
        }

        internal static object MapTarget(Object target, Dictionary<Object, Object> map) => target != null && map.TryGetValue(target, out var c) ? c : target;
    }
}
