/*
 * Keeps the data of each key in its own file, <persistentDataPath>/<key>.json. [Serializable] classes
 * are written by their fields, private ones too; [NonSerialized] fields are skipped, objects are made
 * without running a constructor and [OnDeserialized] methods run after loading.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace FENRADEX.Core.Architecture.WritableData
{
    public class WritableDataManager
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public void SaveData<T>(string key, T value)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(GetPath(key), JsonConvert.SerializeObject(value, Settings));
        }

        /// <summary>
        /// A key with nothing stored gives default(T).
        /// </summary>
        public T LoadData<T>(string key)
        {
            return ContainsKey(key) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(GetPath(key)), Settings) : default(T);
        }

        public bool ContainsKey(string key)
        {
            return File.Exists(GetPath(key));
        }

        public void DeleteData(string key)
        {
            File.Delete(GetPath(key));
        }

        public void DeleteAllData()
        {
            if (Directory.Exists(Application.persistentDataPath))
            {
                foreach (var file in Directory.GetFiles(Application.persistentDataPath, "*.json"))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// A deep copy, made the way the data is saved and loaded.
        /// </summary>
        internal static T Copy<T>(T value)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value, Settings), Settings);
        }

        private static string GetPath(string key)
        {
            return Path.Combine(Application.persistentDataPath, key + ".json");
        }

        private class FieldsContractResolver : DefaultContractResolver
        {
            public FieldsContractResolver()
            {
                IgnoreSerializableAttribute = false;
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                // Own [Serializable] types are objects even when they are enumerable; the framework's
                // collections keep their usual contracts.
                bool byFields = objectType.IsDefined(typeof(SerializableAttribute), false) && !objectType.IsPrimitive && !objectType.IsEnum
                    && !(objectType.Namespace ?? string.Empty).StartsWith("System");
                if (!byFields)
                {
                    return base.CreateContract(objectType);
                }

                var contract = CreateObjectContract(objectType);
                contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                contract.DefaultCreatorNonPublic = false;
                return contract;
            }
        }
    }
}
