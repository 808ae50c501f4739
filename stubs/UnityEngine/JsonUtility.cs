// Stands in for the Unity engine: JsonUtility, by the engine's field rule through Newtonsoft.Json (asset fields read as paths).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            var obj = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            if (!string.IsNullOrEmpty(json)) EngineJson.Populate(JObject.Parse(json), obj);
            return obj;
        }
    }

    internal static class EngineJson
    {
        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new FieldRule(),
            Converters = { new AssetReference() },
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        });

        internal static void Populate(JObject json, object target)
        {
            foreach (var f in Cloner.SerializedFields(target.GetType()))
                if (json.TryGetValue(f.Name, out var token))
                    f.SetValue(target, token.ToObject(f.FieldType, Serializer));
            (target as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        sealed class FieldRule : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type t) => Cloner.SerializedFields(t).Cast<MemberInfo>().ToList();
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
            // A [Serializable] class is written by its fields even when it can be enumerated (the engine's rule).
            protected override JsonContract CreateContract(Type t) =>
                t.IsClass && !t.IsArray && t.Namespace?.StartsWith("System") != true && t.IsDefined(typeof(SerializableAttribute), false)
                    ? CreateObjectContract(t) : base.CreateContract(t);
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var c = base.CreateObjectContract(objectType);
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    c.OnSerializingCallbacks.Add((o, _) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
                    c.OnDeserializedCallbacks.Add((o, _) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }
                return c;
            }
        }

        /// <summary>
        /// Object reference fields are read and written as asset path strings in this stub, while
        /// Unity's JsonUtility writes such a field as an object holding an instanceID.
        /// </summary>
        sealed class AssetReference : JsonConverter
        {
            public override bool CanConvert(Type t) => typeof(Object).IsAssignableFrom(t);
            public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer s) =>
                JToken.Load(reader) is JValue v && v.Type == JTokenType.String ? Assets.Reference((string)v, t) : null;
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer s)
            {
                var o = value as Object;
                if (o != null && o.assetPath != null) writer.WriteValue(o.assetPath); else writer.WriteNull();
            }
        }
    }
}
